/*
 * Models the physical-workload risk factor as a document node whose children are the three
 * analysis node types: CDvrRischioCaricoFisicoNIOSH, CDvrRischioCaricoFisicoSnookCiriello and
 * CDvrRischioCaricoFisicoOcraCheckList. CreateInstance attaches a new node to a CDvrFattoriRischio
 * parent and fills it with one child of each kind. TipiNodiFiglioAmissibili offers a child type
 * for insertion only while ContieneTipoNodo reports that type absent. The GetNode methods filter
 * Nodi by type, and GetRiepilogoAzioni walks the same children to build summaries of titles and
 * action lines, grouped by sub-activity. The node also holds a photo list, an intro text and a
 * print column count, which GetObjectData writes in a fixed order and the serialization
 * constructor reads back in that same order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using mivatix.ActDoc.Core;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.Domain {
    /// <summary>
    /// Nodo Dvr relativo al rischio di carico fisico
    /// </summary>
    [Serializable]
    public class CDvrAttivitaFattoreRischioCaricoFisico : CDvrAttivitaFattoreRischio, IStoreableObject, ISerializable {

        #region Definizioni

        /// <summary>
        /// Descrizione del fattore. 
        /// </summary>
        public const string NOME_FATTORE = "Carico di lavoro fisico";
        /// <summary>
        /// Names of the three sub-factors. CreateInstance passes each one twice to its child's
        /// CFattoreRischioAttivita, as the factor name and as the last argument, and
        /// GetRiepilogoAzioni reuses two of them as summary titles.
        /// </summary>
        public const string NOME_FATTORE_CARICO_FISICO_SOLLEV = "Attività di sollevamento";
        public const string NOME_FATTORE_CARICO_FISICO_MOV_RIP = "Movimenti ripetitivi";
        public const string NOME_FATTORE_CARICO_FISICO_TIRO = "Attività di tiro, spinta e trasporto";

        public const decimal SNOOK_NIOSH_LIM1 = 0.85M;
        public const decimal SNOOK_NIOSH_LIM2 = 1.00M;

        /// <summary>
        /// Titolo ed elenco delle azioni descritte da un nodo figlio
        /// </summary>
        public class CDescrAzioni {

            public string Titolo {
                get { return m_titolo; }
                set { m_titolo = value; }
            }
            public List<string> Azioni {
                get { return m_azioni; }
                set { m_azioni = value; }
            }
            /// <summary>
            /// Starts as an empty list, so Azioni.Add works on a fresh instance as
            /// GetRiepilogoAzioni needs; the setter can still replace the list.
            /// </summary>
            private List<string> m_azioni = new List<string>();
            private string m_titolo;
        }
        #endregion

        #region Costruttori

        public CDvrAttivitaFattoreRischioCaricoFisico() {
        }

        /// <summary>
        /// Hands the factor to the base constructor and also assigns it through the Fattore
        /// property, the same pattern the child node classes follow.
        /// </summary>
        public CDvrAttivitaFattoreRischioCaricoFisico(DvrDesign.Core.DomainDB.CFattoreRischioAttivita fattore)
            : base(fattore) {
            Fattore = fattore;
        }

        #endregion

        #region Gestione dei nodi figlio

        /// <summary>
        /// Ritorna la lista dei nodi figlio 
        /// </summary>
        /// <returns></returns>
        public List<CDvrRischioCaricoFisicoSnookCiriello> GetNodeTiroSpintaTrasporto() {
            // Scans direct children only and keeps their order in Nodi; returns an empty list when
            // no child matches. The two methods below do the same for the other child types.
            List<CDvrRischioCaricoFisicoSnookCiriello> list = new List<CDvrRischioCaricoFisicoSnookCiriello>();
            foreach (CActiveDocNode nodo in this.Nodi) {
                if (nodo is CDvrRischioCaricoFisicoSnookCiriello) {
                    list.Add(nodo as CDvrRischioCaricoFisicoSnookCiriello);
                }
            }
            return list;
        }

        /// <summary>
        /// Ritorna la lista dei nodi figlio 
        /// </summary>
        /// <returns></returns>
        public List<CDvrRischioCaricoFisicoOcraCheckList> GetNodeMovimentiRipetitivi() {
            List<CDvrRischioCaricoFisicoOcraCheckList> list = new List<CDvrRischioCaricoFisicoOcraCheckList>();
            foreach (CActiveDocNode nodo in this.Nodi) {
                if (nodo is CDvrRischioCaricoFisicoOcraCheckList) {
                    list.Add(nodo as CDvrRischioCaricoFisicoOcraCheckList);
                }
            }
            return list;
        }

        /// <summary>
        /// Ritorna la lista dei nodi figlio 
        /// </summary>
        /// <returns></returns>
        public List<CDvrRischioCaricoFisicoNIOSH> GetNodeNiosh() {
            List<CDvrRischioCaricoFisicoNIOSH> list = new List<CDvrRischioCaricoFisicoNIOSH>();
            foreach (CActiveDocNode nodo in this.Nodi) {
                if (nodo is CDvrRischioCaricoFisicoNIOSH) {
                    list.Add(nodo as CDvrRischioCaricoFisicoNIOSH);
                }
            }
            return list;
        }

        #endregion

        /// <summary>
        /// Appends each of the three analysis types to the list returned by the base property, but
        /// only while ContieneTipoNodo reports no such child. Once a child of every type is
        /// present, only the base types are offered.
        /// </summary>
        public override List<Type> TipiNodiFiglioAmissibili {
            get {
                List<Type> listatipi = base.TipiNodiFiglioAmissibili;
                if (!ContieneTipoNodo(typeof(CDvrRischioCaricoFisicoOcraCheckList)))
                    listatipi.Add(typeof(CDvrRischioCaricoFisicoOcraCheckList));
                if (!ContieneTipoNodo(typeof(CDvrRischioCaricoFisicoSnookCiriello)))
                    listatipi.Add(typeof(CDvrRischioCaricoFisicoSnookCiriello));
                if (!ContieneTipoNodo(typeof(CDvrRischioCaricoFisicoNIOSH)))
                    listatipi.Add(typeof(CDvrRischioCaricoFisicoNIOSH));
                return listatipi;
            }
        }



        /// <summary>
        /// Restituisce il riepilogo delle azioni 
        /// </summary>
        /// <returns></returns>
        public Dictionary<string, List<CDescrAzioni>> GetRiepilogoAzioni() {
            // Groups child summaries by the sub-activity reference read from IMansioneLinkable.
            // Example: two children linked to "A" and one child that is not linkable give key "A"
            // with two entries and key "" with one.
            Dictionary<string, List<CDescrAzioni>> dic = new Dictionary<string, List<CDescrAzioni>>();
            foreach (CActiveDocNode node in Nodi) {
                // attività di riferimento
                string rifSubAttivita = null;
                if (node is IMansioneLinkable) {
                    rifSubAttivita = (node as IMansioneLinkable).SubAttivita;
                }
                // Null references and non-linkable children both fall under the "" key, so the
                // dictionary is never asked for a null key.
                if (rifSubAttivita == null) rifSubAttivita = "";

                // aggiorno il dizionario 
                List<CDescrAzioni> listazioni;
                // The key is created before the type test, so a child of any other type still
                // leaves an empty list under its sub-activity.
                if (!dic.ContainsKey(rifSubAttivita)) {
                    listazioni = new List<CDescrAzioni>();
                    dic.Add(rifSubAttivita, listazioni);
                } else {
                    listazioni = dic[rifSubAttivita];
                }
                // verifico la casistica
                if (node is CDvrRischioCaricoFisicoSnookCiriello) {
                    CDescrAzioni descr = new CDescrAzioni();
                    descr.Titolo = "Tiro, spinta e trasporto";
                    // Each action line joins the action type text and the description with " - ",
                    // one line for each case in the child's list.
                    foreach (CValSnookCiriello val in ((CDvrRischioCaricoFisicoSnookCiriello)node).RischiTiroSpintaTrasporto) {
                        descr.Azioni.Add(val.TipoAzioneAsString + " - " + val.Descrizione);
                    }
                    listazioni.Add(descr);
                }
                else if (node is CDvrRischioCaricoFisicoOcraCheckList) {
                    CDescrAzioni descr = new CDescrAzioni();
                    descr.Titolo = NOME_FATTORE_CARICO_FISICO_MOV_RIP;
                    foreach (CCompitoOcra compito in ((CDvrRischioCaricoFisicoOcraCheckList)node).Compiti) {
                        descr.Azioni.Add(compito.Denominazione);
                    }
                    listazioni.Add(descr);
                }
                else if (node is CDvrRischioCaricoFisicoNIOSH) {
                    CDescrAzioni descr = new CDescrAzioni();
                    descr.Titolo = NOME_FATTORE_CARICO_FISICO_SOLLEV;
                    foreach (CValNiosh val in ((CDvrRischioCaricoFisicoNIOSH)node).Compiti) {
                        descr.Azioni.Add(val.Descrizione);
                    }
                    listazioni.Add(descr);
                }
            }
            return dic;
        }

        public IList<CImgData> Immagini {
            get { return m_immagini; }
            protected set { m_immagini = value; }
        }
        /// <summary>
        /// Points each image back at this node before storing the list; a null list fails in the
        /// foreach before anything is assigned.
        /// </summary>
        public void SetImmagini(IList<CImgData> imgs) {
            foreach (CImgData img in imgs)
                img.Nodo = this;
            m_immagini = imgs;
        }

        /// <summary>
        /// E' una introduzione personalizzabile alla galleria fotografica del postazioni 
        /// </summary>
        public string DescrIntroImmagini {
            get { return m_descrIntroImmagini; }
            set { m_descrIntroImmagini = value; }
        }
        private string m_descrIntroImmagini;

        /// <summary>
        /// Numero di colonne da usare in stampa per scrivere l'elenco delle foto
        /// </summary>
        public int NumColonneInStampa {
            get { return m_numColonneInStampa; }
            set { m_numColonneInStampa = value; }
        }
        /// <summary>
        /// Defaults to one print column; on load, the stored value replaces it.
        /// </summary>
        private int m_numColonneInStampa = 1;
        private IList<CImgData> m_immagini = new List<CImgData>();



        #region Factory

        /// <summary>
        /// Crea un nodo di carico fisico per l'inserimento nei dati della mansione.
        /// </summary>
        public static CDvrAttivitaFattoreRischioCaricoFisico CreateInstanceForMansione() {
            // Builds a standalone node with no parent and no children, unlike CreateInstance
            // below.
            DvrDesign.Core.DomainDB.CFattoreRischioAttivita fattore = new DvrDesign.Core.DomainDB.CFattoreRischioAttivita("MIVATIX_ATT", NOME_FATTORE, DvrDesign.Core.DomainDB.ECategoriaFattoreRischio.salute);
            return new CDvrAttivitaFattoreRischioCaricoFisico(fattore);
        }
        /// <summary>
        /// Crea un nodo di carico fisico per l'inserimento nei dati dell'attività.
        /// Al nodo appena creato vengono assegnati i sottnodi obbligatori attesi.
        /// </summary>
        public static CDvrAttivitaFattoreRischioCaricoFisico CreateInstance(CDvrFattoriRischio nodoFattoriRischio) {
            // creo il nodo
            DvrDesign.Core.DomainDB.CFattoreRischioAttivita fattore = new DvrDesign.Core.DomainDB.CFattoreRischioAttivita("MIVATIX_ATT", NOME_FATTORE, DvrDesign.Core.DomainDB.ECategoriaFattoreRischio.salute);
            CDvrAttivitaFattoreRischioCaricoFisico nodo = new CDvrAttivitaFattoreRischioCaricoFisico(fattore);
            // The new node is attached to the given parent before its children are added. The
            // children go in the order lifting, pull-push-carry, repetitive movements, and Nodi
            // later returns them in that order.
            nodoFattoriRischio.AddNode(nodo);

            { // aggiungo un nodo 
                DvrDesign.Core.DomainDB.CFattoreRischioAttivita fattore2 = new DvrDesign.Core.DomainDB.CFattoreRischioAttivita("MIVATIX_ATT", NOME_FATTORE_CARICO_FISICO_SOLLEV, DvrDesign.Core.DomainDB.ECategoriaFattoreRischio.salute, NOME_FATTORE_CARICO_FISICO_SOLLEV);                
                CDvrRischioCaricoFisicoNIOSH nodo2 = new CDvrRischioCaricoFisicoNIOSH(fattore2);
                nodo.AddNode(nodo2);
            }
            { // aggiungo un nodo 
                DvrDesign.Core.DomainDB.CFattoreRischioAttivita fattore2 = new DvrDesign.Core.DomainDB.CFattoreRischioAttivita("MIVATIX_ATT", NOME_FATTORE_CARICO_FISICO_TIRO, DvrDesign.Core.DomainDB.ECategoriaFattoreRischio.salute, NOME_FATTORE_CARICO_FISICO_TIRO);
                CDvrRischioCaricoFisicoSnookCiriello nodo2 = new CDvrRischioCaricoFisicoSnookCiriello(fattore2);
                nodo.AddNode(nodo2);
            }
            { // aggiungo un nodo 
                DvrDesign.Core.DomainDB.CFattoreRischioAttivita fattore2 = new DvrDesign.Core.DomainDB.CFattoreRischioAttivita("MIVATIX_ATT", NOME_FATTORE_CARICO_FISICO_MOV_RIP, DvrDesign.Core.DomainDB.ECategoriaFattoreRischio.salute, NOME_FATTORE_CARICO_FISICO_MOV_RIP);
                CDvrRischioCaricoFisicoOcraCheckList nodo2 = new CDvrRischioCaricoFisicoOcraCheckList(fattore2);
                nodo.AddNode(nodo2);
            }

            return nodo;
        }



        #endregion

        #region ActiveDoc Members

        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder) {
            // Adds no alerts of its own but always reports alertOnFolder as true.
            alertOnFolder = true;
        }

        #endregion

        #region Metodi protected

        #endregion

        #region Implementazione di ISerializable
        /// <summary>
        /// Rebuilds the node from stored data. Only version 1 is read; any other version leaves
        /// every field at its initializer value.
        /// </summary>
        public CDvrAttivitaFattoreRischioCaricoFisico(SerializationInfo info, StreamingContext ctxt) {
            int version;
            SerializationReader reader = SerializationReader.GetReader(info, this, out version);
            if (version == 1) {
                // The reads must match the write order in GetObjectData exactly: title, RTF data,
                // factor, image intro, column count, images, children.
                Titolo = reader.ReadString();
                RtfData = reader.ReadObject() as StringBuilder;
                // The as cast yields null if the stored object is not a CFattoreRischio.
                Fattore = reader.ReadObject() as DvrDesign.Core.DomainDB.CFattoreRischio;
                // Restores the link from the factor back to this node after loading.
                Fattore.ItsDvrNode = this;
                DescrIntroImmagini = reader.ReadString();
                NumColonneInStampa = reader.ReadInt32();
                Immagini = reader.ReadList<CImgData>();
                // The image list above is assigned through the protected setter, not through
                // SetImmagini. The children loaded here are then re-parented to this node one by
                // one.
                Nodi = reader.ReadList<CActiveDocNode>();
                foreach (CActiveDocNode node in Nodi) {
                    node.Parent = this;
                }
            }
        }

        /// <summary>
        /// This write order is the contract with the serialization constructor; adding or
        /// reordering a field means changing both in step.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            SerializationWriter writer = SerializationWriter.GetWriter(this);
            writer.Write(Titolo);
            writer.WriteObject(RtfData);
            writer.WriteObject(Fattore);
            writer.Write(DescrIntroImmagini);
            writer.Write(NumColonneInStampa);
            writer.Write<CImgData>(Immagini);
            writer.Write<CActiveDocNode>(Nodi);
            writer.AddToInfo(info);
        }
        #endregion

        #region ISerializable Members

        /// <summary>
        /// The serialization constructor decodes fields only when the stored version is 1.
        /// </summary>
        public override int Version {
            get { return 1; }
        }

        public override string DefaultName {
            get { return Titolo; }
        }

        #endregion



    
    }
}
