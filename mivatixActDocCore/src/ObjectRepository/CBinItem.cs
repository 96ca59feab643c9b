using System;
using System.Runtime.Serialization;
using mivatix.ActDoc.Core;

namespace DMSoft.ObjectRepository.Interf
{
    /// <summary>
    /// Reference to a block of bytes kept by an IBinItemStoreManager; the item itself holds only
    /// its ID, which the store assigns.
    /// </summary>
    [Serializable]
    public class CBinItem : IStoreableObject
    {
        private int m_id;

        public CBinItem()
        {
        }

        public CBinItem(SerializationInfo info, StreamingContext ctxt)
        {
            int version;
            SerializationReader sr = SerializationReader.GetReader(info, this, out version);
            if (version == 1)
                m_id = sr.ReadInt32();
        }

        public int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public byte[] GetData(IBinItemStoreManager bism)
        {
            return bism.GetData(this);
        }

        /// <summary>
        /// Null data removes the stored bytes.
        /// </summary>
        public void SetData(byte[] data, IBinItemStoreManager bism)
        {
            bism.SetData(this, data);
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter sw = SerializationWriter.GetWriter(this);
            sw.Write(m_id);
            sw.AddToInfo(info);
        }

        public virtual int Version
        {
            get { return 1; }
        }

        public virtual string DefaultName
        {
            get { return GetType().Name + "|" + m_id; }
        }
    }

    /// <summary>
    /// Binary data of a document (element type of a list no code fills).
    /// </summary>
    [Serializable]
    public class CBinData
    {
    }
}
