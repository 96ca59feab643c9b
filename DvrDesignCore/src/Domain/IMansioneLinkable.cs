/*
 * Item carrying a SubAttivita text and an optional IdDvrAttivita link.
 */
using System;

namespace DvrDesign.Core.Domain {
    public interface IMansioneLinkable {
        String SubAttivita { get; set; }
        Nullable<int> IdDvrAttivita { get; set; }
    }
}
