/*
 * Holds image data from the base class plus an optional link to its document node, set either
 * through the constructor or the Nodo property.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;

namespace mivatix.ActDoc.Core
{
    [Serializable]
    public class CImgData : CImgDataBase
    {
        private CActiveDocNode m_nodo = null;

        public CImgData() : base()
        { 
        }

        /// <summary>
        /// The base is built with its parameterless constructor, so only the node link is set here.
        /// </summary>
        public CImgData(CActiveDocNode n)
        {
            m_nodo = n;
        }

        public CImgData(Image img, string descrizione) : base(img, descrizione)
        { 
        }

        public CActiveDocNode Nodo
        {
            get { return m_nodo; }
            set { m_nodo = value; }
        }

		public CImgData(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt)
		{
		} // CImgData
    }
}
