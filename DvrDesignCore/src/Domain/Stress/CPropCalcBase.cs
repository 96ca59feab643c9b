/*
 * Base for statistics computed over questionnaires. Each questionnaire's value comes from a public
 * method of the questionnaire model, found by name through reflection. The constructor resolves
 * that method once, GetValue calls it for each questionnaire, and Media gives subclasses the mean,
 * minimum, maximum and null count they need in Calculate.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Diagnostics;

namespace DvrDesign.Core.Domain.Stress
{
  public abstract class CPropCalcBase : IAnalyzerBase
  {
    #region Virtual methods
    public abstract decimal? Calculate(List<CQuestionario> questionari, out int numeroNonValidi);
    #endregion

    #region Public methods
    public CPropCalcBase(CQuestionarioModello qm, string titolo, string methodName)
    {
      m_titolo              = titolo;
      m_methodName          = methodName;
      m_questionarioModello = qm;

      // GetMethod finds only public methods and throws AmbiguousMatchException if the name is
      // overloaded. A missing name leaves m_mi null and fails the assertion.
      m_mi = qm.GetType().GetMethod(m_methodName);
      Trace.Assert(m_mi != null, "Metodo '" + m_methodName + "' non presente in classe [" + qm.GetType().FullName + "].");
    }

    public object Tag
    {
      get { return m_tag;  }
      set { m_tag = value; }
    }

    public string Titolo
    {
      get { return m_titolo;  }
    }
    #endregion

    #region Internal properties
    protected CQuestionarioModello QuestionarioModello
    {
      get { return m_questionarioModello;  }
    }
    #endregion

    #region Protected methods
    protected object GetValue(CQuestionario q)
    {
      // The model is the call target and the questionnaire is the only argument, so the named
      // method must take one parameter that accepts a CQuestionario.
      return m_mi.Invoke(QuestionarioModello, new object[]{q});
    }

    protected decimal? Media(List<CQuestionario> questionari, out decimal? minimo, out decimal? massimo, out int numeroNonValidi)
    {
      minimo = null;
      massimo = null;
      numeroNonValidi = 0;

      decimal sommatoria = 0;
      foreach(CQuestionario q in questionari)
      {
        object val = GetValue(q);
        if(val == null)
        {
          numeroNonValidi++;
          continue;
        }

        // Any non-null result that cannot be converted to decimal, such as a non-numeric string,
        // throws here.
        decimal d = Convert.ToDecimal(val);

        sommatoria += d;

        if(massimo == null)
          massimo = d;
        else if(massimo < d && massimo != null)
          massimo = d;
        
        if(minimo == null)
          minimo = d;
        else if(minimo > d && minimo != null)
          minimo = d;
      }

      // Nulls are left out of the divisor. For example, values 2, 4 and null give (2+4)/2 = 3,
      // with numeroNonValidi set to 1. An empty input, or one where every value is null, returns
      // null.
      int nsi = questionari.Count - numeroNonValidi;
      if(nsi != 0)
        return sommatoria / nsi;

      return null;
    }
    #endregion

    #region Private members
    private readonly string     m_methodName;
    private readonly string     m_titolo;
    private readonly CQuestionarioModello m_questionarioModello;
    private readonly MethodInfo m_mi;
    private object              m_tag = null;
    #endregion
  }
}
