/*
 * A report paragraph that holds a list of activity entries next to the title and RTF text it
 * inherits. The list is filled in one of three ways: through the ElencoAttivita setter, which
 * checks names; from a stored string through ElencoAttivitaData; or by the versioned serialization
 * constructor, which reads the fields in the same order that GetObjectData writes them. OnInspect
 * adds an alert when the list ends up empty.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using ProjectBase.Utils;
using mivatix.ActDoc.Core;
using ProjectBase.Data;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.Domain
{
    /// <summary>
    /// Paragrafo del documento di valutazione del rischio che elenca le attività
    /// svolte dal datore di lavoro.
    /// </summary>
    [Serializable]
    public class CDvrAttivitaSvolte : CDvrParRtf
    {
        /// <summary>
        /// Elenco delle attività svolte dal datore di lavoro.
        /// </summary>
        private IList<CDvr.CVoceElenco> m_elencoAttivita = new List<CDvr.CVoceElenco>();

        /// <summary>
        /// Costruttore.
        /// </summary>
        public CDvrAttivitaSvolte()
        {
        }

        /// <summary>
        /// Costruttore.
        /// </summary>
        /// <param name="titolo">Titolo del paragrafo.</param>
        public CDvrAttivitaSvolte(string titolo)
            : base(titolo)
        {
        }

        /// <summary>
        /// Ottiene o imposta l'elenco delle attività svolte dal datore di lavoro.
        /// </summary>
        public IList<CDvr.CVoceElenco> ElencoAttivita
        {
            get { return m_elencoAttivita; }
            set
            {
                // Every entry is checked before the field is replaced, so one unnamed entry (null
                // or empty Nome) throws and leaves the previous list in place.
                foreach (CDvr.CVoceElenco voce in value)
                    if (string.IsNullOrEmpty(voce.Nome))
                        throw new ApplicationException("Non sono ammesse attività senza nome.");

                m_elencoAttivita = value;
            }
        }
        /// <summary>
        /// Variabile privata dove è contenuta la serializzazione 
        /// in stringa delle informazioni dell'elenco Attività Svolte
        /// </summary>
        protected string ElencoAttivitaData
        {
            get
            {
                // Turns the list into a single string with the fast string format. The setter
                // below accepts this form or a CSerializer string.
                FastSimpleStringSerialization Serializer = new FastSimpleStringSerialization();
                return Serializer.Serialize(this.m_elencoAttivita);
            }
            set
            {
                // A null or empty string leaves the current list unchanged.
                if (!string.IsNullOrEmpty(value))
                {
                    //Deserializazzione delle informazioni
                    FastSimpleStringSerialization Deserialzier = new FastSimpleStringSerialization();
                    // Strings in the fast format are read with it; any other string goes to
                    // CSerializer as a List. Both branches assign the field directly, so names are
                    // not checked on this path.
                    if (Deserialzier.SupportedFormat(value))
                        m_elencoAttivita = Deserialzier.DeSerialize<CDvr.CVoceElenco>(value);
                    else
                        m_elencoAttivita = CSerializer.Deserialize<List<CDvr.CVoceElenco>>(value);
                }
            }
        }
        #region ICollectableRootObject Members

        public static System.Drawing.Image SmallImage
        {
            get { return CActiveDocNode.GetImage(typeof(CDvrAttivitaSvolte), EImageFormat.img16); }
        }

        public static string ClassDescr
        {
            get { return "attività svolte"; }
        }

        #endregion

        #region IStoreableObject Members

        public CDvrAttivitaSvolte(SerializationInfo info, StreamingContext ctxt)
            : base("")
        {
            int version;
            SerializationReader reader = SerializationReader.GetReader(info, this, out version);

            // Only version 1 is read. Any other version leaves the empty title passed to the base
            // and the initial empty list.
            if (version == 1)
            {
                this.Titolo = reader.ReadString();
                this.RtfData = reader.ReadObject() as StringBuilder;
                // This goes through the checking setter, so stored data with an unnamed entry
                // makes loading throw.
                this.ElencoAttivita = reader.ReadList<CDvr.CVoceElenco>();
            }
        }

        /// <summary>
        /// The write order here (title, RTF data, list) must match the read order in the
        /// serialization constructor.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter writer = SerializationWriter.GetWriter(this);
               
            writer.Write(this.Titolo);
            writer.WriteObject(this.RtfData);
            writer.Write(this.ElencoAttivita);

            writer.AddToInfo(info);
        }

        public override int Version
        {
            get { return 1; }
        }

        #endregion

        #region CBaseDocItem Members

        public override string DefaultName
        {
            get { return this.Titolo; }
        }
        #endregion

        #region CActiveDocNode Members

        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            base.OnInspect(inspector, alerts, out alertOnFolder);

            // An empty list raises a NotSpecificated alert on this paragraph.
            if (this.ElencoAttivita.Count == 0)
                alerts.Add(new CAlert(EAlertCodes.NotSpecificated, "Attività svolte non specificate."
                    , this, "Non è stata specificata alcuna attività svolta."));
        }

        #endregion
    }
}
