using System;
using System.Collections.Generic;
using System.Collections;

namespace DvrDesign.Core.Domain.Stress
{
  public class CFilterCompartoLav : IFilterBase
  {
    public List<InsiemeQuestionari> Apply(List<CQuestionario> dominio)
    {
      // Groups by the free-text sector; matching is exact and case-sensitive.
      Hashtable ht = new Hashtable();
      foreach(CQuestionario ques in dominio)
      {
        string comparto = ques.CompartoLavorativo;
        // Null and empty share the "indefinito" bucket, and so does a sector typed as
        // "indefinito".
        if(String.IsNullOrEmpty(comparto))
        {
          // non indicato
          comparto = "indefinito";
          /* ATTENZIONE: anche se questo campo non è indicato, il questionario con gli altri con
           * stessa dichiarazione */
        }

        InsiemeQuestionari ins = ht[comparto] as InsiemeQuestionari;

        // creo la classe d'aggregazione se non esiste
        if(ins == null)
        {
          ins = new InsiemeQuestionari();
          ins.Titolo = comparto;
          ins.Value  = comparto;
          // Taken from the first questionnaire of the bucket, so a typed "indefinito" arriving
          // first leaves UndefSet false.
          ins.UndefSet = String.IsNullOrEmpty(ques.CompartoLavorativo);
          ht[comparto] = ins;
        }

        ins.Add(ques);
      }

      // metto tutto su una List
      List<InsiemeQuestionari> ret = new List<InsiemeQuestionari>();
      // Hashtable order is not defined, so the bucket order can change between runs.
      foreach(string key in ht.Keys)
      {
        ret.Add(ht[key] as InsiemeQuestionari);
      }

      return ret;
    }
  }
}
