/*
 * Computes a composite lifting index for mixed tasks in Compiti. ISC sorts the tasks by descending
 * IndiceSollevamento and requires one shared, specified duration band. It then adds the first
 * task's index to the increment ISIFn gives for each later task. Each increment scales that task's
 * ISIF by the difference between the reciprocals of FFn, the frequency factor for the cumulative
 * frequency up to that position. decimal.MaxValue acts as a saturating value, and any null input
 * makes the result null.
 */
using System;

namespace DvrDesign.Core.Domain
{
    [Serializable]
    public class CValNioshFrammisto : CValNioshComposto
    {
        /// <summary>
        /// Null indices sort last, so the indices 2.1, null and 3.4 become 3.4, 2.1, null.
        /// </summary>
        void SortCompiti_PerIS_DESC()
        {
            Compiti.Sort(
                delegate(CValNiosh c1, CValNiosh c2)
                {
                    // confronto true: messo prima
                    // un null viene messo ultimo
                    if (c1.IndiceSollevamento == null)
                    {
                        if (c2.IndiceSollevamento == null)
                            return 0;
                        else
                            return 1;
                    }
                    else if (c2.IndiceSollevamento == null)
                        return -1;


                    decimal v1 = (decimal)c1.IndiceSollevamento;
                    decimal v2 = (decimal)c2.IndiceSollevamento;
                    if (v1 > v2)
                        return -1;
                    if (v1 == v2)
                        return 0;

                    return 1;
                });
        }


        public override decimal? ISC
        {
            get 
            {
                if (Compiti.Count == 0)
                    throw new ApplicationException("Nessun compito definito.");

                SortCompiti_PerIS_DESC();
                CValNiosh.EFasceDurata fd = Compiti[0].FasciaDurata;
                decimal tot;
                decimal? istmp;
                foreach (CValNiosh comp in Compiti)
                {
                    if (comp.IndiceSollevamento == null)
                        return null;
                    if (fd != comp.FasciaDurata)
                        throw new ApplicationException("Indice di Sollevamento Composto non valutabile perchè i compiti frammisti non presentano tutti la fascia di durata.");
                }
                if (fd == CValNiosh.EFasceDurata.undef)
                    throw new ApplicationException("Indice di Sollevamento Composto non valutabile perchè la fascia di durata risulta non specificata.");
                    

                tot = 0;
                for (int i = 0; i < Compiti.Count; i++)
                {
                    istmp = ISIFn(i);
                    if (istmp == null)
                        return null;

                    // Once a term reaches decimal.MaxValue the total stays there and the loop
                    // stops, which avoids an overflowing addition.
                    if (istmp == decimal.MaxValue)
                        tot = decimal.MaxValue;
                    else
                        tot += (decimal)istmp;

                    if (tot == decimal.MaxValue)
                        break;
                }
                return tot; 
            }
        }

        /// <summary>  ISIF dell'i-mo compito del frammisto 
        /// (si assume che siano ordinati in maniera decrescente)
        /// </summary>
        /// <param name="idx"></param>
        /// <returns></returns>
        private decimal? ISIFn(int idx)
        {
            // For idx 1 and up, the result is ISIF times (1/FFn(idx) - 1/FFn(idx-1)). For example,
            // FFn values 0.5 and 0.8 give 2 - 1.25 = 0.75.
            if (idx == 0)
                return Compiti[0].IndiceSollevamento;


            // (FF_n) - (FF_n-1) 
            decimal vtot;
            try
            {
                vtot = (decimal)1 / FFn(idx) - (decimal)1 / FFn(idx - 1);
            }
            catch (DivideByZeroException)
            {
                throw new ApplicationException("Indice di Sollevamento Composto non valutabile perchè la composizione delle frequenze conduce a fattori di frequenza nulli.");
            }
            // moltiplico per ISIF_n
            if ( Compiti[idx].ISIF == null )
                return null;
            if (Compiti[idx].ISIF == decimal.MaxValue )
                return decimal.MaxValue;
            else
                return Compiti[idx].ISIF * vtot;
        }

        /// <summary>
        /// Adds the FrequenzaAlMin of tasks 0 to idx and looks up the factor in task idx's band.
        /// For example, frequencies 2, 3 and 1 give 6 per minute when idx is 2.
        /// </summary>
        private decimal FFn(int idx)
        {
            decimal somma = 0;
            for (int i = 0; i <= idx; i++)
                somma += Compiti[i].FrequenzaAlMin;
            
            return (decimal)CValNiosh.CalcFattoreFrequenza(Compiti[idx].FasciaDurata, somma);
        }
    }
}
