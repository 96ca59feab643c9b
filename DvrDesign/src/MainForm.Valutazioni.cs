using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DvrDesign.Core;
using DvrDesign.Core.Domain;
using DvrDesign.Core.Domain.Stress;
using DvrDesign.Core.Domain.VRE;
using DvrDesign.Core.Domain.VRI;
using DvrDesign.Core.Domain.VRSLC;
using DvrDesign.Core.DomainDB;
using mivatix.ActDoc.Core;

namespace DvrDesign
{
    /// <summary>
    /// Valutazioni dei rischi: i comandi che aggiungono ai nodi gli elementi che la griglia non sa
    /// creare (compiti, gruppi omogenei, ambienti, casi, agenti) attraverso i metodi del dominio.
    /// I dati degli elementi si impostano poi nella griglia, con l'editor degli elenchi.
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// I fattori di rischio per attività che il dominio crea con il proprio CreateInstance
        /// (carico fisico con i suoi tre nodi, VDT, stress, agenti chimici, biologici, cancerogeni).
        /// </summary>
        public static List<MethodInfo> FattoriCreabili
        {
            get
            {
                List<MethodInfo> lst = new List<MethodInfo>();
                foreach (Type t in typeof(CDvrFattoriRischio).Assembly.GetExportedTypes())
                {
                    MethodInfo mi = t.GetMethod("CreateInstance", BindingFlags.Public | BindingFlags.Static, null, new Type[] { typeof(CDvrFattoriRischio) }, null);
                    if (mi != null)
                        lst.Add(mi);
                }
                return lst;
            }
        }

        /// <summary>
        /// Il nodo dei tipi che il dominio crea da sé: con Create() o, per le cartelle dei fattori,
        /// con categoria e ambito (attività o reparto) del genitore. Null per gli altri tipi.
        /// </summary>
        private CActiveDocNode NuovoNodo(CActiveDocNode parent, Type tipo)
        {
            MethodInfo create = tipo.GetMethod("Create", BindingFlags.Public | BindingFlags.Static, null, Type.EmptyTypes, null);
            if (create != null && tipo.IsAssignableFrom(create.ReturnType))
                return (CActiveDocNode)create.Invoke(null, null);
            // Le cartelle dei fattori di rischio prendono categoria e tipo (attività o reparto) dal
            // nodo che le riceve: sono ciò che AcceptFromDb confronta con il fattore del catalogo.
            if (typeof(CDvrFattoriRischio).IsAssignableFrom(tipo))
                return (CActiveDocNode)Activator.CreateInstance(tipo, parent is CDvrAttivita,
                    tipo == typeof(CDvrFattoriRischioSicurezza) ? ECategoriaFattoreRischio.sicurezza : ECategoriaFattoreRischio.salute,
                    PrimaMaiuscola(DescrizioneTipo(tipo)));
            return null;
        }

        public CActiveDocNode CreaFattore(CDvrFattoriRischio cartella, MethodInfo createInstance)
        {
            CActiveDocNode nodo = (CActiveDocNode)createInstance.Invoke(null, new object[] { cartella });
            OnAddNode(nodo);
            return nodo;
        }

        public CDvrValGruppoOmogeneoSLC AggiungiGruppoOmogeneo(CDvrValGruppiOmogeneiSLC gruppi, string nome)
        {
            CDvrValGruppoOmogeneoSLC gruppo = gruppi.AddGruppoOmogeneo(nome);
            OnAddNode(gruppo);
            return gruppo;
        }

        public CQuestionarioSpisal AggiungiChecklist(CDvrGruppoOmogeneoCheckList cl)
        {
            CQuestionarioSpisal q = cl is CDvrGruppoOmogeneoCheckListIspesl ? new CQuestionarioISPESL() : new CQuestionarioSpisal();
            cl.Questionari.Add(q);
            AggiornaVista(cl);
            return q;
        }

        /// <summary>
        /// Valuta il gruppo omogeneo dalle sue checklist: livello di rischio, considerazioni
        /// automatiche e indice di opportunità delle misure.
        /// </summary>
        public string ValutaGruppoOmogeneo(CDvrValGruppoOmogeneoSLC gruppo)
        {
            CDvrGruppoOmogeneoCheckList cl = gruppo.GetNodoCheckList();
            CDvrValGruppiOmogeneiISPESL_SLC gruppiIspesl = gruppo.Parent as CDvrValGruppiOmogeneiISPESL_SLC;
            bool finoA10 = gruppiIspesl != null && gruppiIspesl.Fino10Lavoratori;
            List<CQuestionarioSpisal> lista = new List<CQuestionarioSpisal>(cl.Questionari);
            StringBuilder testo = new StringBuilder("Livello di rischio: " + cl.LivelloRischio(finoA10) + Environment.NewLine + Environment.NewLine);
            foreach (CActiveDocNode n in gruppo.Nodi)
            {
                if (n is CDvrGruppoOmogeneoConsiderazioni)
                    testo.Append((n as CDvrGruppoOmogeneoConsiderazioni).ConsiderazioniAutomatiche(lista, null, gruppo as CDvrValGruppoOmogeneoSLCIspesl, finoA10));
                else if (n is CDvrGruppoOmogeneoMPP)
                    new CalcolaOpportunitaMPP(cl.Questionari, gruppiIspesl != null).ImpostaIndiceOpportunita((n as CDvrGruppoOmogeneoMPP).Misure);
            }
            return testo.ToString();
        }

