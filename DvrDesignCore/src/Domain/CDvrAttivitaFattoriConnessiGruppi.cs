/*
 * Defines an abstract document node for risks that bear on particular groups of workers, along
 * with three concrete subclasses that differ only in which flag of a risk they test. Each node
 * keeps its own list of prevention measures and exposes the risks held in its factor.
 * GetRischiTutti walks the parent's subtree and collects the risks that the subclass's
 * RischioConnesso accepts, then appends the node's own risks. OnInspect uses these lists to raise
 * alerts. Binary serialization writes the title, the RTF text, the factor and the measures in that
 * order, under version 1.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Text;
using System.Drawing;
using System.Runtime.Serialization;
using mivatix.ActDoc.Core;
using DMSoft.ObjectRepository.Interf;
using ProjectBase.Utils;
using DvrDesign.Core.DomainDB;

namespace DvrDesign.Core.Domain
{
    [Serializable]
    public abstract class CDvrAttivitaFattoriConnessiGruppi : CDvrAttivitaFattoreRischio
    {
        /// <summary>
        /// Starts as an empty list, so a new node reports zero measures and serializes an empty
        /// list instead of failing on null.
        /// </summary>
        private IList<CDvr.CVoceElenco> m_misPrevProt = new List<CDvr.CVoceElenco>();

        public CDvrAttivitaFattoriConnessiGruppi() { }

        /// <summary>
        /// Builds the node on a new factor in the safety category, with code "gruppi" and the given
        /// title.
        /// </summary>
        public CDvrAttivitaFattoriConnessiGruppi(string titolo)
            : base(new CFattoreRischio("gruppi", titolo, ECategoriaFattoreRischio.sicurezza))
        {
        }

        public IList<CDvr.CVoceElenco> MisPrevProt
        {
            get { return m_misPrevProt; }
            set { m_misPrevProt = value; }
        }

        /// <summary>
        /// Builds a new collection on each call from the Nome of each measure, skipping null or
        /// empty names. For example, measures named "A", "" and "B" give a collection of two
        /// strings.
        /// </summary>
        public StringCollection MisPrevProtAsStringCollection
        {
            get
            {
                StringCollection coll = new StringCollection();
                foreach (CDvr.CVoceElenco d in MisPrevProt)
                    if (!string.IsNullOrEmpty(d.Nome)) coll.Add(d.Nome);

                return coll;
            }
        }

        /// <summary>
        /// Text form of the measure list. The getter serializes the current list with
        /// FastSimpleStringSerialization. The setter accepts either that format or the CSerializer
        /// format.
        /// </summary>
        protected string MisPrevProtData
        {
            get 
            {
                FastSimpleStringSerialization ser = new FastSimpleStringSerialization();
                return ser.Serialize<CDvr.CVoceElenco>(m_misPrevProt);
            }
            set 
            { 
                // Null or empty text leaves the current list as it is rather than clearing it.
                if (!string.IsNullOrEmpty(value))
                {
                    FastSimpleStringSerialization ser = new FastSimpleStringSerialization();
                    // Text that the fast serializer recognises is read with it. Any other text
                    // goes to CSerializer as a List of items.
                    if (ser.SupportedFormat(value))
                        m_misPrevProt = ser.DeSerialize<CDvr.CVoceElenco>(value);
                    else
                        m_misPrevProt = CSerializer.Deserialize<List<CDvr.CVoceElenco>>(value);
                }
            }
        }


        #region Gestione fattori di rischio connessi

        /// <summary>
        /// Collezione dei fattori di rischio
        /// </summary>
        public IList<CRischio> Rischi
        {
            get
            {
                return this.Fattore.Rischi;
            }
            // Each assigned risk is re-pointed to this node's factor and given a placeholder title
            // if it has none; the list is then stored in the factor.
            set
            {
                foreach (CRischio r in value)
                {
                    r.FattoreRischio = this.Fattore;
                    if (string.IsNullOrEmpty(r.Titolo)) r.Titolo = "senza titolo";
                }
                this.Fattore.Rischi = value;
            }
        }

        /// <summary>
        /// Ottiene tutti i rischi del container definiti sia nel documento che 
        /// importati dagli eventuali sotto-paragrafi
        /// </summary>
        /// <returns></returns>
        public IList<CRischio> GetRischiTutti()
        {
            // Returns a new list on each call: first the risks found by scanning the tree, then
            // this node's own risks.
            List<CRischio> rischi = GetElencoRischi();
            rischi.AddRange(this.Rischi);
            return rischi;
        }

        /// <summary>
        /// Ottiene tutti i rischi connessi al rischio stress
        /// </summary>
        /// <returns></returns>
        public List<CRischio> GetElencoRischi()
        {
            List<CRischio> rischi = new List<CRischio>();
            // The scan starts at the parent, so it covers this node, its siblings and all their
            // descendants.
            ScanRischi(this.Parent, rischi);
            return rischi;
        }

        /// <summary>
        /// Cerco tutti i rischi definiti nell'albero
        /// </summary>
        /// <param name="nodo"></param>
        /// <param name="rischi"></param>
        protected void ScanRischi(CActiveDocNode nodo, List<CRischio> rischi)
        {
            // Only container nodes contribute risks, and only when RischiAssenti is false. The
            // recursion into child nodes runs for every node type, so containers nested under
            // other kinds of node are still reached, in depth-first pre-order.
            if (nodo is CDvrFattoreRischioContainer)
            {
                CDvrFattoreRischioContainer container = nodo as CDvrFattoreRischioContainer;
                if (!container.RischiAssenti)
                {
                    foreach (CRischio r in container.Fattore.Rischi)
                        if (RischioConnesso(r))
                            rischi.Add(r);
                }
            }

            foreach (CActiveDocNode nd in nodo.Nodi)
                ScanRischi(nd, rischi);
        }

        /// <summary>
        /// Verificare se il rischio può creare una connessione
        /// </summary>
        /// <param name="r"></param>
        /// <returns></returns>
        protected abstract bool RischioConnesso(CRischio r);

        #endregion


        /// <summary>
        /// After the base handling, stores the new parent's ID in the factor, so the factor can
        /// refer back to the node that holds it.
        /// </summary>
        protected override void OnAddedToNode(CActiveDocNode parentNode)
        {
            base.OnAddedToNode(parentNode);
            Fattore.ItsOwnerNodeId = parentNode.ID;
        }

        #region Serializzazione/serializzazione

        /// <summary>
        /// Deserialization constructor. It reads fields in exactly the order GetObjectData writes
        /// them. Any version other than 1 leaves every field at its default.
        /// </summary>
        public CDvrAttivitaFattoriConnessiGruppi(
            SerializationInfo info, StreamingContext ctxt)
        {
            int version;
            SerializationReader sr = SerializationReader.GetReader(info, this, out version);
            if (version == 1)
            {
                Titolo = sr.ReadString();
                RtfData = sr.ReadObject() as StringBuilder;
                Fattore = sr.ReadObject() as CFattoreRischio;
                // After the factor is read, its back-reference is pointed at this node.
                Fattore.ItsDvrNode = this;
                MisPrevProt = sr.ReadList<CDvr.CVoceElenco>();
            }
        }

        /// <summary>
        /// The write order here must match the read order in the deserialization constructor.
        /// Changing one without the other corrupts loading.
        /// </summary>
        public override void GetObjectData(
            SerializationInfo info, StreamingContext context)
        {
            SerializationWriter sw = SerializationWriter.GetWriter(this);
            sw.Write(Titolo);
            sw.WriteObject(RtfData);
            sw.WriteObject(Fattore);
            sw.Write(MisPrevProt);
            sw.AddToInfo(info);
        }

        /// <summary>
        /// The deserialization constructor reads only version 1.
        /// </summary>
        public override int Version
        {
            get
            {
                return 1;
            }
        }

        #endregion


        public override string DefaultName
        {
            get
            {
                return Titolo;
            }
        }

        /// <summary>
        /// Records the alert count on entry. alertOnFolder becomes true only if this call added at
        /// least one alert.
        /// </summary>
        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            int alertsCountIniziale = alerts.Count;

            StringBuilder sb = RtfData;
            // The empty-paragraph alert is raised only when the RTF text is empty and the node has
            // no child nodes.
            if (CDvrParRtf.RtfIsEmpty(sb))
            {
                if (Nodi.Count == 0)
                    alerts.Add(
                        new CAlert(
                            EAlertCodes.ParVuoto,
                            "Paragrafo [" + Titolo + "] vuoto.",
                            this,
                            "Il paragrafo [" + Titolo + "] risulta non inserito."
                            ));
            }

            // GetRischiTutti rescans the tree each time it is called, here and again in the
            // measures check below.
            if (GetRischiTutti().Count == 0)
                alerts.Add(
                    new CAlert(
                        EAlertCodes.NoElemsInNode,
                        "Nessun rischio connesso in [" + Titolo + "].",
                        this,
                        "Nessun rischio risulta definito in " + Titolo + "."
                        ));

            // Only this node's own risks are checked for a missing evaluation, not the risks found
            // by scanning.
            foreach (CRischio r in Rischi)
            {
                CValRischioBase val = r.GetValutazione();
                if (val == null || val.NonDefinita)
                {
                    alerts.Add(
                        new CAlert(
                            EAlertCodes.ValRischioNonDefinita,
                            "Alcuni rischi non valutati in [" + Titolo + "].",
                            this,
                            "Alcuni rischi risultano non valutati." + Environment.NewLine
                            + "Si consiglia di indicare il valore di rischio."
                            ));
                    // Stops at the first unevaluated risk, so at most one such alert is added
                    // however many risks lack a value.
                    break;
                }
            }

            // A missing-measures alert needs at least one risk. A node with no risks gets only the
            // no-risk alert above.
            if (GetRischiTutti().Count > 0 && MisPrevProt.Count == 0)
                alerts.Add(
                    new CAlert(
                        EAlertCodes.NoElemsInNode,
                        "Nessuna misura di prevenzione in [" + Titolo + "].",
                        this,
                        "Nessuna misura di prevenzione specificata malgrado la presenza di rischi." + Environment.NewLine
                        + "Si consiglia di indicare le opportune misure di prevenzione e protezione."
                        ));

            alertOnFolder = alertsCountIniziale < alerts.Count;
        }
    }

    /// <summary>
    /// Rischi connessi alle differenze di genere
    /// </summary>
    [Serializable]
    public class CDvrAttivitaFattoriDiffGenere : CDvrAttivitaFattoriConnessiGruppi
    {
        public const string TITOLO = "Rischi connessi alle differenze di genere";

        public CDvrAttivitaFattoriDiffGenere() : base() { }
        public CDvrAttivitaFattoriDiffGenere(string titolo) : base(titolo) { }
        public CDvrAttivitaFattoriDiffGenere(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        public static string ClassDescr { get { return "rischi connessi alle differenze di genere"; } }
        public static CDvrAttivitaFattoriDiffGenere Create()
        {
            // The node is titled with the class constant TITOLO.
            return new CDvrAttivitaFattoriDiffGenere(TITOLO);
        }
        public static Image SmallImage { get { return CActiveDocNode.GetImage(typeof(CDvrAttivitaFattoriDiffGenere), EImageFormat.img16); } }

        protected override bool RischioConnesso(CRischio r)
        {
            // Selects the risks flagged ConsideraPerDiffGenere.
            return r.ConsideraPerDiffGenere;
        }

    }

    /// <summary>
    /// Rischi connessi alle differenze di età
    /// </summary>
    [Serializable]
    public class CDvrAttivitaFattoriDiffEta : CDvrAttivitaFattoriConnessiGruppi
    {
        public const string TITOLO = "Rischi connessi alle differenze di età";

        public CDvrAttivitaFattoriDiffEta() : base() { }
        public CDvrAttivitaFattoriDiffEta(string titolo) : base(titolo) { }
        public CDvrAttivitaFattoriDiffEta(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        public static string ClassDescr { get { return "rischi connessi alle differenze di età"; } }
        public static CDvrAttivitaFattoriDiffEta Create()
        {
            return new CDvrAttivitaFattoriDiffEta(TITOLO);
        }
        public static Image SmallImage { get { return CActiveDocNode.GetImage(typeof(CDvrAttivitaFattoriDiffEta), EImageFormat.img16); } }

        protected override bool RischioConnesso(CRischio r)
        {
            // Selects the risks flagged ConsideraPerDiffEta.
            return r.ConsideraPerDiffEta;
        }

    }


    /// <summary>
    /// Rischi connessi alla provenienza da altri paesi
    /// </summary>
    [Serializable]
    public class CDvrAttivitaFattoriStranieri : CDvrAttivitaFattoriConnessiGruppi
    {
        public const string TITOLO = "Rischi connessi alla provenienza da altri paesi";

        public CDvrAttivitaFattoriStranieri() : base() { }
        public CDvrAttivitaFattoriStranieri(string titolo) : base(titolo) { }
        public CDvrAttivitaFattoriStranieri(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

        public static string ClassDescr { get { return "rischi connessi alla provenienza da altri paesi"; } }
        public static CDvrAttivitaFattoriStranieri Create()
        {
            return new CDvrAttivitaFattoriStranieri(TITOLO);
        }
        public static Image SmallImage { get { return CActiveDocNode.GetImage(typeof(CDvrAttivitaFattoriStranieri), EImageFormat.img16); } }

        protected override bool RischioConnesso(CRischio r)
        {
            // Selects the risks flagged ConsideraPerStranieri.
            return r.ConsideraPerStranieri;
        }

    }
}
