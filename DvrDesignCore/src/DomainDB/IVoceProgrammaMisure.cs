using System;

namespace DvrDesign.Core.DomainDB {
    /// <summary>
    /// Elemento di un programma misure ed azioni preventive, sia generale che specifico.
    /// </summary>
    public interface IVoceProgrammaMisure {
        /// <summary>
        /// Each field has a Truncated getter for short display next to the full editable value.
        /// </summary>
        String ObiettivoTruncated { get; }
        String Obiettivo { get; set; }

        String AzioneTruncated { get; }
        String Azione { get; set; }

        String RisorseTruncated { get; }
        String Risorse { get; set; }
    }
}
