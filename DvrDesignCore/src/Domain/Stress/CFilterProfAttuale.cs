using System;
using System.Collections.Generic;
using System.Collections;

namespace DvrDesign.Core.Domain.Stress
{
  public class CFilterProfAttuale : IFilterBase
  {
    public List<InsiemeQuestionari> Apply(List<CQuestionario> dominio)
    {
      Hashtable ht = new Hashtable();

      foreach(CQuestionario ques in dominio)
      {
        // Groups by the free-text current job, compared exactly.
        string profAttuale = ques.ProfessioneAttuale;
        if(String.IsNullOrEmpty(profAttuale))
        {
          // non indicato
          profAttuale = "indefinito";
          /* ATTENZIONE: anche se questo campo non è indicato, il questionario può essere 
           * aggiunto agli altri con stessa dichiarazione */
        }

        // A job literally typed as "indefinito" joins the unstated bucket.
        InsiemeQuestionari ins = ht[profAttuale] as InsiemeQuestionari;

        // creo la classe d'aggregazione se non esiste
        if(ins == null)
        {
          ins = new InsiemeQuestionari();
          // Set from whichever questionnaire creates the bucket first.
          ins.UndefSet = String.IsNullOrEmpty(ques.ProfessioneAttuale);
          ins.Titolo   = profAttuale;
          ins.Value    = profAttuale;

          ht[profAttuale] = ins;
        }

        ins.Add(ques);
      }

      // metto tutto su una List
      List<InsiemeQuestionari> ret = new List<InsiemeQuestionari>();
      // Returned in Hashtable order, which is not sorted or stable.
      foreach(string key in ht.Keys)
      {
        ret.Add(ht[key] as InsiemeQuestionari);
      }

      return ret;
    }
  }
}
