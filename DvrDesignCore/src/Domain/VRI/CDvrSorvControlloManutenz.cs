/*
 * Rich-text paragraph for surveillance, control and maintenance. It adds no behaviour and only
 * hides the static SmallImage and ClassDescr, reusing the CDvrParRtf icon with its own
 * description.
 */
using System.Drawing;
using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain.VRI
{
    public class CDvrSorvControlloManutenz : CDvrParRtf
    {
        public CDvrSorvControlloManutenz()
        {
        }

        public CDvrSorvControlloManutenz(string titolo)
            : base(titolo)
        {
        }

        new public static Image SmallImage
        {
            get { return CActiveDocNode.GetImage(typeof(CDvrParRtf), EImageFormat.img16); }
        }

        new public static string ClassDescr
        {
            get { return "Sorveglianza, controllo e manutenzione"; }
        }
    }
}
