/*
 * Extends a questionnaire model with per-answer counters. For each question and range entry it
 * tallies how many answers chose that entry, either from raw questionnaires or by summing totals
 * already computed in other models of the same kind. IdAttivitaLavorativa stores an optional
 * identifier that the calculations do not use.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
namespace DvrDesign.Core.Domain.Stress
{
    public class CQuestionarioModelloTotali : CQuestionarioModello
    {
        private int? m_idAttivitaLavorativa;

        public int? IdAttivitaLavorativa
        {
            get { return m_idAttivitaLavorativa; }
            set { m_idAttivitaLavorativa = value; }
        }    

    

        /// <summary>
        /// Calcola i totali dal dominio di questionari
        /// </summary>
        /// <param name="dominio"></param>
        public void Calcola(IList<CQuestionario> dominio)
        {
            // A response's position in Risposte selects the question at the same position in
            // Quesiti, and its Indice selects the range entry. For example, a response at position
            // 5 with Indice 2 adds one to Quesiti[5].Range[2].Totale; responses without an Indice
            // are not counted.
            foreach (CQuestionario quest in dominio)
            {
                foreach (CRispostaBase risp in  quest.Risposte)
                {
                    int i = quest.Risposte.IndexOf(risp);
                    if(risp.Indice.HasValue)
                        Quesiti[i].Range[ risp.Indice.Value].Totale += 1;
                }
            }
        }
        /// <summary>
        /// Calcola i modelli totali da un dominio di modelli
        /// </summary>
        /// <param name="listaModelliTotali"></param>
        public void Calcola(IList<CQuestionarioModelloTotali> listaModelliTotali)
        {

            // Every model must have the same ID and the same question and range layout, since
            // totals are added by position i, j.
            foreach (CQuestionarioModelloTotali modello in listaModelliTotali)
            {
                Trace.Assert(this.ID == modello.ID);
                for (int i = 0; i < Quesiti.Count; i++)
                {
                    for (int j = 0; j < Quesiti[i].Range.Count; j++)
                    {
                        Quesiti[i].Range[j].Totale +=modello.Quesiti[i].Range[j].Totale;
                    }

                }
            }

        }

    }
}
