/*
 * Document node that owns a list of CImgData images and stores itself through the repository's
 * serialization writer and reader. GetObjectData writes the title and then the image list, and the
 * serialization constructor reads them back in that order, linking each image back to this node.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using DMSoft.ObjectRepository.Interf;

namespace mivatix.ActDoc.Core
{
    /// <summary>
    /// Node holding a list of images.
    /// </summary>
    [Serializable]
    public class CActiveDocNodeImagelist : CActiveDocNode, IStoreableObject
    {
        private IList<CImgData> m_immagini = new List<CImgData>();

        public CActiveDocNodeImagelist()
            : this("")
        {
        }

        public CActiveDocNodeImagelist(string titolo)
            : base(titolo)
        {
        }

        /// <summary>
        /// Only version 1 is read; any other version leaves the title empty and the image list
        /// empty.
        /// </summary>
        public CActiveDocNodeImagelist(SerializationInfo info, StreamingContext ctxt)
            : base("")
        {
            int version;
            SerializationReader sr = SerializationReader.GetReader(info, this, out version);
            if (version == 1)
            {
                Titolo = sr.ReadString();
                m_immagini = sr.ReadList<CImgData>();
                // The images' link to their owning node is not in the stream, so it is set again
                // here.
                foreach (CImgData img in m_immagini)
                    img.Nodo = this;
            }
        }

        public IList<CImgData> Immagini
        {
            get { return m_immagini; }
            set { m_immagini = value; }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter sw = SerializationWriter.GetWriter(this);
            sw.Write(Titolo);
            sw.Write(m_immagini);
            sw.AddToInfo(info);
        }

        /// <summary>
        /// Must match the version the serialization constructor reads; data of any other version is
        /// not restored.
        /// </summary>
        public int Version
        {
            get { return 1; }
        }

        public string DefaultName
        {
            get { return Titolo; }
        }
    }
}
