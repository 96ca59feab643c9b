/*
 * Callback that returns the text and its predefined-text kind for a sender and context through out
 * parameters.
 */
using System.Text;

namespace DvrDesign.Core.Domain {
    public delegate void AutoCompleteMenuHandler(object sender, object context, out StringBuilder testo, out ETestiPredefiniti testoPredefinito);

}
