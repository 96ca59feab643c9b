/*
 * A rich-text paragraph about VVFF activities. Its autocomplete menu adds two entries that fill
 * fixed introductory text for the cases without and with CPI. The node can't be deleted. On
 * inspection it climbs to the enclosing CDvrSezioneVRI and adds an alert for each fire environment
 * that has CPI but no VVFF control activities.
 */
namespace DvrDesign.Core.Domain.VRI
{
    using mivatix.ActDoc.Core;
    using System;
    using System.Collections.Generic;
    using System.Text;

    public class CDvrAttivitaVVFF : CDvrParRtf
    {
        /// <summary>
        /// The handlers hand out these same StringBuilder instances, not copies, so any change made
        /// to a returned builder persists in this node for later selections.
        /// </summary>
        private StringBuilder TESTO_PREDEFINITO = new StringBuilder("L'Azienda non è soggetta ad alcun certificato di prevenzione incendi, pertanto non risulta soggetta ad alcuna attività di controllo dei vigili del fuoco.");
        private StringBuilder TESTO_PREDEFINITO_CPI = new StringBuilder("L'Azienda è soggetta al certificazione di prevenzione incendi per gli ambienti di seguito indicati. Le attività sono quelle elencate (D.M. 16 febbraio 1982).");

        public CDvrAttivitaVVFF()
        {
        }

        public CDvrAttivitaVVFF(String titolo) : base(titolo)
        {
        }

        public override List<AutoCompileMenu> AutoCompleteMenu
        {
            get
            {
                // The base menu is taken first, so the inherited entries come before the two added
                // here.
                List<AutoCompileMenu> result = base.AutoCompleteMenu;
                result.Add(new AutoCompileMenu("Introduzione in assenza di CPI", new AutoCompleteMenuHandler(OnNoCPI)));
                result.Add(new AutoCompileMenu("Introduzione in presenza di CPI", new AutoCompleteMenuHandler(OnCPI)));
                return result;
            }
        }

        private void OnNoCPI(object sender, object context, out StringBuilder testo, out ETestiPredefiniti testoPredef)
        {
            testoPredef = ETestiPredefiniti._undef;
            testo = TESTO_PREDEFINITO;
        }

        private void OnCPI(object sender, object context, out StringBuilder testo, out ETestiPredefiniti testoPredef)
        {
            testoPredef = ETestiPredefiniti._undef;
            testo = TESTO_PREDEFINITO_CPI;
        }

        public override bool CanDelete
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Walks up the Parent chain to the nearest CDvrSezioneVRI. If the chain ends without one,
        /// the result is null.
        /// </summary>
        private CDvrSezioneVRI SezioneVRI
        {
            get
            {
                CActiveDocNode nodo = this.Parent;
                while (nodo != null)
                {
                    if (nodo is CDvrSezioneVRI)
                        break;
                    else
                        nodo = nodo.Parent;
                }
                return nodo as CDvrSezioneVRI;
            }
        }

        /// <summary>
        /// The node must sit under a CDvrSezioneVRI, otherwise SezioneVRI is null and the loop
        /// throws. HasCPI is nullable: null and false are skipped, and only true with zero control
        /// activities raises an alert. alertOnFolder is always false.
        /// </summary>
        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            alertOnFolder = false;
            foreach (CAmbienteIncendio ai in SezioneVRI.RischioIncendio.Ambienti)
            {
                if (ai.HasCPI.HasValue)
                {
                    if (ai.HasCPI.Value)
                    {
                        if (ai.GetAttivitaControlloVVFF().Count == 0)
                        {
                            alerts.Add(new CAlert(EAlertCodes.UserText, this.Titolo, this,
                                "Vi sono ambienti soggetti a CPI ma con nessuna attvità dei VV.FF associata."));
                        }
                    }
                }
            }
        }

    }
}
