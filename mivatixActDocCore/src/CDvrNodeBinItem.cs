using System;
using System.Runtime.Serialization;
using DMSoft.ObjectRepository.Interf;
using mivatix.ActDoc.Core;

namespace mivatix.ActDoc.Core
{
    [Serializable]
    public class CDvrNodeBinItem : CBinItem
    {
        private CActiveDocNode m_itsDvrNode = null;

        public CDvrNodeBinItem()
        { 

        } // CDvrNodeBinItem

        public CActiveDocNode ItsDvrNode
        {
            get { return m_itsDvrNode; }
            set { m_itsDvrNode = value; }
        } // ItsDvrNode
      
        /// <summary>
        /// override dell'hash code nel caso in cui lo stesso oggetto, in tempi diversi, abbia da ottenere
        /// un hash code differente
        /// </summary>
        public override int GetHashCode()
        {
            // The hash follows ItsDvrNode and ID, so don't change either while the item is in a
            // hashed collection. A null node leaves an empty part, as in "...|42||7".
            return ((
                this.GetType().FullName + "|" + base.GetHashCode().ToString() + "|" +
                ((ItsDvrNode != null) ? ItsDvrNode.ID.ToString() : "") + "|" + this.ID
                )).GetHashCode();
        } // GetHashCode

		public CDvrNodeBinItem(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
		{
		} // CDvrNodeBinItem
    }
}
