/*
 * Splits a questionnaire list into a list of InsiemeQuestionari groups.
 */
using System.Collections.Generic;

namespace DvrDesign.Core.Domain.Stress {
    public interface IFilterBase {
        List<InsiemeQuestionari> Apply(List<CQuestionario> dominio);
    }
}
