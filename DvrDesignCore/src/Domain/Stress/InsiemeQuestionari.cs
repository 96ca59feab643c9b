/*
 * A questionnaire list that also carries the group's title, the key it was grouped by, and a flag
 * marking the group of unspecified answers.
 */
using System.Collections.Generic;

namespace DvrDesign.Core.Domain.Stress
{
  public class InsiemeQuestionari : List<CQuestionario>
  {
    private string m_titolo;
    private object m_value;
    private bool   m_undefSet;

    public object Value
    {
      get { return m_value;  }
      set { m_value = value; }
    }

    public string Titolo
    {
      get { return m_titolo;  }
      set { m_titolo = value; }
    }
    
    public bool UndefSet
    {
      get { return m_undefSet;  }
      set { m_undefSet = value; }
    }
  }
}
