/*
 * Computes the population standard deviation of the model value named in the constructor. It
 * reuses Media for the mean and the null count. ErroreStandard holds the standard error from the
 * last Calculate call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace DvrDesign.Core.Domain.Stress
{
  public class CPropDevStandard : CPropCalcBase
  {
    #region Public methods
    public CPropDevStandard(CQuestionarioModello qm, string titolo, string methodName) : base(qm, titolo, methodName)
    {
    }

    public decimal? ErroreStandard
    {
      get { return m_erroreStandard;  }
    }
    #endregion

    #region Virtual methods
    public override decimal? Calculate(List<CQuestionario> questionari, out int numeroNonValidi)
    {
      // Cleared first, so a null result does not leave a value from an earlier call.
      m_erroreStandard = null;
      decimal? min, max, media = Media(questionari, out min, out max, out numeroNonValidi);
      if(media == null)
        return null;

      double sommaVarianze = 0d;
      foreach(CQuestionario q in questionari)
      {
        object val = GetValue(q);
        if(val != null)
        {
          sommaVarianze += (Convert.ToDouble(val) - Convert.ToDouble(media)) * 
                           (Convert.ToDouble(val) - Convert.ToDouble(media));
        }
      }

      int numeroValidi = questionari.Count - numeroNonValidi;
      Trace.Assert(numeroValidi > 0);
      // The sum is divided by the valid count, not the count minus one. For example, 2 and 4 have
      // mean 3, squared deviations summing to 2, variance 1 and deviation 1.
      double varianza = sommaVarianze / numeroValidi;
      
      double radice = Math.Sqrt(varianza);
      // The standard error is the deviation divided by the square root of the valid count. In the
      // example above it is 1/√2 ≈ 0.707.
      m_erroreStandard = Convert.ToDecimal(radice / Math.Sqrt(numeroValidi));
      return Convert.ToDecimal(radice);
    }
    #endregion

    #region Private members
    private decimal? m_erroreStandard = null;
    #endregion
  }
}
