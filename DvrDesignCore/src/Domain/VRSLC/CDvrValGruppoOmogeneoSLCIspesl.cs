/*
 * Extends the homogeneous group with special cases taken from a fixed list shared by every
 * instance, each identified by a power-of-two ID. The cases present are kept as bits of
 * CasiPresenti. Queries test those bits and build a text list of the present cases.
 * SetCasoPresente switches a bit and reports whether it changed.
 */
using System;
using System.Collections.Generic;
using mivatix.ActDoc.Core;
using DvrDesign.Core.Domain.Stress;

namespace DvrDesign.Core.Domain.VRSLC
{
    public class CDvrValGruppoOmogeneoSLCIspesl : CDvrValGruppoOmogeneoSLC
    {
        #region queries

        public string GetCasiParticolari(string prefix)
        {
            string ans = "";

            // Follows the order of ElencoCasiParticolari and puts each present case on its own
            // line behind prefix; with cases 1 and 8 present and prefix "- " the result is two
            // lines, and with none present it is an empty string.
            foreach (CasoParticolareIspesl caso in ElencoCasiParticolari)
            {
                if (IsCasoPresente(caso.ID))
                {
                    if (!string.IsNullOrEmpty(ans))
                    {
                        ans += Environment.NewLine;
                    }

                    ans += prefix + caso.Descrizione;
                }
            }

            return ans;
        }

        public bool IsCasoPresente(int code)
        {
            // True if any bit of code is set in CasiPresenti, so a code combining several IDs
            // matches when one of them is present.
            return ((code & CasiPresenti) != 0);
        }

        public bool EsisteAlmenuUnCasoParticolare
        {
            get { return (CasiPresenti != 0); }
        }
        #endregion

        #region commands

        /// <summary>
        /// Imposta la presenza o l'assenza di un caso particolare
        /// </summary>
        /// <returns>True se la parte istanziata è stata modificata rispetto alla precedente</returns>
        public bool SetCasoPresente(int id, bool isPresent)
        {
            // Computed before the mask changes: with CasiPresenti 5, clearing 4 yields 1 and
            // returns true, while clearing 2 leaves 5 and returns false.
            bool modifiedMask = (isPresent != IsCasoPresente(id));

            CasiPresenti = (isPresent ? (CasiPresenti | id) : (CasiPresenti & ~id));

            return modifiedMask;
        }
        #endregion

        #region fields

        /// <summary>
        /// IDs 1, 2, 4, 8 and 16 each occupy a separate bit of CasiPresenti.
        /// </summary>
        public static System.Collections.Generic.List<CasoParticolareIspesl> ElencoCasiParticolari = new List<CasoParticolareIspesl>()
        {
            new CasoParticolareIspesl(1, "presenza nell’impresa di fattori potenziali di stress noti in letteratura (lavoro a contatto con il pubblico, lavoro a contatto con la sofferenza, lavoro a turni, ecc.), come riportato nel Documento di Consenso sullo stress commissionato dalla Società Italiana di Medicina del Lavoro e Igiene Industriale (SIMLII)."),
            new CasoParticolareIspesl(2, "presenza di una o più istanze giudiziarie per molestie morali e/o sessuali."),
            new CasoParticolareIspesl(4, "presenza di casi di disagio lavorativo clinicamente accertati dai centri clinici pubblici di riferimento con nesso causale probabile con condizioni lavorative stressogene  (vale anche per le imprese fino a dieci dipendenti)."),
            new CasoParticolareIspesl(8, "presenza di condizioni di stress segnalate dal medico competente."),
            new CasoParticolareIspesl(16, "il punteggio della check list si colloca ancora nel quadrante 'rischio medio' a distanza di un anno dalla valutazione e nonostante le azioni di miglioramento adottate.")
        };

        /// <summary>
        /// Starts at 0, meaning no special case is present, which also makes
        /// EsisteAlmenuUnCasoParticolare false.
        /// </summary>
        public int CasiPresenti { get; set; }

        #endregion

        #region operations

        public CDvrValGruppoOmogeneoSLCIspesl(string titolo)
            : base(titolo)
        {

        }

        public CDvrValGruppoOmogeneoSLCIspesl()
        {

        }

        #endregion
    }
}
