/*
 * A rich-text paragraph whose autocomplete menu adds one entry that inserts a reference to section
 * 1. Each selection builds a new StringBuilder, so edits to the inserted text don't carry over.
 * The node can be deleted only when the base class allows it and the node has no child nodes.
 */
namespace DvrDesign.Core.Domain.VRI
{
    using mivatix.ActDoc.Core;
    using System;
    using System.Collections.Generic;
    using System.Text;

    public class CDvrParRtfRichiamoSez : CDvrParRtf
    {
        public CDvrParRtfRichiamoSez()
        {
        }

        public CDvrParRtfRichiamoSez(String titolo) : base(titolo)
        {
        }

        public CDvrParRtfRichiamoSez(String titolo, StringBuilder testo)
            : base(titolo, testo)
        {
        }

        public override List<AutoCompileMenu> AutoCompleteMenu
        {
            get
            {
                List<AutoCompileMenu> result = base.AutoCompleteMenu;
                result.Add(new AutoCompileMenu("Richiamo alla sezione 1", new AutoCompleteMenuHandler(OnRichiamoSezione1)));
                return result;
            }
        }

        private void OnRichiamoSezione1(object sender, object context, out StringBuilder testo, out ETestiPredefiniti testoPredef)
        {
            testoPredef = ETestiPredefiniti._undef;
            testo = new StringBuilder("Vedasi sezione 1.");
        }

        public override bool CanDelete
        {
            get
            {
                return base.CanDelete && this.Nodi.Count == 0;
            }
        }
    }
}
