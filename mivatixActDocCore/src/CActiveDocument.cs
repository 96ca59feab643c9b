using System;

namespace mivatix.ActDoc.Core
{
    /// <summary>
    /// Root node of a document; inspecting it covers the whole document.
    /// </summary>
    [Serializable]
    public class CActiveDocument : CActiveDocNode
    {
        public CActiveDocument()
        {
        }

        public override bool Inspectable
        {
            get { return true; }
        }
    }
}
