/*
 * Titled analysis over questionnaires: Calculate returns a decimal or null and reports how many
 * questionnaires were not valid.
 */
using System;
using System.Collections.Generic;

namespace DvrDesign.Core.Domain.Stress {
    public interface IAnalyzerBase {
        String Titolo { get; }
        Decimal? Calculate(List<CQuestionario> questionari, out int numeroNonValidi);
        object Tag { get; set; }
    }
}
