/*
 * Assigns each stress measure an opportunity index computed from a set of completed
 * questionnaires. For every question code a measure lists, it averages the answers across the
 * questionnaires and turns the average into a percentage of the question's top value. It caches
 * that score by code in m_risultati, so later measures reuse it. The measure's index is the
 * largest of its question scores. The questionnaire model, Ispesl or Spisal as chosen by the
 * constructor flag, supplies each question's range.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using DvrDesign.Core.Domain.VRSLC;

namespace DvrDesign.Core.Domain.Stress
{
    public class CalcolaOpportunitaMPP
    {

        #region campi
        private CQuestionarioModelloSpisal m_modello;
        private IList<CQuestionarioSpisal> m_dominio = new List<CQuestionarioSpisal>();
        private Hashtable m_risultati = new Hashtable();
        #endregion
        #region costruttore
        public CalcolaOpportunitaMPP(IList<CQuestionarioSpisal> dominio, bool isIspesl)
        {
            m_dominio = dominio;
            if (isIspesl)
            {
                m_modello = new CQuestionarioModelloIspesl();
            }
            else
            {
                m_modello = new CQuestionarioModelloSpisal();
            }
        }
        #endregion

        #region implementazione
        /// <summary>
        /// Every item must be a CMisuraStressArchivio; any other type makes the cast throw
        /// InvalidCastException.
        /// </summary>
        public void ImpostaIndiceOpportunita(IList<CMisuraStress> mpps)
        {
            foreach (CMisuraStress mpp in mpps)
            {
                ImpostaIndiceOpportunita((CMisuraStressArchivio)mpp);
            }
        }
        public void ImpostaIndiceOpportunita(IList<CMisuraStressArchivio> mpps)
        {
            foreach (CMisuraStressArchivio mpp in mpps)
            {
                ImpostaIndiceOpportunita(mpp);
            }
        }
        /// <summary>
        /// Scores are written in order into values, and the unfilled trailing slots stay null and
        /// are ignored when the largest is picked. If no score could be found, the null result
        /// converts to 0, while a measure with no question codes gets a null index.
        /// </summary>
        private void ImpostaIndiceOpportunita(CMisuraStressArchivio mpp)
        {
            int?[] values = new int?[mpp.CodiciQuesiti.Count];
            int count = -1;
            bool res;
            int? score;

            foreach (string quesito in mpp.CodiciQuesiti)
            {
                res = false;
                //determina il risultato per lo specifico quesito
                res = m_risultati.ContainsKey(quesito);
                if (!res)
                {
                    score = CalcolaScoreQuesito(quesito);
                    if (score.HasValue)
                    {
                        m_risultati.Add(quesito, score);
                        res = true;
                    }
                }
                if (res)
                {
                    count++;
                    values[count] = Convert.ToInt32(m_risultati[quesito]);
                }
            }
            if (mpp.CodiciQuesiti.Count > 0)
            {
                mpp.IndiceOpportunita = Convert.ToInt32(GetWorstArray(values));
            }
            else
            {
                mpp.IndiceOpportunita = null;
            }
        }
        /// <summary>
        /// Only answers with a value and an Indice above 0 are counted, so answers with Indice 0 or
        /// without an Indice are left out, and a question with no counted answers scores 0.
        /// Example: answers 3 and 4 plus one left out, with a top value of 4, give 3.5 / 4 * 100 =
        /// 87.5, which Convert.ToInt32 rounds to 88. A question whose top value is 0 makes the
        /// decimal division throw.
        /// </summary>
        private int? CalcolaScoreQuesito(string codice)
        {
            if (m_dominio.Count == 0)
            {
                return null;
            }
            int?[] valori = new int?[m_dominio.Count];
            int i = 0;
            //ricava il valore massimo del quesito
            CQuesito quesito = m_modello.GetQuesitoByCodice(codice);
            int maxval = Convert.ToInt32(quesito.GetMaxValore());

            CRispostaBase risp;
            foreach (CQuestionarioSpisal quest in m_dominio)
            {
                risp = quest.GetRispostaByCodice(codice);
                if (risp != null)
                {
                    if (risp.Valore.HasValue && (risp.Indice > 0))
                    {
                        valori[i] = risp.Valore.Value;
                    }
                }
                i++;
            }
            // i è l'ultimo indice inserito più 1
            int val = Convert.ToInt32(GetAverageArray(valori) / maxval * 100);
            // percentualizzazione
            if (i >= 0)
            {
                return val;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Averages only the non-null entries and returns 0 when there are none.
        /// </summary>
        private decimal GetAverageArray(int?[] vett)
        {
            decimal sum = 0;
            int count = 0;
            for (int i = 0; i < vett.Length; i++)
            {
                if (vett[i].HasValue)
                {
                    sum += vett[i].Value;
                    count++;
                }
            }
            if (count > 0)
            {
                return sum / Convert.ToDecimal(count);
            }
            else
            {
                return 0;
            }
        }
        /// <summary>
        /// Returns the largest non-null entry, or null when every entry is null.
        /// </summary>
        private decimal? GetWorstArray(int?[] vett)
        {
            decimal? peggiore = null;
            for (int i = 0; i < vett.Length; i++)
            {
                if (vett[i].HasValue)
                {
                    if (!peggiore.HasValue)
                    {
                        peggiore = vett[i];
                    }
                    else if (peggiore < Convert.ToDecimal(vett[i].Value))
                    {
                        peggiore = vett[i].Value;
                    }
                }
            }
            return peggiore;
        }
        #endregion
    }
}
