/*
 * Groups questionnaires into one set per EQuesTipoAnzianitaMansione value, with the set at
 * position i holding value i. Every set is created up front, so empty categories still appear in
 * the result.
 */
using System;
using System.Collections.Generic;

namespace DvrDesign.Core.Domain.Stress
{
  public class CFilterAnzianitaMansione : IFilterBase
  {
    public List<InsiemeQuestionari> Apply(List<CQuestionario> dominio)
    {
      List<InsiemeQuestionari> ret = new List<InsiemeQuestionari>(Enum.GetValues(typeof(EQuesTipoAnzianitaMansione)).Length);

      // preparo la struttura
      for(int anz = 0; anz < Enum.GetValues(typeof(EQuesTipoAnzianitaMansione)).Length; anz++)
      {
        InsiemeQuestionari ins = new InsiemeQuestionari();

        ins.Value = (EQuesTipoAnzianitaMansione)anz;
        ins.Titolo = CQuestionario.AnzianitaMansioneToDescrizione((EQuesTipoAnzianitaMansione)anz);
        ret.Add(ins);
      }
      ret[(int)EQuesTipoAnzianitaMansione.indefinita].UndefSet = true;;

      // distribuisco i questionari nella struttura
      foreach(CQuestionario ques in dominio)
      {
        // The enum's integer value is used as the list index. This works only because the loop
        // above created positions 0 through count minus one.
        ret[(int)ques.AnzianitaMansione].Add(ques);
      }

      return ret;
    }
  }
}
