/*
 * Groups questionnaires by the activity each one currently performs. The constructor builds an
 * id-to-title table once. Apply puts each questionnaire in a group for its id, creating the group
 * the first time that id is seen, and returns the groups in Hashtable key order, which is not
 * sorted.
 */
using System.Collections.Generic;
using ProjectBase.Utils;
using System.Collections;

namespace DvrDesign.Core.Domain.Stress
{
  public class CFilterAttivitaLav : IFilterBase
  {
    private Hashtable m_idToNome;
    private const int UNDEF_ID = -1;

    public CFilterAttivitaLav(List<CDvrAttivita> attivita)
    {
      m_idToNome = new Hashtable();
      foreach(CDvrAttivita att in attivita)
      {
        // Hashtable.Add throws ArgumentException if two activities share an ID.
        m_idToNome.Add(att.ID, att.Titolo);
      }

      m_idToNome[UNDEF_ID] = "indefinito";
    }

    public List<InsiemeQuestionari> Apply(List<CQuestionario> dominio)
    {
      Hashtable ht = new Hashtable();
      foreach(CQuestionario ques in dominio)
      {
        int id = ques.IdAttLavAttualmenteSvolta.HasValue ? ques.IdAttLavAttualmenteSvolta.Value :
                                                           UNDEF_ID;
        // A null id, or an id with no title in the table, goes to the -1 group titled
        // "indefinito".
        if(m_idToNome[id] == null)
          id = UNDEF_ID;

        InsiemeQuestionari ins = ht[id] as InsiemeQuestionari;

        // creo la classe d'aggregazione se non esiste
        if(ins == null)
        {
          ins = new InsiemeQuestionari();
          // UndefSet comes from whichever questionnaire opens the group. If the first
          // questionnaire in the -1 group has an unknown but non-null id, that group stays
          // unflagged.
          ins.UndefSet = ques.IdAttLavAttualmenteSvolta == null;
          ins.Titolo   = (string)m_idToNome[id];
          ins.Value    = id;
          
          ht[id] = ins;
        }

        ins.Add(ques);
      }

      // metto tutto su una List
      List<InsiemeQuestionari> ret = new List<InsiemeQuestionari>();
      foreach(int key in ht.Keys)
      {
        ret.Add(ht[key] as InsiemeQuestionari);
      }

      return ret;
    }
	
  }
}
