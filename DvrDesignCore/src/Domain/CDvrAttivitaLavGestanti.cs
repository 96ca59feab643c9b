using System;
using System.Text;
using System.Collections.Generic;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.IO;

using mivatix.ActDoc.Core;
using DvrDesign.Core.DomainDB;
using ProjectBase;
using DMSoft.ObjectRepository.Interf;
using ProjectBase.Utils;
using System.Runtime.Serialization;


namespace DvrDesign.Core.Domain
{
    /// <summary>
    /// Paragrafo "Lavoratrici gestanti"
    /// </summary>
    [Serializable]
    public class CDvrAttivitaLavGestanti : CDvrAttivitaFattoreRischio
    {
        /// <summary>
        /// Titolo di default del nodo.
        /// </summary>
        public const string TITOLO="Lavoratrici gestanti";
        /// <summary>
        /// Titolo di MPP in relazione al periodo di gestazione
        /// </summary>
        public const string MISURE_GESTAZIONE = "Misure di prevenzione e protezione relative ai periodi di gestazione/puerperio";
        /// <summary>
        /// Titolo di MPP in relazione al periodo di allattamento
        /// </summary>
        public const string MISURE_ALLATTAMENTO = "Misure di prevenzione e protezione relative al periodo di allattamento";
        /// <summary>
        /// Misure di prevenzione e protezione da prescrivere in relazione al periodo di gestazione/puerperio.
        /// </summary>
        IList<CDvr.CVoceElenco> m_misPrevProtGestazione = new List<CDvr.CVoceElenco>();
        /// <summary>
        /// Misure di prevenzione e protezione da prescrivere in relazione al periodo di allattamento.
        /// </summary>
        IList<CDvr.CVoceElenco> m_misPrevProtAllattamento = new List<CDvr.CVoceElenco>();

        /// <summary>
        /// Costruttore
        /// </summary>
        public CDvrAttivitaLavGestanti()
        {
        }
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="titolo"></param>
        public CDvrAttivitaLavGestanti(string titolo)
            : base(new CFattoreRischio("LAVGEST", titolo, ECategoriaFattoreRischio.sicurezza))
        {
            m_misPrevProtGestazione = new List<CDvr.CVoceElenco>();
            m_misPrevProtAllattamento = new List<CDvr.CVoceElenco>();
        }

        /// <summary>
        /// Crea un nuovo nodo CDvrAttivitaLavGestanti.
        /// </summary>
        /// <returns></returns>
        public static CDvrAttivitaLavGestanti Create()
        {
            return new CDvrAttivitaLavGestanti(TITOLO);
        }

        /// <summary>
        /// Il sottinsieme di Rischi valido come "Altri rischi" per le lavoratrici gestanti.
        /// </summary>
        public IList<CRischio> Rischi
        {
            // The getter hands out the factor's own list, so adding to it changes the factor
            // directly.
            get { return Fattore.Rischi; }
            // The setter points each given risk at this factor, fills an empty title, then stores
            // the list in the factor.
            set
            {
                // A null value throws here.
                foreach (CRischio rischio in value)
                {
                    rischio.FattoreRischio = Fattore;
                    if (String.IsNullOrEmpty(rischio.Titolo))
                    {
                        // A risk with a null or empty title gets the placeholder, so the document
                        // never prints a blank title.
                        rischio.Titolo = "senza titolo";
                    }
                }
                Fattore.Rischi = value;
            }
        }
        /// <summary>
        /// L'insieme di tutti i rischi su cui basarsi per redigere il paragrafo delle lavoratrici gestanti.
        /// </summary>
        /// <returns></returns>
        public IList<CRischio> GetRischiTutti()
        {
            // The risks marked for pregnant workers elsewhere in the tree come first, then this
            // node's own extra risks. A risk found in both places appears twice.
            List<CRischio> list = GetElencoRischi();
            list.AddRange(Rischi);
            return list;
        }

