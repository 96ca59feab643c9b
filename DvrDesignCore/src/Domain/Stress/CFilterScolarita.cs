/*
 * Groups questionnaires into one set per EQuesTipoScolarita level, with the set at position i
 * holding value i. Empty levels are kept.
 */
using System;
using System.Collections.Generic;

namespace DvrDesign.Core.Domain.Stress
{
  public class CFilterScolarita : IFilterBase
  {
    public List<InsiemeQuestionari> Apply(List<CQuestionario> dominio)
    {
      List<InsiemeQuestionari> ret = new List<InsiemeQuestionari>(Enum.GetValues(typeof(EQuesTipoScolarita)).Length);

      // preparo la struttura
      for(int scol = 0; scol < Enum.GetValues(typeof(EQuesTipoScolarita)).Length; scol++)
      {
        InsiemeQuestionari ins = new InsiemeQuestionari();

        ins.Value = (EQuesTipoScolarita)scol;
        ins.Titolo = CQuestionario.ScolaritaToDescrizione((EQuesTipoScolarita)scol);
        ret.Add(ins);
      }
      // Only the "indefinito" set is flagged UndefSet. Its integer value must match its list
      // position.
      ret[(int)EQuesTipoScolarita.indefinito].UndefSet = true;;

      // distribuisco i questionari nella struttura
      foreach(CQuestionario ques in dominio)
      {
        ret[(int)ques.Scolarita].Add(ques);
      }

      return ret;
    }
  }
}
