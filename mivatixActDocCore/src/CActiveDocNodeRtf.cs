/*
 * Abstract base for document nodes carrying RTF text; subclasses decide how the text builder is
 * stored.
 */
using System.Text;

namespace mivatix.ActDoc.Core
{
    public abstract class CActiveDocNodeRtf : CActiveDocNode
    {
        public abstract System.Text.StringBuilder RtfData { get;  set; }


        public CActiveDocNodeRtf(string titolo)
            : base(titolo)
        {
            // Only the title-only constructor sets this default description; the other passes the
            // caller's description through.
            this.DescrizioneNodo = "Nodo contenente testo RTF.";
        }

        public CActiveDocNodeRtf(string titolo, string descrizione)
            : base(titolo, descrizione)
        {            
        }
    }
}