        /// <summary>
        /// L'elenco delle mpp da prescrivere in relazione al periodo di gestazione.
        /// <para>Viene dato in output agli EIS.</para>
        /// </summary>
        public IList<CDvr.CVoceElenco> MisPrevProtGestazione
        {
            get
            {
                return m_misPrevProtGestazione;
            }
            set
            {
                m_misPrevProtGestazione = value;
            }
        }
        /// <summary>
        /// La collection di stringhe contenente le mpp da prescrivere in relazione al periodo di gestazione.	
        /// </summary>
        public StringCollection MisPrevProtGestazioneAsStringCollection
        {
            get
            {
                StringCollection col = new StringCollection();
                // Items with a null or empty name are skipped, so the result may hold fewer
                // entries than the list.
                foreach (CDvr.CVoceElenco voce in MisPrevProtGestazione)
                {
                    if (!String.IsNullOrEmpty(voce.Nome))
                    {
                        col.Add(voce.Nome);
                    }
                }
                return col;
            }
        }
        /// <summary>
        /// L'elenco delle mpp da prescrivere in relazione al periodo di allattamento.
        /// <para>Viene dato in output agli EIS.</para>
        /// </summary>
        public IList<CDvr.CVoceElenco> MisPrevProtAllattamento
        {
            get
            {
                return m_misPrevProtAllattamento;
            }
            set
            {
                m_misPrevProtAllattamento = value;
            }
        }
        /// <summary>
        /// La collection di stringhe contenente le mpp da prescrivere in relazione al periodo di allattamento.	
        /// </summary>
        public StringCollection MisPrevProtAllattamentoAsStringCollection
        {
            get
            {
                StringCollection col = new StringCollection();
                // Items with a null or empty name are skipped, so the result may hold fewer
                // entries than the list.
                foreach (CDvr.CVoceElenco voce in MisPrevProtAllattamento)
                {
                    if (!String.IsNullOrEmpty(voce.Nome))
                    {
                        col.Add(voce.Nome);
                    }
                }
                return col;
            }
        }
        /// <summary>
        /// This is the text form of the pregnancy measures, used for storage.
        /// </summary>
        protected string MisPrevProtGestazioneData
        {
            get
            {
                return CSerializer.Serialize(m_misPrevProtGestazione);
            }
            set
            {
                // A null or empty value keeps the current list rather than clearing it.
                if (!string.IsNullOrEmpty(value))
                {
                    m_misPrevProtGestazione = CSerializer.Deserialize<List<CDvr.CVoceElenco>>(value);
                }
            }
        }
        /// <summary>
        /// This is the text form of the breastfeeding measures, used for storage.
        /// </summary>
        protected string MisPrevProtAllattamentoData
        {
            get
            {
                return CSerializer.Serialize(m_misPrevProtAllattamento);
            }
            set
            {
                // A null or empty value keeps the current list rather than clearing it.
                if (!string.IsNullOrEmpty(value))
                {
                    m_misPrevProtAllattamento = CSerializer.Deserialize<List<CDvr.CVoceElenco>>(value);
                }
            }
        }
        /// <summary>
        /// Immagine rappresentativa del nodo corrente.
        /// </summary>
        public static Image SmallImage
        {
            get { return (NodeImages.CDvrAttivitaLavGestanti_16); }
        }
        /// <summary>
        /// Restituisce la descrizione delle lavoratrici gestanti
        /// </summary>
        public static string ClassDescr
        {
            get { return "lavoratrici gestanti"; }
        }

        /// <summary>
        /// Riposiziona un CDvrAttivitaLavGestanti come figlio di un nodo CDvr;
        /// aggiorna pertanto la propriet&agrave; ItsOwnerNodeId del DataObject
        /// del FattoreRischio.
        /// </summary>
        /// <param name="parentNode"></param>
        protected override void OnAddedToNode(CActiveDocNode parentNode)
        {
            base.OnAddedToNode(parentNode);
            // The factor's owner id must follow the new parent, or the factor stays tied to its
            // old position.
            Fattore.ItsOwnerNodeId = parentNode.ID;
        }

        /// <summary>
        /// Restituisce i rischi da menzionare all'interno del testo del paragrafo.
        /// </summary>
        /// <returns></returns>
        public List<CRischio> GetElencoRischi()
        {
            List<CRischio> list = new List<CRischio>();
            // The scan starts from the parent, not from this node, so it covers sibling branches
            // under the same parent. Parent must not be null here.
            ScanRischi(Parent, list);
            return list;
        }

