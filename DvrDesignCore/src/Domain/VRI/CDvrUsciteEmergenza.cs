/*
 * Plain RTF paragraph for emergency routes and exits; it adds only a 16-pixel icon and a class
 * description to the base paragraph.
 */
using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain.VRI
{
    public class CDvrUsciteEmergenza : CDvrParRtf
    {
        public CDvrUsciteEmergenza() {}
   
        public CDvrUsciteEmergenza(string titolo) : base(titolo) { }

        #region CDvrParRtf Members
        public static System.Drawing.Image SmallImage
        {
            get
            {
                return CActiveDocNode.GetImage(typeof(CDvrUsciteEmergenza), EImageFormat.img16);
            }
        }
        public static string ClassDescr
        {
            get { return "Vie ed uscite di emergenza"; }
        }
        #endregion
    }
}
