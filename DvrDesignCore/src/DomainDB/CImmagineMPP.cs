/*
 * An image with a description, attached to a CMisurePrevProt. It is a storable domain object with
 * custom ISerializable handling through SerializationReader and SerializationWriter. Only
 * Descrizione and Immagine are written, so a deserialized instance has no MisPrevProt link.
 * DefaultName shows the description.
 */
namespace DvrDesign.Core.DomainDB
{
    using DMSoft.ObjectRepository.Interf;
    using ProjectBase.Utils;
    using System;
    using System.Drawing;
    using System.Runtime.Serialization;

    [Serializable]
    public class CImmagineMPP : DomainObject<int>, IStoreableObject, ISerializable
    {
        private String m_descrizione;
        private Image m_image;
        private CMisurePrevProt m_misPrevProt;

        public CImmagineMPP()
        {
        }

        /// <summary>
        /// Copies the description and the image reference. MisPrevProt and ID are left unset, so
        /// the copy shares its Image with the sample.
        /// </summary>
        public CImmagineMPP(CImmagineMPP sample)
        {
            Descrizione = sample.Descrizione;
            this.Immagine = sample.Immagine;
        }

        public string Descrizione
        {
            get
            {
                return m_descrizione;
            }
            set
            {
                m_descrizione = value;
            }
        }

        public System.Drawing.Image Immagine
        {
            get
            {
                return m_image;
            }
            set
            {
                m_image = value;
            }
        }

        public CMisurePrevProt MisPrevProt
        {
            get
            {
                return m_misPrevProt;
            }
            set
            {
                m_misPrevProt = value;
            }
        }

        public override int GetHashCode()
        {
            string key = this.GetType().FullName + "|" + this.ID;
            return key.GetHashCode();
        }

        #region ISerializable Members

        public CImmagineMPP(SerializationInfo info, StreamingContext ctxt)
        {
            int version;
            SerializationReader reader = SerializationReader.GetReader(info, this, out version);

            // When the reported version is anything other than 1, nothing is read and both
            // properties stay null.
            if (version == 1)
            {
                Descrizione = reader.ReadString();
                Immagine = reader.ReadObject() as Image;
            }
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The values must be written in the order the deserializing constructor reads them:
            // the string first, then the image object.
            SerializationWriter writer = SerializationWriter.GetWriter(this);
            writer.Write(Descrizione);
            writer.WriteObject(Immagine);
            writer.AddToInfo(info);
        }

        #endregion

        #region IStoreableObject Members

        public string DefaultName
        {
            get
            {
                return Descrizione;
            }
        }

        /// <summary>
        /// Must stay in step with the version 1 branch of the deserializing constructor.
        /// </summary>
        public int Version
        {
            get { return 1; }
        }
        #endregion
    }
}
