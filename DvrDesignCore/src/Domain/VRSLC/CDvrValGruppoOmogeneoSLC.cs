/*
 * Models a homogeneous group paragraph of the risk assessment: RTF introductory text plus the
 * subjects the group stands for. Those subjects are kept as department entries, work activity
 * entries, named workers and a free description. A bit mask records which of the four kinds of
 * subject the group admits, and only admitted kinds count when deciding whether any subject is
 * defined. Each list has a protected string twin that serializes it on read and replaces it on
 * write. The node cannot be deleted, offers a considerations child only while none exists, and its
 * inspection warns about a missing introduction or missing subjects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ProjectBase.Utils;
using mivatix.ActDoc.Core;
using System.Drawing;
using DvrDesign.Core.Domain.Stress;

namespace DvrDesign.Core.Domain.VRSLC
{
    /// <summary>
    /// Un gruppo omogengeo nella Vr
    /// E' una parte (paragrafo) della valutazione del rischio
    /// </summary>
    public class CDvrValGruppoOmogeneoSLC : CDvrParRtf, IParContainer
    {

        public CDvrValGruppoOmogeneoSLC()
        {
        }

        public CDvrValGruppoOmogeneoSLC(string titolo)
            : base(titolo)
        {
        }

        #region Static

        public static System.Drawing.Image SmallImage
        {
            get { return GetImage(typeof(CDvrValGruppoOmogeneoSLC), EImageFormat.img16); }
        }

        #endregion

        #region CActiveDocNode implementation

        /// <summary>
        /// Returns false unconditionally, so this node is never offered for deletion.
        /// </summary>
        public override bool CanDelete
        {
            get { return false; }
        }

        public override List<System.Type> TipiNodiFiglioAmissibili
        {
            get
            {
                // Starts from the base class's admissible types and adds the considerations type
                // only while no child of that type exists; once one is present the type is no
                // longer offered.
                List<System.Type> ans = base.TipiNodiFiglioAmissibili;

                // Il gruppo omogeneo contiene 
                // una considerazione generale sulla stima del rischio

                if (!base.ContieneTipoNodo(typeof(CDvrGruppoOmogeneoConsiderazioni)))
                {
                    ans.Add(typeof(CDvrGruppoOmogeneoConsiderazioni));
                }


                return ans;
            }
        }
        #endregion

        #region queries

        public static string ClassDescr
        {
            get { return "Gruppo omogeneo"; }
        }

        // Tell us if this Gruppo Omogeneo is the only one in Dvr that contains gruppiOmogeneiSLC
        public bool IsUnicoGruppoOmogeneo
        {
            get 
            {
                // Casts the parent to the group list node and is true when its
                // ElencoGruppiOmogenei holds exactly one entry.
                return ((this.Parent as DvrDesign.Core.Domain.VRSLC.CDvrValGruppiOmogeneiSLC).ElencoGruppiOmogenei.Count==1);
            }
        }

        private static bool EsistsVoce(List<CDvr.CVoceElenco> lista, string elemento)
        {
            // Compares names ignoring case, so "Magazzino" and "MAGAZZINO" count as the same
            // entry; an empty list always gives false.
            foreach (CDvr.CVoceElenco voce in lista)
            {
                if (string.Compare(voce.Nome, elemento, true) == 0)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the check list child node
        /// </summary>
        /// <returns></returns>
        public CDvrGruppoOmogeneoCheckList GetNodoCheckList()
        {
            // Searches only direct children and returns the first check list node found, or null
            // if there is none; the measures paragraph reaches this through its parent.
            foreach (CActiveDocNode node in Nodi)
            {
                if (node is CDvrGruppoOmogeneoCheckList)
                {
                    return node as CDvrGruppoOmogeneoCheckList;
                }
            }

            return null;
        }
        #endregion


        #region Operations

        public bool AddReparto(string nome)
        {
            // A name already present, ignoring case, is refused with false and the list is left
            // unchanged; otherwise a new entry is appended and true returned.
            if (EsistsVoce(SoggettiReparti, nome))
                return false;

            SoggettiReparti.Add(new CDvr.CVoceElenco(nome));

            return true;
        }
        public bool AddAttivitaLav(string nome)
        {
            // Same duplicate rule as AddReparto, applied to the work activity list.
            if (EsistsVoce(SoggettiAttivitaLav, nome))
                return false;

            SoggettiAttivitaLav.Add(new CDvr.CVoceElenco(nome));

            return true;
        }

        public bool AddLavoratore(CNominativo nominativo)
        {
            // Duplicates are detected with List.Contains, so whether two workers match depends on
            // CNominativo's equality rather than on a name comparison.
            if (SoggettiLavoratori.Contains(nominativo))
                return false;

            SoggettiLavoratori.Add(nominativo);

            return true;
        }

        #endregion

        #region Elenco parametri

        public string SoggettiRepartiAsStr(string sep)
        {
            return CDvr.CVoceElenco.GetAsString(SoggettiReparti, "; ");
        }

        public string SoggettiAttivitaLavAsStr(string sep)
        {
            return CDvr.CVoceElenco.GetAsString(SoggettiAttivitaLav, "; ");
        }

        public string SoggettiLavoratoriAsStr(string sep)
        {
            string ans = "";

            // Joins the workers' Nominativo values with sep, adding the separator only once some
            // text is already present; names "A" and "B" with ", " give "A, B", and an empty list
            // gives an empty string.
            foreach (CNominativo nom in SoggettiLavoratori)
            {
                if (!string.IsNullOrEmpty(ans))
                {
                    ans += sep;
                }

                ans += nom.Nominativo;
            }

            return ans;
        }
        #endregion

        #region Fields

        public System.Collections.Generic.List<CDvr.CVoceElenco> SoggettiReparti
        {
            get { return m_soggettiReparti; }
            set { m_soggettiReparti = value; }
        }
        /// <summary>
        /// Initialized to an empty list, so counts and adds work on a new node before any data is
        /// loaded.
        /// </summary>
        private System.Collections.Generic.List<CDvr.CVoceElenco> m_soggettiReparti = new List<CDvr.CVoceElenco>();

        protected string SoggettiRepartiData
        {
            get
            {
                // Reading produces the string form of the current department list through
                // FastSimpleStringSerialization.
                FastSimpleStringSerialization ss = new FastSimpleStringSerialization();
                return ss.Serialize(m_soggettiReparti);
            }
            set
            {
                // Null, empty or unsupported input is ignored and the current list is kept; only a
                // string in a supported format replaces the list with a newly deserialized one.
                if (!string.IsNullOrEmpty(value))
                {
                    FastSimpleStringSerialization ss = new FastSimpleStringSerialization();
                    if (ss.SupportedFormat(value))
                    {
                        m_soggettiReparti = ss.DeSerialize<CDvr.CVoceElenco>(value);
                    }
                }
            }
        }

        public System.Collections.Generic.List<CDvr.CVoceElenco> SoggettiAttivitaLav
        {
            get { return m_soggettiAttivitaLav; }
            set { m_soggettiAttivitaLav = value; }
        }
        private System.Collections.Generic.List<CDvr.CVoceElenco> m_soggettiAttivitaLav = new List<CDvr.CVoceElenco>();

        /// <summary>
        /// Same serialize-on-read, replace-on-write scheme as SoggettiRepartiData, applied to the
        /// work activity list.
        /// </summary>
        protected string SoggettiAttivitaLavData
        {
            get
            {
                FastSimpleStringSerialization ss = new FastSimpleStringSerialization();
                return ss.Serialize(m_soggettiAttivitaLav);
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    FastSimpleStringSerialization ss = new FastSimpleStringSerialization();
                    if (ss.SupportedFormat(value))
                    {
                        m_soggettiAttivitaLav = ss.DeSerialize<CDvr.CVoceElenco>(value);
                    }
                }
            }
        }

        public System.Collections.Generic.List<CNominativo> SoggettiLavoratori
        {
            get { return m_soggettiLavoratori; }
            set { m_soggettiLavoratori = value; }
        }
        private System.Collections.Generic.List<CNominativo> m_soggettiLavoratori = new List<CNominativo>();

        /// <summary>
        /// Same serialize-on-read, replace-on-write scheme as SoggettiRepartiData, applied to the
        /// worker list.
        /// </summary>
        protected string SoggettiLavoratoriData
        {
            get
            {
                FastSimpleStringSerialization ss = new FastSimpleStringSerialization();
                return ss.Serialize(m_soggettiLavoratori);
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    FastSimpleStringSerialization ss = new FastSimpleStringSerialization();
                    if (ss.SupportedFormat(value))
                    {
                        m_soggettiLavoratori = ss.DeSerialize<CNominativo>(value);
                    }
                }
            }
        }

        public string SoggettiDescrizione
        {
            get { return m_soggettiDescrizione; }
            set { m_soggettiDescrizione = value; }
        }
        /// <summary>
        /// Null until set; NessunSoggetto treats null, empty and empty RTF alike as no description.
        /// </summary>
        private string m_soggettiDescrizione;

        #endregion

        #region Elenco ammettitori
        /// <summary>
        /// Each Ammette flag reads or writes one bit of the shared mask, so the four flags change
        /// independently of one another.
        /// </summary>
        public bool AmmetteSoggettiReparti
        {
            get { return GetAmmette(EBitAmmette.reparti); }
            set { SetAmmette(EBitAmmette.reparti, value); }
        }

        public bool AmmetteSoggettiAttivita
        {
            get { return GetAmmette(EBitAmmette.attivita); }
            set { SetAmmette(EBitAmmette.attivita, value); }
        }

        public bool AmmetteSoggettiLavoratori
        {
            get { return GetAmmette(EBitAmmette.lavoratori); }
            set { SetAmmette(EBitAmmette.lavoratori, value); }
        }

        public bool AmmetteSoggettiDescrizione
        {
            get { return GetAmmette(EBitAmmette.descrizione); }
            set { SetAmmette(EBitAmmette.descrizione, value); }
        }

        public bool NessunSoggetto
        {
            get
            {
                // The result is true unless at least one admitted kind has content; a filled list
                // whose flag is off is ignored. For example, with only reparti admitted and two
                // activities entered, the result is still true.
                if (AmmetteSoggettiReparti && SoggettiReparti.Count > 0)
                {
                    return false;
                }
                if (AmmetteSoggettiAttivita && SoggettiAttivitaLav.Count > 0)
                {
                    return false;
                }
                if (AmmetteSoggettiLavoratori && SoggettiLavoratori.Count > 0)
                {
                    return false;
                }
                // The description counts only if it is non-empty and, read as RTF, still holds
                // text.
                if (AmmetteSoggettiDescrizione && !string.IsNullOrEmpty(SoggettiDescrizione)
                    && !CDvrParRtf.RtfIsEmpty(new StringBuilder(SoggettiDescrizione)))
                {
                    return false;
                }

                return true;
            }
        }

        /// <summary>
        /// Sets or clears a single bit without touching the others: with reparti and lavoratori set
        /// (mask 5), clearing lavoratori leaves 1.
        /// </summary>
        private void SetAmmette(EBitAmmette bitAmmette, bool enabled)
        {
            if (enabled)
            {
                BitMask |= bitAmmette;
            }
            else
            {
                BitMask &= ~bitAmmette;
            }
        }

        private bool GetAmmette(EBitAmmette bit)
        {
            // Any overlap between the mask and the given bit means that kind is admitted.
            return ((BitMask & bit) != 0);
        }

        private EBitAmmette BitMask
        {
            get { return m_bitMask; }
            set { m_bitMask = value; }
        }

        /// <summary>
        /// Defaults to _undef (0), so a new node admits no kind of subject and NessunSoggetto is
        /// true for it.
        /// </summary>
        private EBitAmmette m_bitMask;

        /// <summary>
        /// Values are distinct powers of two, so they can be combined in one mask and tested
        /// separately.
        /// </summary>
        [Flags]
        private enum EBitAmmette
        {
            _undef = 0,
            reparti = 1,
            attivita = 2,
            lavoratori = 4,
            descrizione = 8,
        }

        #endregion

        #region Inspection

        protected override void OnInspect(CInspector inspector
            , CAlertCollection alerts, out bool alertOnFolder)
        {
            // Set to true before any check, whether or not an alert is added.
            alertOnFolder = true;

            System.Text.StringBuilder rtf = this.RtfData;

            if (CDvrParRtf.RtfIsEmpty(rtf))
            {
                alerts.Add(new CAlert(EAlertCodes.Warning, "Testo introduttivo al gruppo omogeneo non inserito."
                    , this
                     , "Testo introduttivo al gruppo omogeneo non inserito."
                     + Environment.NewLine
                     + "E' conveniente fornire una descrizione del gruppo omogeneo "
                     + "che individua una precisa mansione o partizione organizzativa."));
            }

            // Relies on NessunSoggetto, so subjects of kinds that are not admitted do not prevent
            // this warning.
            if (NessunSoggetto)
            {
                alerts.Add(new CAlert(EAlertCodes.Warning, "Nessun soggetto definito.", this
                    , "Non è stato indicato alcun soggetto che il gruppo omogeneo rappresenta."
                     + Environment.NewLine
                     + "Indicare eventuali reparti, attività lavorative e lavoratori "
                     + "che fanno parte del gruppo omogeneo."));
            }
        }

        #endregion

    }
}