        /// <summary>
        /// Esegue la scansione di tutti i rischi componenti il nodo e popola la lista di CRischio.
        /// </summary>
        /// <param name="nodo"></param>
        /// <param name="rischi"></param>
        private void ScanRischi(CActiveDocNode nodo, List<CRischio> rischi)
        {
            if (nodo is CDvrFattoreRischioContainer)
            {
                CDvrFattoreRischioContainer dvrFattore = (nodo as CDvrFattoreRischioContainer);
                // Containers marked as having no risks add nothing, even when their factor still
                // lists risks.
                if (!dvrFattore.RischiAssenti)
                {
                    foreach (CRischio rischio in dvrFattore.Fattore.Rischi)
                    {
                        if (rischio.ConsideraPerGestanti)
                        {
                            rischi.Add(rischio);
                        }
                    }
                }
            }
            // The scan recurses into every child, including children of containers that were
            // skipped.
            foreach (CActiveDocNode itr in nodo.Nodi)
            {
                ScanRischi(itr, rischi);
            }
        }
        /// <summary>
        /// (De)Serializzazione
        /// </summary>
        /// <param name="info"></param>
        /// <param name="ctxt"></param>
        public CDvrAttivitaLavGestanti(SerializationInfo info, StreamingContext ctxt)
        {
            int classVersion;
            // Only version 1 is read. Any other version leaves every field unset.
            SerializationReader sreader = SerializationReader.GetReader(info, this, out classVersion);
            if (classVersion == 1)
            {
                Titolo = sreader.ReadString();
                RtfData = sreader.ReadObject() as StringBuilder;
                Fattore = sreader.ReadObject() as CFattoreRischio;
                // The read factor must point back to this node. A null factor throws here.
                Fattore.ItsDvrNode = this;
                // The read order must match the write order in GetObjectData: breastfeeding first,
                // then pregnancy.
                MisPrevProtAllattamento = sreader.ReadList<CDvr.CVoceElenco>();
                MisPrevProtGestazione = sreader.ReadList<CDvr.CVoceElenco>();
            }
        }

        /// <summary>
        /// (De)serializzazione
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter writer = SerializationWriter.GetWriter(this);
            writer.Write(Titolo);
            writer.WriteObject(RtfData);
            writer.WriteObject(Fattore);
            // Breastfeeding is written before pregnancy, and the constructor reads them back in
            // that same order.
            writer.Write(MisPrevProtAllattamento);
            writer.Write(MisPrevProtGestazione);
            writer.AddToInfo(info);
        }

        /// <summary>
        /// Versione del contenitore.
        /// </summary>
        public override int Version
        {
            get
            {
                // If the stream layout changes, raise this number and add a matching branch in the
                // serialization constructor.
                return 1;
            }
        }
        public override string DefaultName
        {
            get { return Titolo; }
        }
        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            // The alert count is saved so the method can tell afterwards whether this inspection
            // added any alerts.
            int alertCount = alerts.Count;
            if (CDvrParRtf.RtfIsEmpty(RtfData))
            {
                alerts.Add(new CAlert(EAlertCodes.ParagrafoVuoto, "Manca testo introduttivo in [" + Titolo + "]", this, "Il testo introduttivo del paragrafo [" + Titolo + "] risulta non inserito."));
            }

            // The warning fires only when neither the risks from the tree nor this node's own
            // risks contain anything.
            if (GetElencoRischi().Count == 0 && Rischi.Count==0)
            {
                alerts.Add(new CAlert(EAlertCodes.ParagrafoVuoto, "Nessun rischio connesso alle lavoratrici gestanti", this,
                    "Nessun rischio risulta connesso alle lavoratrici gestanti." +Environment.NewLine+
                    "Se non si ha intenzione di menzionare il caso delle lavoratrici gestanti si consiglia di eliminare il nodo [" + Titolo + "]."));
            }
            // With both lists empty, only the combined alert is raised. The two single alerts
            // cover the case where exactly one list is empty.
            if (MisPrevProtGestazione.Count == 0 && MisPrevProtAllattamento.Count == 0)
            {
                alerts.Add(new CAlert(EAlertCodes.ParagrafoVuoto, "Nessuna MPP per le lavoratrici gestanti", this,
                    "Si segnala che non risulta prescritta alcuna misura di prevenzione e protezione per le lavoratrici gestanti."));

            }
            else if(MisPrevProtGestazione.Count == 0)
            {
                alerts.Add(new CAlert(EAlertCodes.ParagrafoVuoto, "Assenza di MPP (gestazione/puerperio) per le lavoratrici gestanti", this,
                    "Si segnala che non risulta prescritta alcuna misura di prevenzione e protezione per le lavoratrici gestanti in relazione al periodo di gestazione/puerperio."));

            }
            else if (MisPrevProtAllattamento.Count == 0)
            {
                alerts.Add(new CAlert(EAlertCodes.ParagrafoVuoto, "Assenza di MPP (allattamento) per le lavoratrici gestanti", this,
                    "Si segnala che non risulta prescritta alcuna misura di prevenzione e protezione per le lavoratrici gestanti in relazione al periodo di allattamento."));
            }


            // The folder is flagged only when this inspection added at least one alert.
            alertOnFolder = alertCount < alerts.Count;
        }
    }
}
