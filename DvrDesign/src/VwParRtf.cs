using System.Text;
using System.Windows.Forms;
using DvrDesign.Core;
using DvrDesign.Core.Domain;
using mivatix.ActDoc.Core;
using mivatix.ActDoc.Core.Components;

namespace DvrDesign
{
    /// <summary>
    /// Vista dei paragrafi: il testo RTF in una RichTextBox sopra le proprietà del nodo. "Completa"
    /// offre le voci dell'AutoCompleteMenu del paragrafo, "Salva come testo predefinito" i suoi
    /// testi predefiniti.
    /// </summary>
    public class VwParRtf : VwGeneric
    {
        private readonly IBinManager m_binMan;
        private readonly RichTextBox m_testo = new RichTextBox();
        private readonly ToolStripDropDownButton m_completa = new ToolStripDropDownButton("Completa");
        private readonly ToolStripDropDownButton m_salva = new ToolStripDropDownButton("Salva come testo predefinito");

        public VwParRtf(IBinManager binMan)
        {
            m_binMan = binMan;
            m_testo.Dock = DockStyle.Top;
            m_testo.Height = 300;
            // Sotto Mono gli elementi dati al costruttore di ToolStrip non si vedono.
            ToolStrip barra = new ToolStrip();
            barra.Items.AddRange(new ToolStripItem[] { m_completa, m_salva });
            barra.Dock = DockStyle.Top;
            Controls.Add(m_testo);
            Controls.Add(barra);
        }

        public override void Initialize(CActiveDocNode nodo, IDaoManProvider daoManProv)
        {
            base.Initialize(nodo, daoManProv);
            CDvrParRtf par = (CDvrParRtf)nodo;
            Mostra(par.RtfData);
            foreach (AutoCompileMenu v in par.AutoCompleteMenu)
            {
                m_completa.DropDownItems.Add(v.VoceMenu, null, (s, e) => Completa(v));
                if (v.Tag is ETestiPredefiniti)
                    m_salva.DropDownItems.Add(v.VoceMenu, null, (s, e) => CDvrParRtf.SetTestoPredefinito(m_binMan, (ETestiPredefiniti)v.Tag, par.RtfData));
            }
            m_completa.Enabled = m_completa.DropDownItems.Count > 0 && !nodo.IsLocked;
            m_testo.ReadOnly = nodo.IsLocked;
            m_salva.Visible = m_salva.DropDownItems.Count > 0;
            // Il getter di RtfData restituisce una copia: il testo si salva riassegnandolo.
            m_testo.TextChanged += (s, e) => par.RtfData = new StringBuilder(m_testo.Rtf);
        }

        /// <summary>
        /// Il gestore della voce dà un testo o la chiave di un testo predefinito del banco binario.
        /// </summary>
        private void Completa(AutoCompileMenu voce)
        {
            StringBuilder testo;
            ETestiPredefiniti testoPredef;
            voce.Evento(voce, Nodo, out testo, out testoPredef);
            if (testoPredef != ETestiPredefiniti._undef)
                testo = CDvrParRtf.GetTestoPredefinito(m_binMan, testoPredef);
            if (testo != null)
            {
                // Mono non segnala TextChanged quando si assegna Rtf.
                ((CDvrParRtf)Nodo).RtfData = testo;
                Mostra(testo);
            }
        }

        private void Mostra(StringBuilder testo)
        {
            if (CDvrParRtf.IsPlainText(testo))
                m_testo.Text = testo.ToString();
            else
                m_testo.Rtf = testo.ToString();
        }
    }
}
