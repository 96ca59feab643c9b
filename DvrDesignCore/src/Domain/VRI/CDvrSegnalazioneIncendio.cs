/*
 * Document node for a fire alarm section built on CDvrParRtf. It exposes the static small icon and
 * class description that are used for this node type.
 */
using System.Drawing;

using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain.VRI
{
    public class CDvrSegnalazioneIncendio : CDvrParRtf
    {
        public CDvrSegnalazioneIncendio() 
        {}
        
        public CDvrSegnalazioneIncendio(string titolo)
            : base(titolo)
        { }


        public static Image SmallImage
        {
            get
            {
                return CActiveDocNode.GetImage(typeof(CDvrSegnalazioneIncendio), EImageFormat.img16);
            }
        }

        public static string ClassDescr
        {
            get { return "Segnalazione di incendio"; }
        }
    }
}
