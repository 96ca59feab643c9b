/*
 * Document RTF paragraph node for extinguishing systems. Its static SmallImage and ClassDescr hide
 * the base versions, giving its own 16-pixel icon and Italian label.
 */
using System;

using mivatix.ActDoc.Core;

using DvrDesign.Core.DomainDB;
using System.Drawing;

namespace DvrDesign.Core.Domain.VRI
{
    public class CDvrSistemiSpegnimento : CDvrParRtf
    {
        public CDvrSistemiSpegnimento()
        {
        }

        public CDvrSistemiSpegnimento(String titolo)
            : base(titolo)
        {
        }

        public new static Image SmallImage
        {
            get { return CActiveDocNode.GetImage(typeof(CDvrSistemiSpegnimento), EImageFormat.img16); }
        }

        public new static string ClassDescr
        {
            get { return "Sistemi di spegnimento"; }
        }
    }
}