        public CAmbienteIncendio AggiungiAmbiente(CDvrSezioneVRI sez, string nome)
        {
            sez.AggiundiAmbiente(nome);
            AggiornaVista(sez);
            return sez.RischioIncendio.Ambienti[sez.RischioIncendio.Ambienti.Count - 1];
        }

        public CElementoEsplosione AggiungiElemento(CDvrSezioneVRE sez, string nome)
        {
            CElementoEsplosione el = new CElementoEsplosione(nome);
            sez.AggiungiElemento(el);
            AggiornaVista(sez);
            return el;
        }

        public CCasoEsplosioneVRE AggiungiCaso(CDvrSezioneVRE sez, CElementoEsplosione el, string nome)
        {
            CCasoEsplosioneVRE caso = new CCasoEsplosioneVRE { Nome = nome, ElementoEsplosione = el };
            caso.GetSorgenti();
            el.Casi.Add(caso);
            AggiornaVista(sez);
            return caso;
        }

        public CCompitoOcra AggiungiCompitoOcra(CDvrRischioCaricoFisicoOcraCheckList nodo, string nome)
        {
            CCompitoOcra compito = new CCompitoOcra(nodo.RischioMovimRipetitivo) { Denominazione = nome };
            nodo.RischioMovimRipetitivo.AddCompito(compito);
            AggiornaVista(nodo);
            return compito;
        }

        /// <summary>
        /// Ciò che di un compito OCRA la griglia non sa impostare, per braccio: i punti di forza di
        /// ogni grado di sforzo e le opzioni scelte tra i fattori complementari e i ritmi macchina.
        /// </summary>
        public static List<VoceOcra> VociOcra(CCompitoOcra c)
        {
            List<VoceOcra> voci = new List<VoceOcra>();
            foreach (CForzaOcra.EGradoSforzo g in Enum.GetValues(typeof(CForzaOcra.EGradoSforzo)))
                if (g != CForzaOcra.EGradoSforzo.none)
                    voci.Add(new VoceOcra("Forza " + g, null, dx => dx ? c.ForzaOcra.GetSforzoDx(g) : c.ForzaOcra.GetSforzoSx(g),
                        (dx, punti) => { if (dx) c.ForzaOcra.SetSforzoDx(g, punti); else c.ForzaOcra.SetSforzoSx(g, punti); }));
            voci.Add(new VoceOcra("Fattori complementari", c.ComplementariOcra.ValoriRischio,
                dx => dx ? c.ComplementariOcra.NumOpzioneDx : c.ComplementariOcra.NumOpzioneSx, (dx, n) => c.ComplementariOcra.SetRischioNumOption(n, dx)));
            voci.Add(new VoceOcra("Ritmo macchina", c.ComplementariOcra.ValoriRitmoMacchina,
                dx => dx ? c.ComplementariOcra.NumRitmoMacchinaDx : c.ComplementariOcra.NumRitmoMacchinaSx, (dx, n) => c.ComplementariOcra.SetRitmoMacchina(n, dx)));
            return voci;
        }

        public CValSnookCiriello AggiungiAzioneSnook(CDvrRischioCaricoFisicoSnookCiriello nodo, CValSnookCiriello.ETipoAzione tipo, string nome)
        {
            CValSnookCiriello azione = new CValSnookCiriello(tipo) { Descrizione = nome };
            nodo.RischiTiroSpintaTrasporto.Add(azione);
            AggiornaVista(nodo);
            return azione;
        }

        public CRischioChimico AggiungiAgenteChimico(CDvrEsposizAgentiChimici nodo, Type tipo, string sostanza)
        {
            CRischioChimico agente = (CRischioChimico)Activator.CreateInstance(tipo);
            agente.Sostanza = new CSostanza { Nome = sostanza };
            agente.Titolo = sostanza;
            agente.FattoreRischio = nodo.Fattore;
            nodo.Fattore.Rischi.Add(agente);
            AggiornaVista(nodo);
            return agente;
        }

