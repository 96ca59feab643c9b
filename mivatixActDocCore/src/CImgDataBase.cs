/*
 * Holds an image with an ID and a description, and serializes them through the repository's writer
 * and reader in a fixed field order.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using DMSoft.ObjectRepository.Interf;

namespace mivatix.ActDoc.Core
{
    /// <summary>
    /// An image with its description.
    /// </summary>
    [Serializable]
    public class CImgDataBase : IStoreableObject
    {
        private int m_id;
        private Image m_immagine;
        private string m_descrizione;

        public CImgDataBase()
        {
        }

        public CImgDataBase(Image img, string descrizione)
        {
            m_immagine = img;
            m_descrizione = descrizione;
        }

        /// <summary>
        /// Reads the ID, the description and the image in the order GetObjectData writes them; any
        /// version but 1 leaves every field at its default.
        /// </summary>
        public CImgDataBase(SerializationInfo info, StreamingContext ctxt)
        {
            int version;
            SerializationReader sr = SerializationReader.GetReader(info, this, out version);
            if (version == 1)
            {
                m_id = sr.ReadInt32();
                m_descrizione = sr.ReadString();
                // With 'as', an object that is not an Image becomes null instead of throwing.
                m_immagine = sr.ReadObject() as Image;
            }
        }

        public int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public Image Immagine
        {
            get { return m_immagine; }
            set { m_immagine = value; }
        }

        public string Descrizione
        {
            get { return m_descrizione; }
            set { m_descrizione = value; }
        }

        /// <summary>
        /// Virtual, like Version and DefaultName, so derived classes may override it; the writes
        /// here must stay in the order the serialization constructor reads.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter sw = SerializationWriter.GetWriter(this);
            sw.Write(m_id);
            sw.Write(m_descrizione);
            sw.WriteObject(m_immagine);
            sw.AddToInfo(info);
        }

        public virtual int Version
        {
            get { return 1; }
        }

        public virtual string DefaultName
        {
            // Null when no description has been set, as after the parameterless constructor.
            get { return m_descrizione; }
        }
    }
}
