/*
 * Holds the pull, push and carry analysis of a physical-workload node as a list of
 * CValSnookCiriello cases. The overall rating is recomputed on each read as the highest Situazione
 * among the cases, and its text comes from CValSnookCiriello.SituazioneToString.
 * RischiTiroSpintaTrasportoData exposes the list as a CSerializer string. OnInspect raises alerts
 * for a missing introduction, an empty case list, or missing prevention measures. GetObjectData
 * writes title, RTF data, factor, both texts and the case list in one fixed order, and the
 * serialization constructor reads them back in that order.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using System.Drawing;
using ProjectBase.Utils;
using mivatix.ActDoc.Core;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.Domain {

    /// <summary>
    /// Nodo contenitore dei rischi cha si verificano in termini di tiro, spinta e trasporto
    /// </summary>
    [Serializable]
    public class CDvrRischioCaricoFisicoSnookCiriello : CDvrAttivitaFattoreRischio {

        #region Costruttori

        public CDvrRischioCaricoFisicoSnookCiriello() {
        }

        /// <summary>
        /// Builds the node with the same pull, push and carry factor that the parent's
        /// CreateInstance creates for this child.
        /// </summary>
        public CDvrRischioCaricoFisicoSnookCiriello(string titolo)
            : this(new DvrDesign.Core.DomainDB.CFattoreRischioAttivita("MIVATIX_ATT", CDvrAttivitaFattoreRischioCaricoFisico.NOME_FATTORE_CARICO_FISICO_TIRO,
                                                       DvrDesign.Core.DomainDB.ECategoriaFattoreRischio.salute,
                                                       CDvrAttivitaFattoreRischioCaricoFisico.NOME_FATTORE_CARICO_FISICO_TIRO)) {
        }

        public static string ClassDescr {
            get { return CDvrAttivitaFattoreRischioCaricoFisico.NOME_FATTORE_CARICO_FISICO_TIRO; }
        }

        /// <summary>
        /// Ritorna l'immagine in formato piccolo dell'oggetto
        /// </summary>
        public static Image SmallImage {
            get { return GetImage(typeof(CDvrRischioCaricoFisicoSnookCiriello), EImageFormat.img16); }
        }

        /// <summary>
        /// Costruttore 
        /// </summary>
        /// <param name="fattore">Fattore di rischio del nodo</param>
        public CDvrRischioCaricoFisicoSnookCiriello(DvrDesign.Core.DomainDB.CFattoreRischioAttivita fattore)
            : base(fattore) {
            Fattore = fattore;
        }

        #endregion

        #region Proprieà pubbliche
      
        /// <summary>
        /// Lista dei rischi connessi alla analisi di questo nodo
        /// </summary>
        public IList<CValSnookCiriello> RischiTiroSpintaTrasporto {
            // The setter replaces the whole list. The parent's GetRiepilogoAzioni enumerates it to
            // build one action line per case.
            get { return m_rischiTiroSpintaTrasporto; }
            set { m_rischiTiroSpintaTrasporto = value; }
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
        /// Restituisce la rischiosità complessiva
        /// </summary>
        CValSnookCiriello.ESituazione GetValutazioneAzioni(IEnumerable<CValSnookCiriello> elencoAttivita) {
            // Starts from undef and keeps the greatest Situazione by enum order, so an empty list
            // gives undef. Example: cases whose values have underlying numbers 1, 3 and 2 give the
            // value numbered 3.
            CValSnookCiriello.ESituazione valutazione = CValSnookCiriello.ESituazione.undef;
            foreach (CValSnookCiriello val in elencoAttivita) {
                if (val.Situazione > valutazione) valutazione = val.Situazione;
            }
            return valutazione;
        }

        /// <summary>
        /// Valutazione complessiva del nodo
        /// </summary>
        public CValSnookCiriello.ESituazione ValutazioneComplessiva {
            // Recomputed on every read, so edits to the list show up without any refresh step.
            get { return GetValutazioneAzioni(m_rischiTiroSpintaTrasporto); }
        }

        /// <summary>
        /// Descrizione sintetica della valutazione complessiva del rischio
        /// </summary>
        public string ValutazioneComplessivaAsString {
            get { return CValSnookCiriello.SituazioneToString(this.ValutazioneComplessiva); }
        }

        #endregion

        #region Proprietà protette e/o interne alla assembly

        protected string RischiTiroSpintaTrasportoData {
            // The getter serializes the current list. The setter ignores null or empty text and
            // keeps the current list; otherwise it replaces it with a newly deserialized List.
            get { return CSerializer.Serialize(m_rischiTiroSpintaTrasporto); }
            set {
                if (!string.IsNullOrEmpty(value)) {
                    m_rischiTiroSpintaTrasporto = CSerializer.Deserialize<List<CValSnookCiriello>>(value);
                }
            }
        }

        #endregion

        #region DVR Members
        #endregion

        #region ActiveDoc Members

        /// <summary>
        /// Metodo che esegue la verifica di correttezza e coerenza del nodo.
        /// </summary>
        /// <param name="inspector"></param>
        /// <param name="alerts"></param>
        /// <param name="alertOnFolder"></param>
        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder) {
            // Counts the alerts present before this call, so alertOnFolder reflects only the ones
            // added here.
            int alertsFrameworkCount = alerts.Count;

            StringBuilder doc = new StringBuilder(Introduzione);
            if (CDvrParRtf.RtfIsEmpty(doc)) {
                alerts.Add(new CAlert(EAlertCodes.FewInfo_Warning,
                    "Introduzione non specificata.",
                    this, "L'introduzione in [" + Titolo + "] risulta non inserita."));
            }

            // The measures check runs only when at least one case exists, and it looks only at the
            // first entry of Fattore.Rischi.
            if (RischiTiroSpintaTrasporto.Count == 0) {
                alerts.Add(new CAlert(EAlertCodes.Incompleted_Removed,
                "Nessun caso definito.",
                this, "Non risulta inserito alcun caso di tiro, spinta e trasporto."));
            }
            else if (Fattore.Rischi[0].MisurePrevProt.Count == 0) {
                alerts.Add(new CAlert(EAlertCodes.Incompleted_Removed,
                "Misure di prev. e prot. non presenti.",
                this, "Nonostante siano presenti dei casi relativi a tiro, spinta e traporto, si rileva che non sono è stata definita alcuna misura di prevenzione e protezione."));
            }


            // True only if this method added at least one alert.
            alertOnFolder = alertsFrameworkCount < alerts.Count;
        }

        #endregion

        #region Metodi protected

        #endregion

        #region Implementazione di ISerializable
        /// <summary>
        /// Only version 1 is decoded; other versions leave the fields at their initial values. The
        /// reads mirror the write order of GetObjectData.
        /// </summary>
        public CDvrRischioCaricoFisicoSnookCiriello(SerializationInfo info, StreamingContext ctxt) {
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
                    RischiTiroSpintaTrasporto = reader.ReadList<CValSnookCiriello>();
            }
        }

        /// <summary>
        /// This write order is the contract with the serialization constructor; both must change
        /// together.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context) {
            SerializationWriter writer = SerializationWriter.GetWriter(this);
            writer.Write(Titolo);
            writer.WriteObject(RtfData);
            writer.WriteObject(Fattore);
            writer.Write(Introduzione);
            writer.Write(NoteAnalisi);
            writer.Write<CValSnookCiriello>(RischiTiroSpintaTrasporto);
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
        /// Lista dei rischi connessi alla analisi di questo nodo
        /// </summary>
        private IList<CValSnookCiriello> m_rischiTiroSpintaTrasporto = new List<CValSnookCiriello>();

    }
}
