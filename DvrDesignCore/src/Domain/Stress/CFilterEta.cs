/*
 * Groups questionnaires into one set per EQuesTipoEta age band, with the set at position i holding
 * value i. Empty bands are kept.
 */
using System;
using System.Collections.Generic;

namespace DvrDesign.Core.Domain.Stress
{
  public class CFilterEta : IFilterBase
  {
    public List<InsiemeQuestionari> Apply(List<CQuestionario> dominio)
    {
      List<InsiemeQuestionari> ret = new List<InsiemeQuestionari>(Enum.GetValues(typeof(EQuesTipoEta)).Length);

      // preparo la struttura
      for(int eta = 0; eta < Enum.GetValues(typeof(EQuesTipoEta)).Length; eta++)
      {
        InsiemeQuestionari insEta = new InsiemeQuestionari();

        insEta.Value = (EQuesTipoEta)eta;
        insEta.Titolo = CQuestionario.EtaToDescrizione((EQuesTipoEta)eta);
        ret.Add(insEta);
      }
      ret[(int)EQuesTipoEta.indefinito].UndefSet = true;;

      // distribuisco i questionari nella struttura
      foreach(CQuestionario ques in dominio)
      {
        // An age whose integer value is not a position created above makes the list indexer throw
        // ArgumentOutOfRangeException.
        ret[(int)ques.Eta].Add(ques);
      }

      return ret;
    }
  }
}
