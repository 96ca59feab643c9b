using System.Collections.Generic;

namespace DvrDesign.Core.Domain {
    /// <summary>
    /// Interfaccia che serve a fornire testi che possono essere elaborati.
    /// </summary>
    public interface IRtfTextProvider {
        /// <summary>
        /// Exposes the menu entries offered for the text; getter only, so callers change the list
        /// contents, not the reference.
        /// </summary>
        List<AutoCompileMenu> AutoCompleteMenu { get; }
    }
}
