using System;
using System.Collections.Generic;
using DvrDesign.Core.Domain.Stress;

namespace DvrDesign.Tests.Calc
{
    internal static class Checklist
    {
        /// <summary>
        /// Answers every item of a SPISAL/ISPESL checklist: the items picked by <paramref name="alto"/>
        /// get their highest-scoring answer, the others their lowest (ties go to the later answer,
        /// so the harassment item a.1.11 is answered "no").
        /// </summary>
        public static T Compila<T>(T q, Func<string, bool> alto) where T : CQuestionarioSpisal
        {
            foreach (CRispostaBase r in q.Risposte)
            {
                IList<CValoreQuesito> range = r.Quesito.Range;
                int best = 1;
                for (int i = 1; i < range.Count; i++)
                {
                    bool better = alto(r.Codice) ? range[i].Valore >= range[best].Valore : range[i].Valore <= range[best].Valore;
                    if (better) best = i;
                }
                r.SetIndice(best);
            }
            return q;
        }

        public static Func<string, bool> Aree(params string[] prefissi)
        {
            return codice =>
            {
                foreach (string p in prefissi)
                    if (codice == p || codice.StartsWith(p + ".")) return true;
                return false;
            };
        }
    }
}
