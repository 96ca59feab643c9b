/*
 * Splits questionnaires into three fixed groups by the nullable SessoF flag. Position 0 holds
 * unanswered ones, position 1 holds false (titled Maschio) and position 2 holds true (titled
 * Femmina).
 */
using System.Collections.Generic;
using System.Diagnostics;

namespace DvrDesign.Core.Domain.Stress
{
  public class CFilterSesso : IFilterBase
  {
    public List<InsiemeQuestionari> Apply(List<CQuestionario> dominio)
    {
      List<InsiemeQuestionari> ret = new List<InsiemeQuestionari>(3);

      // preparo la struttura
      for(int i = 0; i < 3; i++)
      {
        InsiemeQuestionari s = new InsiemeQuestionari();
        // Unlike the enum-based filters, no group carries a Value, so only the title and the
        // position tell the groups apart.
        s.Value = null;

        if(i == 0)
        {
          s.Titolo = "indefinito"; s.UndefSet = true;
        }
        else if(i == 1)
        {
          s.Titolo = "Maschio";
        }
        else if(i == 2)
        {
          s.Titolo = "Femmina";
        }
        else
        {
          // This branch cannot be reached while the loop bound is 3. It catches a bound that is
          // raised without adding a branch.
          Trace.Assert(false);
        }
        ret.Add(s);
      }

      // distribuisco i questionari nella struttura
      foreach(CQuestionario ques in dominio)
      {
        if(ques.SessoF == null)
        {
          ret[0].Add(ques);
        }
        else if(ques.SessoF.Value == true)
        {
          ret[2].Add(ques); 
        }
        else
        {
          ret[1].Add(ques);
        }
      }

      return ret;
    }
  }
}
