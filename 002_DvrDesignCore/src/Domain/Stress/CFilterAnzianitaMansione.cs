using System;
using System.Collections.Generic;

namespace DvrDesign.Core.Domain.Stress
{
  public class CFilterAnzianitaMansione : IFilterBase
  {
    public List<InsiemeQuestionari> Apply(List<CQuestionario> dominio)
    {
      // Bucket index equals the seniority enum value, so that enum must run 0..n-1 with no gaps.
      List<InsiemeQuestionari> ret = new List<InsiemeQuestionari>(Enum.GetValues(typeof(EQuesTipoAnzianitaMansione)).Length);

      // preparo la struttura
      for(int eta = 0; eta < Enum.GetValues(typeof(EQuesTipoAnzianitaMansione)).Length; eta++)
      {
        InsiemeQuestionari insEta = new InsiemeQuestionari();

        insEta.Value = (EQuesTipoAnzianitaMansione)eta;
        insEta.Titolo = CQuestionario.AnzianitaMansioneToDescrizione((EQuesTipoAnzianitaMansione)eta);
        ret.Add(insEta);
      }
      // Bucket 0 is treated as the unstated-seniority bucket.
      ret[0].UndefSet = true;;

      // distribuisco i questionari nella struttura
      foreach(CQuestionario ques in dominio)
      {
        // A value outside the enum range throws out of range.
        ret[(int)ques.AnzianitaMansione].Add(ques);
      }

      return ret;
    }
  }
}
