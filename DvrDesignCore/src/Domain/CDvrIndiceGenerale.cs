/*
 * Keeps a stored table of contents for the document as a list of CIndexItem snapshots, each
 * holding a section's number, title, current revision and bookmark area as they were when the item
 * was built. The list is persisted as serialized text through IndiceSezioniData and exposed
 * directly through IndiceSezioni. During inspection, IndiceCoerente asks the root CDvr to compute
 * the index the current sections would produce and compares it with the stored list entry by
 * entry. Any mismatch raises a content alert, so the stored index must be rebuilt whenever
 * sections change.
 */
using System;
using System.Collections.Generic;
using mivatix.ActDoc.Core;
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain
{
  public class CDvrIndiceGenerale : CDvrSezione
  {
    public CDvrIndiceGenerale()
      : base("Indice generale", "")
    {
    }

    public CDvrIndiceGenerale(String titolo, int majorNum):
      base(titolo, majorNum)
    { }

    public override bool Inspectable
    {
      get { return true; }
    }

    #region Propriet√† CIndexItem
    #region class CIndexItem
    /// <summary>
    /// Value snapshot of one section. Equality compares all six fields, so a stored item matches a
    /// freshly computed one only if nothing it copied has changed in the section.
    /// </summary>
    public class CIndexItem : IEquatable<CIndexItem>
    {
      // campi
      String m_titolo;
      Int32 m_majorNum;
      Nullable<Int32> m_minorNum;
      String m_revisioneNum;
      DateTime m_revisioneData;
      String m_sezioneBookMarkArea;

      // providers di proprietà
      private CIndexItem() 
      {
      }

      /// <summary>
      /// Copies the section's values at construction time, and later edits to the section do not
      /// reach the item. The revision number and date come from the section's current revision.
      /// </summary>
      public CIndexItem(CDvrSezione sezione)
      {
        m_majorNum = sezione.MajorNum;
        m_minorNum = sezione.MinorNum;
        m_titolo = sezione.Titolo;
        m_revisioneNum = sezione.RevisioneCorrente.RevNumAsString;
        m_revisioneData = sezione.RevisioneCorrente.Data;
        m_sezioneBookMarkArea = sezione.BookMarkArea;
      }

      // proprietà
      public CDvrSezione SezioneGhost
      {
        // Builds a new CDvrSezione from the stored numbers on every read. A null minor number
        // gives a top-level section, and a value such as major 3 with minor 2 gives a subsection.
        get
        {
          if (!m_minorNum.HasValue)
            return new CDvrSezione(m_titolo, m_majorNum);
          else
            return new CDvrSezione(m_titolo, m_majorNum, m_minorNum.Value);
        }
      }

      public String Sezione
      {
        // Creates a throwaway section only to format its number, so the formatting stays the same
        // as for real sections.
        get { return SezioneGhost.Number; }
      }

      public String Titolo
      {
        get { return m_titolo; }
        set { m_titolo = value; }
      }

      public String RevisioneNum
      {
        get { return m_revisioneNum; }
        set { m_revisioneNum = value; }
      }

      public DateTime RevisioneData
      {
        get { return m_revisioneData; }
        set { m_revisioneData = value; }
      }

      public Int32 MajorNum
      {
        get { return m_majorNum; }
        set { m_majorNum = value; }
      }

      public Nullable<Int32> MinorNum
      {
        get { return m_minorNum; }
        set { m_minorNum = value; }
      }

      public String SezioneBookMarkArea
      {
        get { return m_sezioneBookMarkArea; }
        set { m_sezioneBookMarkArea = value; }
      }

      #region IEquatable<CIndexItem>
      // se hai implementato Equals(object), sei vincolato dal contratto a eseguire l'override di GetHashCode
      public bool Equals(CIndexItem cIndexItem)
      {
        if (cIndexItem == null)
          return false;

        // Object.Equals treats two null titles as equal, so missing values match instead of
        // failing the comparison.
        if (!Object.Equals(m_titolo, cIndexItem.m_titolo))
          return false;

        if (m_majorNum != cIndexItem.m_majorNum)
          return false;

        // Nullable values compare by value, and two empty minor numbers count as equal.
        if (!Object.Equals(m_minorNum, cIndexItem.m_minorNum))
          return false;

        if (!Object.Equals(m_revisioneNum, cIndexItem.m_revisioneNum))
          return false;

        if (!Object.Equals(m_revisioneData, cIndexItem.m_revisioneData))
          return false;

        if (!Object.Equals(m_sezioneBookMarkArea, cIndexItem.m_sezioneBookMarkArea))
          return false;

        return true;
      }

      public override bool Equals(object obj)
      {
        if (Object.ReferenceEquals(this, obj))
          return true;

        return Equals(obj as CIndexItem);
      }

      public override int GetHashCode()
      {
        // Combines the fields with a multiplier of 29, and overflow wraps in the default unchecked
        // context. The bookmark area is not hashed, but items that are Equal still get equal
        // hashes.
        Int32 hash = m_titolo != null ? m_titolo.GetHashCode() : 0;
        hash = 29 * hash + m_majorNum;
        hash = 29 * hash + m_minorNum.GetHashCode();
        hash = 29 * hash + (m_revisioneNum != null ? m_revisioneNum.GetHashCode() : 0);
        hash = 29 * hash + m_revisioneData.GetHashCode();
        return hash;
      }
      #endregion
    }
    #endregion

    #region Provider di proprietà
    private String IndiceSezioniData
    {
      get
      {
        // Serializes the whole list and passes CIndexItem as a known type, so the serializer can
        // handle the list's elements.
        return CSerializer.Serialize(m_indiceGenerale, new Type[] { typeof(CIndexItem) });
      }
      set
      {
        // Null or empty text gives an empty list rather than null, so IndiceSezioni can be
        // enumerated right after loading.
        if (!String.IsNullOrEmpty(value))
          m_indiceGenerale = CSerializer.Deserialize<List<CIndexItem>>(value);
        else
          m_indiceGenerale = new List<CIndexItem>();
      }
    }
    #endregion

    public List<CIndexItem> IndiceSezioni
    {
      get { return m_indiceGenerale; }
      set { m_indiceGenerale = value; }
    }
    #endregion

    #region campi
    List<CIndexItem> m_indiceGenerale = new List<CIndexItem>();
    #endregion

    #region Propriet√† base

    public override bool CanMove
    {
      get { return false; }
    }

    /// <summary>
    /// Runs the base checks first, which assigns alertOnFolder, and then adds the index alert to
    /// the same collection.
    /// </summary>
    protected override void OnInspect(CInspector inspector, CAlertCollection alerts, 
      out bool alertOnFolder)
    {
      base.OnInspect(inspector, alerts, out alertOnFolder);
      /// controlla il contenuto dell'indice generale
      if (!IndiceCoerente)
      {
        CAlert alert = new CAlert(EAlertCodes.ContentError,
          "Indice non coerente", this,
          "L'indice non risulta coerente con le sezioni presenti nel documento." + Environment.NewLine +
          "Si consiglia di rigenerare l'indice.");

        alerts.Add(alert);
      }
    }

    public override Boolean Obbligatoria
    {
      get { return true; }
    }

    private bool IndiceCoerente
    {
      get
      {
        // Expects the root node to be the CDvr document, which computes the index the present
        // sections should produce.
        CDvr dvr = this.Root as CDvr;
        List<CIndexItem> elencoSezioniDocumento = dvr.CalcolaIndiceGenerale();

        // A different count means sections were added or removed after the index was built.
        if (elencoSezioniDocumento.Count != IndiceSezioni.Count) return false;

        // The comparison is by position, so the same entries in a different order also count as
        // incoherent.
        for (int i = 0; i < elencoSezioniDocumento.Count; i++)
        {
          CIndexItem itemTeorico = elencoSezioniDocumento[i];
          CIndexItem itemDellIndice = IndiceSezioni[i];
          if (!itemTeorico.Equals(itemDellIndice))
            return false;
        }

        return true;
      }
    }

    #endregion
  }
}
