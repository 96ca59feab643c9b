/*
 * Holds the repetitive-movement analysis of a physical-workload node as one CValOcraCheckList
 * value, whose task list is exposed through Compiti. The text properties, the overall rating and
 * its description all read from that value. CompitiData offers the value as a CSerializer string
 * and relinks each task's Owner when it is loaded. OnInspect checks the introduction, the presence
 * of tasks, the prevention measures and the shift data, and flags the folder only when it added an
 * alert. GetObjectData writes title, RTF data, factor, both texts and the checklist value in a
 * fixed order, and the serialization constructor reads them back in that order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Drawing;
using mivatix.ActDoc.Core;
using ProjectBase.Utils;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.Domain {
    /// <summary>
    /// Nodo Dvr per la gestione del rischio Movimenti ripetitivi con il metodo di sintesi OCRA CheckList
    /// </summary>
    [Serializable]
    public class CDvrRischioCaricoFisicoOcraCheckList : CDvrAttivitaFattoreRischio, IStoreableObject, ISerializable {

        #region Costruttori

        public CDvrRischioCaricoFisicoOcraCheckList() {
        }


        /// <summary>
        /// Builds the node with the same repetitive-movement factor that
        /// CDvrAttivitaFattoreRischioCaricoFisico.CreateInstance creates for this child.
        /// </summary>
        public CDvrRischioCaricoFisicoOcraCheckList(string titolo)
            : this(new DvrDesign.Core.DomainDB.CFattoreRischioAttivita("MIVATIX_ATT", CDvrAttivitaFattoreRischioCaricoFisico.NOME_FATTORE_CARICO_FISICO_MOV_RIP,
                                       DvrDesign.Core.DomainDB.ECategoriaFattoreRischio.salute,
                                       CDvrAttivitaFattoreRischioCaricoFisico.NOME_FATTORE_CARICO_FISICO_MOV_RIP)) {
        }
            
            /// <summary>
            /// Costruttore principale
            /// </summary>
            /// <param name="fattore">Fattore di rischio del nodo</param>
        public CDvrRischioCaricoFisicoOcraCheckList(DvrDesign.Core.DomainDB.CFattoreRischioAttivita fattore)
            : base(fattore) {
            Fattore = fattore;
        }

        #endregion


        #region Metodi e proprietà pubbliche

        /// <summary>
        /// Proprietà ClassDescr: Nome della classe 
        /// </summary>
        public static string ClassDescr {
            // Returns the shared sub-factor name, so this class label matches the title that
            // GetRiepilogoAzioni uses for these nodes.
            get { return CDvrAttivitaFattoreRischioCaricoFisico.NOME_FATTORE_CARICO_FISICO_MOV_RIP; }
        }

        /// <summary>
        /// Ritorna l'immagine in formato piccolo dell'oggetto
        /// </summary>
        public static Image SmallImage {
            get { return GetImage(typeof(CDvrRischioCaricoFisicoOcraCheckList), EImageFormat.img16); }
        }

        public CValOcraCheckList RischioMovimRipetitivo {
            get { return m_rischioMovimRipetitivo; }
            set { m_rischioMovimRipetitivo = value; }
        }

        /// <summary>
        /// Nomi dei compiti descritti da questo nodo. 
        /// </summary>
        public string CompitiAsString {
            // Example: tasks "A" and "B" build "A|B|", the trim gives "A|B" and the replace gives
            // "A, B"; no tasks give "". A name that itself contains "|" also comes out with ", "
            // in its place.
            get {
                string str = "";
                foreach (CCompitoOcra compito in this.Compiti) {
                    str += compito.Denominazione + "|";
                }
                return str.Trim('|').Replace("|", ", ");
            }
        }
        /// <summary>
        /// Lista dei compiti descritti da questo nodo. 
        /// </summary>
        public List<CCompitoOcra> Compiti {
            // Delegates to the checklist value; the task list is not stored separately on this
            // node.
            get { return m_rischioMovimRipetitivo.Compiti; }
        }
       
        /// <summary>
        /// Proprietà protetta/interna alla classe. 
        /// </summary>
        protected string CompitiData {
            // The getter serializes the whole checklist. The setter ignores null or empty text and
            // keeps the current value; otherwise it replaces the value and sets each task's Owner
            // to the new checklist object.
            get { return CSerializer.Serialize(m_rischioMovimRipetitivo); }
            set {
                if (!string.IsNullOrEmpty(value)) {
                    m_rischioMovimRipetitivo = CSerializer.Deserialize<CValOcraCheckList>(value);
                    foreach (CCompitoOcra compito in m_rischioMovimRipetitivo.Compiti) {
                        compito.Owner = m_rischioMovimRipetitivo;
                    }
                }
            }

        }

        /// <summary>
        /// Testo personalizzabile in introduzione
        /// </summary>
        public string Introduzione {
            get { return m_introduzione; }
            set { m_introduzione = value; }
        }
        /// <summary>
        /// testo personalizzabile per il commento finale
        /// </summary>
        public string NoteAnalisi {
            get { return m_noteAnalisi; }
            set { m_noteAnalisi = value; }
        }

        /// <summary>
        /// Descrizione sintetica della valutazione complessiva del rischio
        /// </summary>
        public string ValutazioneComplessivaAsString {
            get {
                // The text comes from the static GravitaCommento mapping of the same rating that
                // ValutazioneComplessiva returns.
                return CValOcraCheckList.GravitaCommento(m_rischioMovimRipetitivo.GravitaValutazione);
            }
        }

        /// <summary>
        /// Valutazione complessiva del nodo
        /// </summary>
        public CValOcraCheckList.EGravita ValutazioneComplessiva {
            get {
                return m_rischioMovimRipetitivo.GravitaValutazione;
            }
        }

        #endregion
        
        #region ActiveDoc Members

        /// <summary>
        /// Metodo che esegue la verifica di correttezza e coerenza del nodo.
        /// </summary>
        /// <param name="inspector"></param>
        /// <param name="alerts"></param>
        /// <param name="alertOnFolder"></param>
        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder) {
            // Counts the alerts already present so that alertOnFolder reflects only the ones added
            // below.
            int alertsFrameworkCount = alerts.Count;

            // A null introduction gives an empty builder, which is still passed to RtfIsEmpty; a
            // missing introduction raises only a warning.
            StringBuilder doc = new StringBuilder(Introduzione);
            if (CDvrParRtf.RtfIsEmpty(doc)) {
                alerts.Add(new CAlert(EAlertCodes.FewInfo_Warning,
                    "Introduzione non specificata.",
                    this, "L'introduzione in [" + Titolo + "] risulta non inserita."));
            }

            // Without tasks, the measures and shift-data checks below are skipped.
            if (Compiti.Count == 0) {
                alerts.Add(new CAlert(EAlertCodes.Incompleted_Removed,
                "Nessun compito di movimenti ripetitivi inserito.",
                this, "Non risulta inserito alcun compito relativo ai movimenti ripetitivi."));
            } else {
                // Only the first entry of Fattore.Rischi is checked for prevention and protection
                // measures.
                if (Fattore.Rischi[0].MisurePrevProt.Count == 0) {
                    alerts.Add(new CAlert(EAlertCodes.Incompleted_Removed,
                    "Misure di prev. e prot. non presenti.",
                    this, "Nonostante siano presenti dei compiti relativi ai movimenti ripetitivi, si rileva che non sono è stata definita alcuna misura di prevenzione e protezione."));
                }
                if (RischioMovimRipetitivo.EsisteDatoNonDefinito) {
                    alerts.Add(new CAlert(EAlertCodes.Incompleted_Removed,
                    "Dati del turno non completi", this, "Alcuni dati del turno risultano non definiti."));
                }
            }

            // Example: 2 alerts before and 3 after give true; no new alert gives false.
            alertOnFolder = alertsFrameworkCount < alerts.Count;
        }

        #endregion

        #region Metodi protected

        #endregion

        #region Implementazione di ISerializable
        /// <summary>
        /// Only version 1 is decoded, with reads following the write order of GetObjectData. A
        /// stored value that is not a CValOcraCheckList leaves RischioMovimRipetitivo null because
        /// of the as cast.
        /// </summary>
        public CDvrRischioCaricoFisicoOcraCheckList(SerializationInfo info, StreamingContext ctxt) {
            int version;
            SerializationReader reader = SerializationReader.GetReader(info, this, out version);
            if (version == 1) {
                Titolo = reader.ReadString();
                RtfData = reader.ReadObject() as StringBuilder;
                Fattore = reader.ReadObject() as DvrDesign.Core.DomainDB.CFattoreRischio;
                // Restores the link from the loaded factor back to this node.
                Fattore.ItsDvrNode = this;
                Introduzione = reader.ReadString();
                NoteAnalisi = reader.ReadString();
                RischioMovimRipetitivo = reader.ReadObject() as CValOcraCheckList;
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            SerializationWriter writer = SerializationWriter.GetWriter(this);
            writer.Write(Titolo);
            writer.WriteObject(RtfData);
            writer.WriteObject(Fattore);
            writer.Write(Introduzione);
            writer.Write(NoteAnalisi);
            writer.WriteObject(RischioMovimRipetitivo);
            writer.AddToInfo(info);
        }
        #endregion

        #region ISerializable Members

        public override int Version {
            get { return 1; }
        }

        public override string DefaultName {
            get { return Titolo; }
        }
        #endregion

        /// <summary>
        /// Testo personalizzabile in introduzione
        /// </summary>
        private string m_introduzione;
        /// <summary>
        /// Testo personalizzabile nel commento finale
        /// </summary>
        private string m_noteAnalisi;
        /// <summary>
        /// Starts as an empty checklist, so Compiti and the rating properties work on a newly built
        /// node.
        /// </summary>
        private CValOcraCheckList m_rischioMovimRipetitivo = new CValOcraCheckList();
    }
}
