/*
 * Defines a signature entry (role and name) and the section that lists the document's sections and
 * revision state. That section owns three RTF paragraphs with fixed titles for the assessment
 * period, the assessment staff and the revision list. It keeps a stored copy of the general index
 * and signature lists for ordinary signers and workers' safety representatives (RLS). During
 * inspection it recomputes the index from the root document and compares it with the stored copy.
 * It also raises alerts when either signature list is empty. It is mandatory and cannot be moved.
 */
using System;
using System.Collections.Generic;


using DMSoft.ObjectRepository.Interf;

using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain
{
    public class CFirma : ICFirma
    {
        private int m_id;
        public int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public CFirma()
        { }

        public CFirma(string incarico, string nominativo)
        {
            this.Incarico = incarico;
            this.Nominativo = nominativo;
        }

        private string m_incarico;

        public string Incarico
        {
            get { return m_incarico; }
            set { m_incarico = value; }
        }

        private string m_nominativo;

        public string Nominativo
        {
            get { return m_nominativo; }
            set { m_nominativo = value; }
        }

        public override int GetHashCode()
        {
            // The hash joins type name, Nominativo, Incarico and ID with "|". Any change to these
            // fields changes the hash, so a signature should not be edited while it is held in a
            // hashed collection.
            return (this.GetType().FullName + "|" + this.Nominativo + "|" + this.Incarico + "|" + ID).GetHashCode();
        }
    }
    public class CDvrElencoSezioniRev : CDvrSezione
    {
        private bool m_stampaNoteRevisioni;


        /// <summary>
        /// Exactly three paragraphs are created, each owned by this section. GetPar and SetPar
        /// address them by index 0 to 2.
        /// </summary>
        public CDvrElencoSezioniRev() : base("", "")
        {
            this.Rtfs = new List<CRtfData>(
                new CRtfData[]{ new CRtfData(this),
                                new CRtfData(this),
                                new CRtfData(this)});

        }
        public CDvrElencoSezioniRev(string titolo, int majorNum, int minorNum) : base(titolo, majorNum, minorNum)
        {
            this.Rtfs = new List<CRtfData>(
                new CRtfData[]{ new CRtfData(this),
                                new CRtfData(this),
                                new CRtfData(this)});
        }

        public override bool Obbligatoria
        {
            // Marks the section as required in every document.
            get {return true;}
        }

        private IList<CRtfData> m_rtfs = new List<CRtfData>();

        public IList<CRtfData> Rtfs
        {
            get { return m_rtfs; }
            set { m_rtfs = value; }
        }

        private string IndiceSezioniData
        {
            set
            {
                // An empty or null string keeps the current index. The getter passes CIndexItem as
                // an extra known type so the list items can be serialized.
                if (!string.IsNullOrEmpty(value))
                    m_indiceGenerale = ProjectBase.Utils.CSerializer.Deserialize<List<CDvrIndiceGenerale.CIndexItem>>(value);
            }
            get
            {
                return ProjectBase.Utils.CSerializer.Serialize(m_indiceGenerale, (new Type[] { typeof(CDvrIndiceGenerale.CIndexItem) }));
            }
        }

        private List<CDvrIndiceGenerale.CIndexItem> m_indiceGenerale = new List<CDvrIndiceGenerale.CIndexItem>();

        public List<CDvrIndiceGenerale.CIndexItem> IndiceSezioni
        {
            get { return m_indiceGenerale; }
            set { m_indiceGenerale = value; }
        }
        //-------------------------------------------------------------
        public List<CDvrSezione> GetSezioni(int maxLev)
        {
            // Both this method and Sezioni cast Root to CDvr. The section must be attached to a
            // CDvr document, or the cast or the call fails.
            return ((CDvr)this.Root).GetSezioni(maxLev);
        }
        //-------------------------------------------------------------
        public List<CDvrSezione> Sezioni
        {
            get { return ((CDvr)this.Root).GetSezioni(); }
        }
        //-------------------------------------------------------------
        public void SetPar(int idx, string corpo)
        {
            // The index is not checked here beyond the list's own bounds check.
            this.Rtfs[idx].RtfData = corpo;
        }
        //-------------------------------------------------------------
        public void GetPar(int idx, out string titolo, out string corpo)
        {
            // Only the upper bound is asserted. The body text comes straight from the paragraph at
            // that index.
            System.Diagnostics.Trace.Assert(idx < this.Rtfs.Count);
            corpo = this.Rtfs[idx].RtfData;
            titolo = "";
            // The titles are fixed by position. An index above 2 that still lies within Rtfs would
            // return an empty title.
            if (idx == 0)
                titolo = "Periodo di effettuazione della valutazione dei rischi";
            else if (idx == 1)
                titolo = "Personale che ha effettuato la valutazione dei rischi";
            else if (idx == 2)
                titolo = "Elenco delle sezioni e stato di revisione";
        }

        private IList<CFirma> m_firme = new List<CFirma>();

        public IList<CFirma> Firme
        {
            get { return m_firme; }
            set { m_firme = value; }
        }

        private IList<CFirmaRLS> m_firmeRLS = new List<CFirmaRLS>();

        public IList<CFirmaRLS> FirmeRLS
        {
            get { return m_firmeRLS; }
            set { m_firmeRLS = value; }
        }

        public string TestoPrimaFirmeRLS
        {
            get
            {
                // The dots are left for a date to be filled in by hand on the printed page.
                return "Il presente documento è stato visionato, approvato e sottoscritto in data .../.../.... dal Rappresentante dei lavoratori per la sicurezza.";
            }
        }

        public override bool CanMove
        {
            get
            {
                return false;
            }
        }

        override protected void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            // The base inspection runs first and sets alertOnFolder. The three checks below only
            // add alerts and are independent of one another.
            base.OnInspect(inspector, alerts, out alertOnFolder);
            // ElencoCoerente rebuilds the whole index from the document on every inspection.
            if (!ElencoCoerente)
            {
                CAlert alert = new CAlert(EAlertCodes._DocContents_
                                        , "Indice non coerente"
                                        , this
                                        , "L'elenco delle sezioni non risulta coerente con le sezioni presenti nel documento." + System.Environment.NewLine +
                                            "Si consiglia di rigenerare l'elenco.");
                alerts.Add(alert);
            }
            if (Firme.Count == 0)
            {
                CAlert alert = new CAlert(EAlertCodes._DocContents_
                                        , "Nessuna firma definita"
                                        , this
                                        , "L'elenco delle firme risulta vuoto.");
                alerts.Add(alert);
            }
            if (FirmeRLS.Count == 0)
            {
                CAlert alert = new CAlert(EAlertCodes._DocContents_
                                        , "Nessun RLS nelle firme"
                                        , this
                                        , "Nessun RLS risulta menzionato nell'apposito elenco delle firme.");
                alerts.Add(alert);
            }
        }

        private bool ElencoCoerente
        {
            get
            {
                // The freshly computed index must match the stored one item by item in the same
                // order. The same items in a different order, or a different count, make the list
                // incoherent.
                List<CDvrIndiceGenerale.CIndexItem> vsezioni =
                                    ((CDvr)Root).CalcolaIndiceGenerale();
                if(vsezioni.Count != IndiceSezioni.Count)
                    return false;
                for(int i = 0; i < vsezioni.Count; i++)
                {
                    CDvrIndiceGenerale.CIndexItem x = vsezioni[i];
                    CDvrIndiceGenerale.CIndexItem y = this.IndiceSezioni[i];
                    if(!x.Equals(y))
                        return false;
                }
                return true;
            }
        }

        /// <summary>
        /// A plain stored flag with no logic of its own.
        /// </summary>
        public bool StampaNoteRevisioni
        {
            get { return this.m_stampaNoteRevisioni; }
            set { this.m_stampaNoteRevisioni = value; }
        }
    }
}