        private void AggiornaVista(CActiveDocNode nodo)
        {
            if (NodoSelezionato == nodo)
                m_nav.SelezionaNodo(nodo, m_factory, m_daoManProv);
        }

        /// <summary>
        /// Voci del sottomenu Aggiungi per il nodo: i fattori creati dal dominio e gli elementi
        /// delle valutazioni; quelli con un nome lo chiedono all'utente.
        /// </summary>
        private void AggiungiVociValutazioni(ToolStripItemCollection voci, CActiveDocNode nodo)
        {
            CDvrFattoriRischio cartella = nodo as CDvrFattoriRischio;
            if (cartella != null && cartella.IsAttivitaLav)
                foreach (MethodInfo m in FattoriCreabili)
                {
                    voci.Add(Voce((string)m.DeclaringType.GetField("NOME_FATTORE").GetValue(null), () => CreaFattore(cartella, m)));
                }
            if (nodo is CDvrValGruppiOmogeneiSLC)
                voci.Add(VoceConNome("Gruppo omogeneo...", nome => AggiungiGruppoOmogeneo((CDvrValGruppiOmogeneiSLC)nodo, nome)));
            if (nodo is CDvrGruppoOmogeneoCheckList)
                voci.Add(Voce("Checklist", () => AggiungiChecklist((CDvrGruppoOmogeneoCheckList)nodo)));
            if (nodo is CDvrValGruppoOmogeneoSLC)
                voci.Add(Voce("Valutazione del gruppo omogeneo", () =>
                    MessageBox.Show(this, ValutaGruppoOmogeneo((CDvrValGruppoOmogeneoSLC)nodo), nodo.Titolo, MessageBoxButtons.OK, MessageBoxIcon.Information)));
            if (nodo is CDvrSezioneVRI)
                voci.Add(VoceConNome("Ambiente (rischio incendio)...", nome => AggiungiAmbiente((CDvrSezioneVRI)nodo, nome)));
            if (nodo is CDvrSezioneVRE)
            {
                CDvrSezioneVRE vre = (CDvrSezioneVRE)nodo;
                voci.Add(VoceConNome("Elemento (rischio esplosione)...", nome => AggiungiElemento(vre, nome)));
                voci.Add(Voce("Immagini delle zone dei casi...", () => ModificaElenco("Immagini delle zone dei casi", ImmaginiZone(vre), vre)));
                foreach (CElementoEsplosione e in vre.RischioEsplosione.Elementi)
                {
                    voci.Add(VoceConNome("Caso di esplosione in \"" + e.Nome + "\"...", nome => AggiungiCaso(vre, e, nome)));
                    foreach (CCasoEsplosioneVRE c in e.Casi)
                    {
                        voci.Add(Voce("Sorgenti di accensione di \"" + c.Nome + "\"...", () => ModificaElenco("Sorgenti di accensione di \"" + c.Nome + "\"", c.GetSorgenti(), vre)));
                    }
                }
            }
            if (nodo is CDvrRischioCaricoFisicoOcraCheckList)
            {
                voci.Add(VoceConNome("Compito (OCRA)...", nome => AggiungiCompitoOcra((CDvrRischioCaricoFisicoOcraCheckList)nodo, nome)));
                foreach (CCompitoOcra c in ((CDvrRischioCaricoFisicoOcraCheckList)nodo).Compiti)
                {
                    voci.Add(Voce("Forza e fattori complementari di \"" + c.Denominazione + "\"...", () => ModificaElenco("Forza e fattori complementari di \"" + c.Denominazione + "\"", VociOcra(c), nodo)));
                }
            }
            if (nodo is CDvrRischioCaricoFisicoSnookCiriello)
                foreach (CValSnookCiriello.ETipoAzione t in Enum.GetValues(typeof(CValSnookCiriello.ETipoAzione)))
                {
                    if (t != CValSnookCiriello.ETipoAzione.undef)
                        voci.Add(VoceConNome("Azione di " + t + "...", nome => AggiungiAzioneSnook((CDvrRischioCaricoFisicoSnookCiriello)nodo, t, nome)));
                }
            if (nodo is CDvrEsposizAgentiChimici)
                foreach (Type tipo in new Type[] { typeof(CRischioChimicoInalazione), typeof(CRischioChimicoCutaneo), typeof(CRischioChimicoCumulativo), typeof(CRischioChimicoAttivita) })
                {
                    voci.Add(VoceConNome("Agente chimico (" + tipo.Name.Substring("CRischioChimico".Length) + ")...", nome => AggiungiAgenteChimico((CDvrEsposizAgentiChimici)nodo, tipo, nome)));
                }
        }

