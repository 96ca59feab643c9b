/*
 * Holds the root of a risk-assessment document as a tree of nodes, plus the lists of departments,
 * work activities, workers, appointees and the client company that the document draws on. Queries
 * walk the node tree recursively: sections are collected for the index, sorted by major and minor
 * number, and department nodes are merged with the department list. Inspection checks that the
 * client company data is filled in and that section numbering is progressive in depth-first order.
 * Name lookups in the lists ignore case, and each add method refuses a name that is already
 * present.
 */
using System;
using System.Collections.Generic;

using mivatix.ActDoc.Core;
using System.Diagnostics;
using DMSoft.ObjectRepository.Interf;
using System.Runtime.Serialization;
using DvrDesign.Core.Domain;
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain
{
    /// <summary>
    /// Root document: it cannot be moved, and its first company entry is the client company;
    /// inspection alerts are raised against this node.
    /// </summary>
    public class CDvr : CActiveDocument
    {
        /// <summary>
        /// Sector text, kept as given with no checks.
        /// </summary>
        private string m_settore;

        /// <summary>
        /// Elenco generico dei nomi dei reparti o degli impianti esistenti presso lo stabilimento oggetto del DVR
        /// </summary>
        /// <remarks>Possono esserci cloni dovuti a 2 impianti di un certo tipo presente presso lo stesso stabilimento</remarks>
        private IList<CVoceElenco> m_elencoReparti = new List<CVoceElenco>();

        /// <summary>
        /// Elenco generico delle attività lavorative esistenti presso lo stabilimento oggetto del DVR
        /// </summary>
        /// <remarks>Possono esserci cloni dovuti a 2 impianti di un certo tipo presente presso lo stesso stabilimento</remarks>
        private IList<CVoceElenco> m_elencoAttivitaLavorative = new List<CVoceElenco>();

        /// <summary>Dati sintetici dei lavoratori</summary>
        private IList<CLavoratore> m_lavoratori = new List<CLavoratore>();

        /// <summary>
        /// The first element is the client company exposed by AziendaCommittente; no other index is
        /// read here.
        /// </summary>
        private IList<CAzienda> m_aziendeData = new List<CAzienda>();

        private IList<CPersona> m_incaricati = new List<CPersona>();

        private IList<CReparto> m_reparti = new List<CReparto>();

        private IList<CAttivitaLav> m_attivitaLav = new List<CAttivitaLav>();

        public CDvr() {
        }

        /// <summary>
        /// Attiva i siti produttivi per il documento specifico
        /// </summary>
        /// <remarks>Valore non salvato nel database</remarks>
        public bool AbilitaSitiProduttivi { get; set; }

        /// <summary>
        /// Starts from the department list entries, which have no numbers, then scans the whole
        /// node tree so that department nodes either number a matching entry or are appended.
        /// Example: with Reparti ["Magazzino"] and a node titled "MAGAZZINO" numbered 3.2, the
        /// result is one entry, Magazzino 3.2.
        /// </summary>
        public List<CDvrDescrStabilimento.CRepartoDescr> GetElencoRepartiSez() {
            List<CDvrDescrStabilimento.CRepartoDescr> ret = new List<CDvrDescrStabilimento.CRepartoDescr>();

            //If Reparti.Count == 0 then continue to scan sections for reparti
            foreach (CReparto r in Reparti) {
                ret.Add(new CDvrDescrStabilimento.CRepartoDescr(r.Nome, null, null));
            }
            
            foreach (CActiveDocNode node in Nodi) {
                CaricaElencoRepartiSez(ret, node);
            }

            return ret;
        }

        /// <summary>
        /// Matching by title ignores case. A department node ends the descent, so department nodes
        /// nested under another department node are never listed. When two nodes share a title, the
        /// later one in the walk overwrites the numbers.
        /// </summary>
        private void CaricaElencoRepartiSez(List<CDvrDescrStabilimento.CRepartoDescr> lista, CActiveDocNode node) {
            if (node is CDvrReparto) {
                CDvrReparto r = node as CDvrReparto;
                CDvrDescrStabilimento.CRepartoDescr add = null;
                foreach (CDvrDescrStabilimento.CRepartoDescr rep in lista) {
                    if (String.Compare(rep.Reparto, r.Titolo, true) == 0) {
                        add = rep;
                        break;
                    }
                }
                if (add != null) {
                    add.MajorNum = r.MajorNum;
                    add.MinorNum = r.MinorNum;
                    return; //Already in list
                }
                lista.Add(new CDvrDescrStabilimento.CRepartoDescr(r.Titolo, r.MajorNum, r.MinorNum));
                return;
            }

            foreach (CActiveDocNode n in node.Nodi) {
                CaricaElencoRepartiSez(lista, n);
            }
        }

        /// <summary>
        /// Collects visible sections from the root (level 0) and its direct children (level 1)
        /// only.
        /// </summary>
        public List<CDvrSezione> GetSezioni() {
            List<CDvrSezione> li = new List<CDvrSezione>();
            GetSezioniRecImpl(li, this, 0, 1);

            return li;
        }

        /// <summary>Gets indices hierarchy</summary>
        /// <param name="maxLev">root == 0 and children of root is level 1</param>
        public List<CDvrSezione> GetSezioni(int maxLev) {
            // A level of 0 or less fails the assertion; at 0 the walk would collect nothing below
            // the root.
            Trace.Assert(maxLev > 0);

            List<CDvrSezione> li = new List<CDvrSezione>();
            GetSezioniRecImpl(li, this, 0, maxLev);

            return li;
        }

        /// <summary>
        /// Pre-order walk. A hidden section is skipped, but its children are still visited, so
        /// visible subsections of a hidden section can appear. Recursion stops once the level
        /// passes maxLev, so with maxLev 2 grandchildren are kept and deeper nodes are not.
        /// </summary>
        private void GetSezioniRecImpl(List<CDvrSezione> lista, CActiveDocNode aSubRoot, int currLev, int maxLev) {
            CDvrSezione sez;

            if (currLev > maxLev)
                return;

            sez = aSubRoot as CDvrSezione;
            if ((sez != null) && (! sez.IsIndexHidden)) {
                lista.Add(sez);
            }

            foreach (CActiveDocNode nodo in aSubRoot.Nodi) {
                GetSezioniRecImpl(lista, nodo, currLev + 1, maxLev);
            }
        }

        /// <summary>
        /// L'indice da visualizzare è quello che si ottiene in base alle sezioni con IsIndexHidden = false
        /// </summary>
        /// <returns>Indice da visualizzare corrente</returns>
        public List<CDvrIndiceGenerale.CIndexItem> CalcolaIndiceGenerale() {
            // The index shows top nodes and their direct children only, because each top node
            // starts at level 0 with maxLev 1; deeper sections never appear.
            List<CDvrIndiceGenerale.CIndexItem> indice = new List<CDvrIndiceGenerale.CIndexItem>();

            // Sorting a copy leaves the stored child order untouched.
            List<CActiveDocNode> nodi = new List<CActiveDocNode>(Nodi);

            nodi.Sort(CompareNode);

            foreach (CActiveDocNode n in nodi) {
                CaricaIndice(indice, n, 0, 1);
            }

            return indice;
        }

        /// <summary>
        /// When both nodes are sections, the order is by MajorNum and then MinorNum, and a missing
        /// MinorNum sorts first: 2 &lt; 2.1 &lt; 2.3 &lt; 3. Any other pair, including a section
        /// with a non-section, is ordered by Posizione. Returns -1, 0 or 1 as List.Sort expects.
        /// </summary>
        public static int CompareNode(CActiveDocNode x, CActiveDocNode y) {
            if ((x is CDvrSezione) && (y is CDvrSezione)) {
                if ((x as CDvrSezione).MajorNum < (y as CDvrSezione).MajorNum)
                    return -1;

                if ((x as CDvrSezione).MajorNum > (y as CDvrSezione).MajorNum)
                    return 1;
                if (((x as CDvrSezione).MinorNum == null) && ((y as CDvrSezione).MinorNum == null))
                    return 0;
                if ((x as CDvrSezione).MinorNum == null)
                    return -1;
                if ((y as CDvrSezione).MinorNum == null)
                    return 1;
                if (((x as CDvrSezione).MinorNum < (y as CDvrSezione).MinorNum) && ((x as CDvrSezione).MinorNum !=null) && (y as CDvrSezione).MinorNum!=null)
                    return -1;
                if (((x as CDvrSezione).MinorNum > (y as CDvrSezione).MinorNum) && ((x as CDvrSezione).MinorNum !=null) && (y as CDvrSezione).MinorNum!=null)
                    return 1;
                return 0;
            }

            if (x.Posizione < y.Posizione)
                return -1;
            if (x.Posizione > y.Posizione)
                return 1;
            return 0;
        }

        /// <summary>
        /// Unlike GetSezioniRecImpl, this sorts each level's children with CompareNode before
        /// descending, so index order follows the numbering rather than the stored order.
        /// </summary>
        private void CaricaIndice(List<CDvrIndiceGenerale.CIndexItem> lista, CActiveDocNode node, int currLev, int maxLev) {
            CDvrSezione sez = node as CDvrSezione;
            CDvrIndiceGenerale.CIndexItem add;

            if (currLev > maxLev)
                return;

            if ((sez != null) && (!sez.IsIndexHidden)) {
                add = new CDvrIndiceGenerale.CIndexItem(sez);
                lista.Add(add);
            }

            List<CActiveDocNode> nodi = new List<CActiveDocNode>(node.Nodi);
            nodi.Sort(CompareNode);

            foreach (CActiveDocNode n in nodi) {
                CaricaIndice(lista, n, currLev + 1, maxLev);
            }
        }

        /// <summary>
        /// Indica se l'oggetto è spostabile (in questo caso no; è root)
        /// </summary>
        public override bool CanMove {
            // Always false, since this is the root of the tree.
            get { return false; }
        }

        /// <summary>
        /// Trims each name in place, so the items passed in are changed. Blank or null names are
        /// dropped, and duplicates found by Same (which ignores case) keep the first occurrence.
        /// Example: [" A ", "a", "", "B"] becomes ["A", "B"].
        /// </summary>
        private List<CVoceElenco> NormalizzaVoci(IList<CVoceElenco> lista) {
            List<CVoceElenco> ret = new List<CVoceElenco>();
            bool trov;

            foreach (CVoceElenco v in lista) {
                if (!String.IsNullOrEmpty(v.Nome) && (!String.IsNullOrEmpty(v.Nome.Trim()))) {
                    v.Nome = v.Nome.Trim();
                    trov = false;
                    foreach (CVoceElenco v1 in ret) {
                        if (v1.Same(v)) {
                            trov = true;
                            break;
                        }
                    }
                    if (!trov)
                        ret.Add(v);
                }
            }
            return ret;
        }

        public IList<CReparto> Reparti {
            get { return m_reparti; }
            set { m_reparti = value; }
        }

        /// <summary>
        /// Returns the first department whose name matches ignoring case, or null.
        /// </summary>
        public CReparto GetReparto(string nome) {
            foreach (CReparto r in Reparti)
                if (String.Compare(r.Nome, nome, true) == 0)
                    return r;

            return null;
        }

        /// <remarks>Solo lettura. Da non usare per aggiungere o modificare elenco reparti</remarks>
        public IList<CVoceElenco> RepartiAsVoceElenco {
            // Builds a new list on each call, so adding to or removing from it does not change
            // Reparti.
            get { 
                List<CVoceElenco> ret = new List<CVoceElenco>();

                foreach (CReparto r in Reparti) {
                    ret.Add(new CVoceElenco(r.Nome));
                }
                return ret; 
            }
        }

        private bool RepartoDefinito(string nomeReparto) {
            foreach (CReparto r in Reparti) {
                if (String.Compare(r.Nome, nomeReparto, true) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns null and adds nothing when the name already exists ignoring case. Posizione is
        /// the count before the add, so positions run from 0: with three departments the new one
        /// gets 3.
        /// </summary>
        public CReparto AddRepartoInLista(string nomeReparto) {
            if (!RepartoDefinito(nomeReparto)) {
                CReparto add = new CReparto { Nome = nomeReparto };

                add.Posizione = Reparti.Count;
                Reparti.Add(add);
                return add;
            }

            return null;
        }

        /// <summary>
        /// Relies on the list's Remove, so matching follows CReparto equality; it returns false
        /// when nothing was removed.
        /// </summary>
        public bool DelRepartoInLista(CReparto r) {
            return Reparti.Remove(r);
        }

        /// <summary>Elenco attività lavorative</summary>
        public IList<CAttivitaLav> AttivitaLavorative {
            get { return m_attivitaLav; }
            set { m_attivitaLav = value; }
        }

        /// <summary>Mostra come lista di voci di utility le attività lavorative</summary>
        /// <remarks>Per aggiungere/rimuovere dati dalla lista agire su AttivitaLavorative</remarks>
        public IList<CVoceElenco> AttivitaLavorativeAsVoceElenco {
            get {
                // Builds a new list on each call, so changes to it never reach AttivitaLavorative.
                List<CVoceElenco> ret = new List<CVoceElenco>();

                foreach (CAttivitaLav a in AttivitaLavorative) {
                    ret.Add(new CVoceElenco(a.Nome));
                }
                return ret;
            }
        }

        /// <summary>
        /// Reading this property creates and stores an empty company when none exists, so even a
        /// read changes AziendeData. The setter links the company to this node and replaces only
        /// index 0; a null value throws when Nodo is assigned.
        /// </summary>
        public CAzienda AziendaCommittente {
            get {
                if (AziendeData.Count < 1) {
                    CAzienda add = new CAzienda();
                    add.Nodo = this;
                    AziendeData.Add(add);
                }
                return AziendeData[0];
            }

            set {
                value.Nodo = this;
                if (AziendeData.Count < 1)
                    AziendeData.Add(value);
                else
                    AziendeData[0] = value;
            }
        }

        /// <summary>
        /// Backing list for AziendaCommittente; replacing it changes which company is returned.
        /// </summary>
        protected IList<CAzienda> AziendeData {
            get { return m_aziendeData; }
            set { m_aziendeData = value; }
        }

        /// <summary>
        /// Case-insensitive match on Nome; an empty list yields false.
        /// </summary>
        public bool ContieneAttivitaLavorativa(string nomeAttivita) {
            foreach (CAttivitaLav a in AttivitaLavorative) {
                if (String.Compare(a.Nome, nomeAttivita, true) == 0)
                    return true;
            }
            return false;
        }

        public bool ContieneReparto(string nomeReparto) {
            foreach (CReparto r in Reparti) {
                if (String.Compare(r.Nome, nomeReparto, true) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>Dati sintetici dei lavoratori</summary>
        public IList<CLavoratore> Lavoratori { 
            get { return m_lavoratori; }
            protected set { m_lavoratori = value; }
        }

        /// <summary>
        /// Stamps each worker with this document's ID before storing. The caller's list becomes the
        /// stored list itself, so later changes made through either reference affect both.
        /// </summary>
        public void SetLavoratori(IList<CLavoratore> _lavoratori) {
            foreach (CLavoratore l in _lavoratori)
                l.NodoId = ID;
            
            Lavoratori = _lavoratori;
        }

        /// <summary>
        /// Both surname and name must match ignoring case; the first match is returned, or null if
        /// none matches.
        /// </summary>
        public CLavoratore GetLavoratore(string cognome, string nome) {
            foreach (CLavoratore l in Lavoratori)
                if ((String.Compare(l.Cognome, cognome, true) == 0) &&
                    (String.Compare(l.Nome, nome, true) == 0))
                    return l;

            return null;
        }

        /// <summary>
        /// Person with an optional hiring date.
        /// </summary>
        public class CLavoratori : CPersona {
            private DateTime? m_dataAssunzione;
            public CLavoratori() {
            }

            public CLavoratori(string cognome, string nome, DateTime? dataAssunzione)
                : base(cognome, nome) {
                m_dataAssunzione = dataAssunzione;
            }

            public DateTime? DataAssunzione {
                get { return m_dataAssunzione; }
                set { m_dataAssunzione = value; }
            }

            public string DataAssunzioneAsString {
                get {
                    // Placeholder text shown when no hiring date is set.
                    if (DataAssunzione == null)
                        return "---";

                    // Month abbreviation follows the current culture, for example 05/Mar/2020 in
                    // an English culture.
                    return DataAssunzione.Value.ToString("dd/MMM/yyyy");
                }
            }

            public CLavoratori Clone() {
                // Shallow copy made with MemberwiseClone: reference fields are shared with the
                // source.
                return this.MemberwiseClone() as CLavoratori;
            }
        }

        /// <summary>
        /// Ritorna l'elenco dei reparti o degli impianti presenti nello stabilimento
        /// </summary>
        /// <returns>Elenco dei reparti o degli impianti presenti nello stabilimento</returns>
        /// <remarks>Attenzione possono esserci doppioni sullo stesso stabilimento per impianti che presentano
        /// gli stessi processi</remarks>
        public IList<CVoceElenco> GetElencoRepartiFromObsoleteDBVer() {
            // Returns the stored list itself, filled only through ElencoRepartiData; it may hold
            // repeated names.
            return m_elencoReparti;
        }

        /// <summary>
        /// Ritorna l'elenco delle attività lavorative svolte presenti nello stabilimento DVR
        /// </summary>
        /// <returns>Elenco delle attività lavorative svolte presenti nello stabilimento DVR</returns>
        /// <remarks>Attenzione possono esserci doppioni sullo stesso stabilimento per impianti che presentano
        /// gli stessi processi</remarks>
        public IList<CVoceElenco> GetElencoAttivitaLavFromObsoleteDBVer() {
            return m_elencoAttivitaLavorative;
        }

        /// <summary>
        /// The getter always writes the fast format. The setter ignores null or empty input and
        /// keeps the current list; it uses the fast reader when it recognises the text and
        /// otherwise falls back to CSerializer.
        /// </summary>
        protected string ElencoRepartiData {
            get { 
                FastSimpleStringSerialization sz = new FastSimpleStringSerialization();
                return sz.Serialize(m_elencoReparti);
            }

            set { 
                if (! String.IsNullOrEmpty(value)) {
                    FastSimpleStringSerialization ser = new FastSimpleStringSerialization();

                    if (ser.SupportedFormat(value)) {
                        m_elencoReparti = ser.DeSerialize<CVoceElenco>(value);
                    } else {
                        m_elencoReparti = CSerializer.Deserialize<List<CVoceElenco>>(value);
                    }
                }
            }
        }

        /// <summary>
        /// Same persistence scheme as ElencoRepartiData, applied to the activity list.
        /// </summary>
        protected string ElencoAttivitaLavorativeData {
            get {
                FastSimpleStringSerialization sz = new FastSimpleStringSerialization();
                return sz.Serialize(m_elencoAttivitaLavorative);
            }

            set {
                if (!String.IsNullOrEmpty(value)) {
                    FastSimpleStringSerialization ser = new FastSimpleStringSerialization();

                    if (ser.SupportedFormat(value)) {
                        m_elencoAttivitaLavorative = ser.DeSerialize<CVoceElenco>(value);
                    } else {
                        m_elencoAttivitaLavorative = CSerializer.Deserialize<List<CVoceElenco>>(value);
                    }
                }
            }
        }

        /// <summary>
        /// Settore impiego del DVR
        /// </summary>
        public string Settore {
            get { return m_settore; }
            set { m_settore = value; }
        }

        /// <summary>Dati sintetici degli incaricati al sopralluogo per la redazione del DVR</summary>
        public IList<CPersona> Incaricati {
            get { return m_incaricati; }
            protected set { m_incaricati = value; }
        }

        /// <summary>
        /// Role names are compared ignoring case.
        /// </summary>
        private static bool ContieneIncarico(List<CDvrSezServPrevProt.CIncarico> lista, string nomeIncarico) {
            foreach (CDvrSezServPrevProt.CIncarico inc in lista) {
                if (String.Compare(inc.Incarico, nomeIncarico, true) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Calcola queste info da CDvr.Incaricati
        /// </summary>
        public List<CDvrSezServPrevProt.CIncarico> CalcolaSPPIncaricati() {
            // Produces one entry per distinct role name. When several appointees share a role,
            // only the first person's role object supplies the names, joined with "; ".
            List<CDvrSezServPrevProt.CIncarico> incarichi = new List<CDvrSezServPrevProt.CIncarico>();

            foreach (CPersona per in Incaricati) {
                foreach (CIncarico inc in per.Incarichi) {
                    if (!ContieneIncarico(incarichi, inc.Incarico))
                        incarichi.Add(new CDvrSezServPrevProt.CIncarico(inc.Incarico, inc.PersoneAsString("; ")));
                }
            }

            return incarichi;
        }

        /// <summary>
        /// Like SetLavoratori: each appointee gets this document's ID, and the caller's list is
        /// stored directly.
        /// </summary>
        public void SetIncaricati(IList<CPersona> incaricati) {
            foreach (CPersona i in incaricati)
                i.NodoId = ID;
            
            Incaricati = incaricati;
        }

        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder) {
            // Alerts from this check are always also flagged on the containing folder.
            alertOnFolder = true;

            // Reading AziendaCommittente creates an empty company if none exists, so a document
            // without one reports all three missing fields rather than failing.
            if (String.IsNullOrEmpty(AziendaCommittente.RagioneSociale))
                alerts.Add(new CAlert(EAlertCodes.GeneralError, "Ragione sociale mancante", this,
                    "La ragione sociale dell'azienda oggetto del DVR non è stata specificata."));
            if (String.IsNullOrEmpty(AziendaCommittente.Indirizzo))
                alerts.Add(new CAlert(EAlertCodes.GeneralError, "Indirizzo azienda mancante", this,
                    "L'indirizzo dell'azienda oggetto del DVR non è stato specificato."));
            if (String.IsNullOrEmpty(AziendaCommittente.Localita))
                alerts.Add(new CAlert(EAlertCodes.GeneralError, "Località azienda mancante", this,
                    "La località dell'azienda oggetto del DVR non è stata specificata."));

            // Starts with null, so the first section in the walk is checked against no
            // predecessor.
            CDvrSezione lastSezione = null;
            if (!NumerazioneSezioniContigua(this, ref lastSezione))
                alerts.Add(new CAlert(EAlertCodes.NonContigousNumbering, "Numerazione sezioni non progressiva", this,
                    "La numerazione delle sezioni non risulta appropriatamente progressiva." +
                    Environment.NewLine + "Si consiglia di verificare che non vi siano salti di numerazione e che sia strettamente crescente."));
        }

        /// <summary>
        /// Pre-order walk that compares each section with the section visited just before it. The
        /// ref parameter carries that section across sibling subtrees, and the first failed check
        /// stops the whole walk.
        /// </summary>
        private bool NumerazioneSezioniContigua(CActiveDocNode n, ref CDvrSezione lastSezione) {
            if (n is CDvrSezione) {
                if ((n as CDvrSezione).NumerazioneContigua(lastSezione)) {
                    lastSezione = n as CDvrSezione;
                    //true : prosegue con il controllo  
                }
                else
                    return false;
            }

            foreach (CActiveDocNode nn in n.Nodi) {
                bool ret = NumerazioneSezioniContigua(nn, ref lastSezione);
                if (!ret)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Two null lists count as equal, but a null and a non-null list do not. Otherwise the
        /// lists must have the same length and equal items at each index, so the same items in a
        /// different order are not equal.
        /// </summary>
        public bool IndiceUguali(List<CDvrIndiceGenerale.CIndexItem> indice1, List<CDvrIndiceGenerale.CIndexItem> indice2) {
            if (indice1 == null)
                return indice2 == null;
            if (indice2 == null)
                return false;
            if (indice1.Count != indice2.Count)
                return false;
            for (int i = 0; i < indice1.Count; i++) {
                if (!indice1[i].Equals(indice2[i]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Mirrors AddRepartoInLista: returns null for a name already present ignoring case, and
        /// Posizione is the count before the add.
        /// </summary>
        public CAttivitaLav AddAttivitaInLista(string nomeAttivita) {
            if (!AttivitaDefinita(nomeAttivita)) {
                CAttivitaLav add = new CAttivitaLav { Nome = nomeAttivita };

                add.Posizione = AttivitaLavorative.Count;
                AttivitaLavorative.Add(add);
                return add;
            }

            return null;
        }

        private bool AttivitaDefinita(string nomeAttivita) {
            foreach (CAttivitaLav r in AttivitaLavorative) {
                if (String.Compare(r.Nome, nomeAttivita, true) == 0)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the first activity whose name matches ignoring case, or null.
        /// </summary>
        public CAttivitaLav GetAttivitaLavorativa(string nomeAttivita) {
            foreach (CAttivitaLav r in AttivitaLavorative)
                if (String.Compare(r.Nome, nomeAttivita, true) == 0)
                    return r;

            return null;
        }

        /// <summary>
        /// Simple named list item, persisted through custom serialization and stored as a versioned
        /// object.
        /// </summary>
        [Serializable]
        public class CVoceElenco : IStoreableObject, ISerializable {
            string m_nome;

            public CVoceElenco() { }

            public CVoceElenco(string nome) {
                m_nome = nome;
            }

            public string Nome {
                get { return m_nome; }
                // Null or empty values are ignored, so a name cannot be cleared once it is set.
                set { if (!String.IsNullOrEmpty(value)) m_nome = value; }
            }

            /// <summary>
            /// Exact, case-sensitive comparison; Same is the case-insensitive one.
            /// </summary>
            public override bool Equals(object obj) {
                bool ret = false;

                if (obj is CVoceElenco)
                    ret = String.Compare((obj as CVoceElenco).Nome, Nome) == 0;

                return ret;
            }

            public override int GetHashCode() {
                // Built from the same name that Equals compares, so items that are equal by name
                // within one type get the same hash.
                return (this.GetType().FullName + "|" + Nome).GetHashCode();
            }

            /// <summary>
            /// Both names must be non-null, because ToLower is called on each; "Reparto" and
            /// "REPARTO" count as the same.
            /// </summary>
            public virtual bool Same(CVoceElenco v) {
                return (v.Nome.ToLower() == this.Nome.ToLower());
            }

            /// <summary>
            /// Joins the names with the separator: ["A", "B", "C"] with ", " gives "A, B, C". An
            /// empty list gives "".
            /// </summary>
            public static string GetAsString(IList<CVoceElenco> lista, string sep) {
                int i;
                CVoceElenco v;
                string ret;

                if (lista.Count == 0)
                    return "";
                
                ret = lista[0].Nome;
                for (i = 1; i < lista.Count; i++) {
                    v = lista[i];
                    ret += sep + v.Nome;
                }

                return ret;
            }

            #region ISerializable Members

            /// <summary>
            /// The name is read only when the stored data version is 1; any other version leaves
            /// Nome null.
            /// </summary>
            public CVoceElenco(SerializationInfo info, StreamingContext ctxt) {
                int dataVers;
                SerializationReader reader = SerializationReader.GetReader(info, this, out dataVers);
                if (dataVers == 1)
                    Nome = reader.ReadString();
            }

            /// <summary>
            /// Writes only the name, which matches what the reading constructor expects for version
            /// 1.
            /// </summary>
            public void GetObjectData(SerializationInfo info, StreamingContext context) {
                SerializationWriter writer = SerializationWriter.GetWriter(this);
                writer.Write(this.Nome);
                writer.AddToInfo(info);
            }

            #endregion

            #region IStoreableObject Members

            /// <summary>
            /// Stored name is the item name, and the version stays at 1 to match the reader.
            /// </summary>
            public string DefaultName { get { return Nome; } }
            public int Version { get { return 1; } }

            #endregion
        }
    }
}
