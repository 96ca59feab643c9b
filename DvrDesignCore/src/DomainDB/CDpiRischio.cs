/*
 * Links a CRischioBase to a CDpi with a free-text "when" and a CPeriodicita. It can be cloned and
 * stored through the versioned SerializationWriter and SerializationReader.
 */
using System;

using DMSoft.ObjectRepository.Interf;
using System.Runtime.Serialization;
using ProjectBase.Utils;

namespace DvrDesign.Core.DomainDB
{
    [Serializable()]
    public class CDpiRischio : DomainObject<int>, IStoreableObject, ISerializable
    {
        private CRischioBase m_rischio;
        private CDpi m_dpi;
        private string m_quando;
        private CPeriodicita m_periodicita = new CPeriodicita();

        public CDpiRischio()
        {
        }

        public CDpiRischio(CRischioBase rischio, CDpi dpi, string quando)
        {
            m_rischio = rischio;
            m_dpi = dpi;
            m_quando = quando;
        }

        public CRischioBase Rischio { get { return m_rischio; } set { m_rischio = value; } }
        public CDpi Dpi { get { return m_dpi; } set { m_dpi = value; } }
        /// <summary>
        /// DpiTipologia and Pittogramma read through Dpi, so Dpi must be set before either is used.
        /// </summary>
        public string DpiTipologia { get { return Dpi.Tipologia; } }
        public System.Drawing.Image Pittogramma { get { return Dpi.Pittogramma; } }

        public string Quando { get { return m_quando; } set { m_quando = value; } }
        public CPeriodicita Periodicita { get { return m_periodicita; } set { m_periodicita = value; } }

        /// <summary>
        /// Dpi must be non-null. Without a Rischio the hash uses only the type name and Dpi.ID;
        /// with one it also includes Rischio.ID.
        /// </summary>
        public override int GetHashCode()
        {
            return Rischio == null ?
                (this.GetType().FullName + "|" + this.Dpi.ID).GetHashCode()
                : (this.GetType().FullName + "|" + this.Rischio.ID + "|" + this.Dpi.ID).GetHashCode();
        }

        /// <summary>
        /// Shallow copy: the clone shares the same Dpi, Rischio and Periodicita instances, so
        /// changing the clone's Periodicita also changes the original's.
        /// </summary>
        public CDpiRischio Clone()
        {
            CDpiRischio o = new CDpiRischio();
            o.Dpi = this.Dpi;
            o.Rischio = this.Rischio;
            o.m_quando = this.m_quando;
            o.Periodicita = this.Periodicita;
            return o;
        }

        #region IStoreableObject Members
        /// <summary>
        /// Reads Quando, Periodicita and Dpi in the order GetObjectData writes them. Rischio is not
        /// stored, so it comes back null and GetHashCode takes the Dpi-only branch.
        /// </summary>
        public CDpiRischio(SerializationInfo info, StreamingContext ctxt)
        {
            int version;
            SerializationReader sr = SerializationReader.GetReader(info, this, out version);
            if (version == 1)
            {
                Quando = sr.ReadString();
                Periodicita = sr.ReadObject() as CPeriodicita;
                Dpi = sr.ReadObject() as CDpi;
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter sw = SerializationWriter.GetWriter(this);

            sw.Write(Quando);
            sw.WriteObject(Periodicita);
            sw.WriteObject(Dpi);

            sw.AddToInfo(info);
        }

        /// <summary>
        /// The empty string is the default name for every instance.
        /// </summary>
        public string DefaultName
        {
            get { return ""; }
        }

        public int Version { get { return 1; } }
        #endregion
    }

}