        /// <summary>
        /// Elenco che la griglia non mostra (le sorgenti di accensione di un caso): ogni elemento si
        /// sceglie nella lista e si modifica nella griglia accanto.
        /// </summary>
        private void ModificaElenco(string titolo, System.Collections.IEnumerable elenco, CActiveDocNode nodo)
        {
            using (Form dlg = new Form())
            {
                ListBox lista = new ListBox() { Dock = DockStyle.Left, Width = 260, DisplayMember = "Nome" };
                PropertyGrid griglia = new PropertyGrid() { Dock = DockStyle.Fill, ToolbarVisible = false };
                foreach (object o in elenco)
                    lista.Items.Add(o);
                lista.SelectedIndexChanged += (s, e) => griglia.SelectedObject = lista.SelectedItem;
                dlg.Text = titolo;
                dlg.ClientSize = new Size(700, 400);
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.Controls.Add(griglia);
                dlg.Controls.Add(lista);
                dlg.ShowDialog(this);
            }
            AggiornaVista(nodo);
        }

        /// <summary>
        /// L'immagine della zona di un caso di esplosione, che il banco binario tiene per ID del caso,
        /// come proprietà che la griglia mostra e imposta.
        /// </summary>
        public class CImmagineZona
        {
            private readonly CCasoEsplosioneVRE m_caso;
            private readonly IBinManager m_binMan;

            public CImmagineZona(CCasoEsplosioneVRE caso, IBinManager binMan)
            {
                m_caso = caso;
                m_binMan = binMan;
            }

            public string Nome
            {
                get { return m_caso.Nome; }
            }

            public Image Immagine
            {
                get { return m_caso.GetImage(m_binMan); }
                set { m_caso.SetImage(m_binMan, value); }
            }
        }

        /// <summary>
        /// Le immagini delle zone dei casi della sezione; un caso ancora senza ID ne prende uno che
        /// nessun altro caso della sezione ha, così ciascuno tiene la propria immagine.
        /// </summary>
        public List<CImmagineZona> ImmaginiZone(CDvrSezioneVRE sez)
        {
            List<CCasoEsplosioneVRE> casi = new List<CCasoEsplosioneVRE>();
            foreach (CElementoEsplosione el in sez.RischioEsplosione.Elementi)
                casi.AddRange(el.Casi);
            int id = 0;
            foreach (CCasoEsplosioneVRE c in casi)
                id = Math.Max(id, c.ID);
            List<CImmagineZona> zone = new List<CImmagineZona>();
            foreach (CCasoEsplosioneVRE c in casi)
            {
                if (c.ID == 0)
                    c.ID = ++id;
                zone.Add(new CImmagineZona(c, m_binMan));
            }
            return zone;
        }

        private ToolStripMenuItem VoceConNome(string testo, Action<string> comando)
        {
            return Voce(testo, () =>
            {
                string nome = ChiediNome(testo.TrimEnd('.'));
                if (!string.IsNullOrEmpty(nome))
                    comando(nome);
            });
        }

        private string ChiediNome(string titolo)
        {
            using (Form dlg = new Form())
            {
                TextBox txt = new TextBox() { Dock = DockStyle.Top };
                Button ok = new Button() { Text = "OK", DialogResult = DialogResult.OK, Dock = DockStyle.Bottom };
                dlg.Text = titolo;
                dlg.ClientSize = new Size(360, 60);
                dlg.FormBorderStyle = FormBorderStyle.FixedDialog;
                dlg.StartPosition = FormStartPosition.CenterParent;
                dlg.Controls.Add(txt);
                dlg.Controls.Add(ok);
                dlg.AcceptButton = ok;
                return dlg.ShowDialog(this) == DialogResult.OK ? txt.Text.Trim() : null;
            }
        }
    }

    /// <summary>
    /// Una riga dei fattori OCRA di un compito: i valori dei bracci destro e sinistro, letti e
    /// impostati con i metodi del dominio; per le opzioni, il numero della scelta tra le Opzioni.
    /// </summary>
    public class VoceOcra
    {
        private readonly string m_nome;
        private readonly string[] m_opzioni;
        private readonly Func<bool, int> m_leggi;
        private readonly Action<bool, int> m_imposta;

        public VoceOcra(string nome, List<CDescrValoreOcra> opzioni, Func<bool, int> leggi, Action<bool, int> imposta)
        {
            m_nome = nome;
            m_opzioni = opzioni == null ? null : opzioni.ConvertAll(o => o.ToString()).ToArray();
            m_leggi = leggi;
            m_imposta = imposta;
        }

        public string Nome { get { return m_nome; } }
        public string[] Opzioni { get { return m_opzioni; } }
        public int Dx { get { return m_leggi(true); } set { m_imposta(true, value); } }
        public int Sx { get { return m_leggi(false); } set { m_imposta(false, value); } }
    }
}
