/*
 * Serializable image-data record that holds a risk factor. The deserialization constructor only
 * delegates to the base. Its hash code depends on the type name and the ID alone.
 */
using System;
using mivatix.ActDoc.Core;
using System.Runtime.Serialization;

namespace DvrDesign.Core.DomainDB
{
    /// <summary>
    /// Attività salvata su db
    /// </summary>
    [Serializable]
    public class CFattoreRischioImg : CImgDataBase
    {
        private CFattoreRischio m_fattore;

        public CFattoreRischioImg() { }
        public CFattoreRischioImg(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt) { }

        public CFattoreRischio Fattore
        {
            get { return m_fattore; }
            set { m_fattore = value; }
        }

        public override int GetHashCode()
        {
            return (this.GetType().FullName + "|" + this.ID).GetHashCode();
        }
    }
}
