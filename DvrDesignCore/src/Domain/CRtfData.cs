/*
 * Holds a block of RTF text and a title attached to one document node, as a persistent domain
 * object with an integer ID.
 */
using System;
using mivatix.ActDoc.Core;
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain
{
  /// <summary>
  /// Salva un testo in formato RTF associato ad una sezione del documento.
  /// </summary>
  public class CRtfData : DomainObject<Int32>
  {
    #region Campi
    private String m_rtfData;
    private String m_titolo;
    private CActiveDocNode m_nodo;
    #endregion

    #region ctor
    protected CRtfData()
    {
      // Per NHibernate
    }

    public CRtfData(CActiveDocNode n)
    {
      Nodo = n;
    }

    /// <summary>
    /// The finalizer only drops the reference to the text and releases nothing else.
    /// </summary>
    ~CRtfData()
    {
      m_rtfData = null;
    }

    public CRtfData(CActiveDocNode n, String titolo, String testo)
      : this(n)
    {
      Titolo = titolo;
      RtfData = testo;
    }
    #endregion

    #region Proprietà
    public CActiveDocNode Nodo
    {
      get { return m_nodo; }
      set { m_nodo = value; }
    }

    public String RtfData
    {
      get { return m_rtfData; }
      set { m_rtfData = value; }
    }

    public String Titolo
    {
      get { return m_titolo; }
      set { m_titolo = value; }
    }
    #endregion

    #region Interfaccia DomainObject<Int32>
    public override Int32 GetHashCode()
    {
      // Hashes the concrete type name joined to the ID, for example "...CRtfData|5". Objects of
      // one type with the same ID therefore share a hash, and title or text edits do not change
      // it.
      String s = this.GetType().FullName + "|" + ID;
      return s.GetHashCode();
    }
    #endregion
  }
}
