/*
 * Computes a composite lifting index for sequential tasks. ISC adds up every task's DurataMinuti
 * and sorts the tasks by the index each would have over that total time. It starts from the top
 * task's own IndiceSollevamento and adds the gap up to that task's total-time index, weighted by
 * FattoreK.
 */
using System;

namespace DvrDesign.Core.Domain
{
    [Serializable]
    public class CValNioshSequenziale:CValNioshComposto
    {
        public void SortCompiti_PerISmax_DESC(int totMinuti)
        {
            Compiti.Sort(
                delegate(CValNiosh c1, CValNiosh c2)
                {
                    decimal v1 = (decimal)c1.CalcolaIndiceDaMinuti( totMinuti );
                    decimal v2 = (decimal)c2.CalcolaIndiceDaMinuti( totMinuti);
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

                
                int tmin_tot = 0;
                foreach (CValNiosh comp in Compiti)
                {
                    if (comp.IndiceSollevamento == null)
                        return null;
                    if ( comp.DurataMinuti == null )
                        return null;
                    tmin_tot += (int)comp.DurataMinuti;
                }
                SortCompiti_PerISmax_DESC(tmin_tot);


                decimal isc = (decimal)Compiti[0].IndiceSollevamento;
                decimal ismax1 = (decimal)Compiti[0].CalcolaIndiceDaMinuti(tmin_tot);
                // For example, an index of 1.2, ismax1 of 2.0 and K of 0.5 give 1.2 + 0.8 × 0.5 =
                // 1.6.
                isc += (ismax1 - (decimal)Compiti[0].IndiceSollevamento) * FattoreK(ismax1, tmin_tot);
                return isc;
            }
        }

        /// <summary> calcola il fattore K definito nella UNI -1005-2 Appendice A </summary>
        /// <param name="ismax1">  indice max tra i compiti frammisti ricavato dalle durate totali del sollevamento</param>
        /// <param name="totMinuti"> durata totale del sollevamento all'interno della singola ora</param>
        /// <returns></returns>
        private decimal FattoreK(decimal ismax1, int totMinuti)
        {
            // Each task adds its total-time index multiplied by its minutes as a share of 240. The
            // sum is then divided by ismax1, so a single 60-minute task with index 2.0 gives 2.0 ×
            // 0.25 / 2.0 = 0.25.
            decimal retVal = 0;
            decimal tit; // tempo intermedio di sollevamento del compito frammisto
            foreach(CValNiosh c in Compiti)
            {
                tit = (decimal)c.DurataMinuti / 240;
                retVal += (decimal)c.CalcolaIndiceDaMinuti(totMinuti) * tit;
            }
            return retVal / ismax1;
        }
    }
}
