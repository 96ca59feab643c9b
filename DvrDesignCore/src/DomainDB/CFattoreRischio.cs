/*
 * Models a risk factor record: code, title, category and flags, together with its risks, images,
 * improvement measures and the links that place it in sectors. Sector membership is kept on both
 * sides. LinkToSettore and RemoveSettoreLink update the factor's SettoriLink and the sector's own
 * link list together, and removing a link also drops risks that no longer belong to any sector.
 * Ordering uses a global Posizione, replaced inside a sector by that link's position.
 * Serialization writes and reads the scalar fields, risks and images in a fixed order under
 * version 1, and after reading it points each risk and image back to this factor.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.Serialization;
using mivatix.ActDoc.Core;
using ProjectBase.Utils;
using DMSoft.ObjectRepository.Interf;
using SerializationReader = DMSoft.ObjectRepository.Interf.SerializationReader;
using SerializationWriter = DMSoft.ObjectRepository.Interf.SerializationWriter;

namespace DvrDesign.Core.DomainDB
{
  /// <summary>
  /// Costituisce un fattore di rischio della valutazione.
  /// </summary>
  [Serializable]
  public class CFattoreRischio : DomainObject<Int32>, IStoreableObject, ISerializable
  {
    #region Proprietà
    private String m_codice;
    public String Codice
    {
      get { return m_codice; }
      set { m_codice = value; }
    }

    private String m_titolo;
    public String Titolo
    {
      get { return m_titolo; }
      // Null or empty values are ignored and the previous title stays. The parameterized
      // constructor writes the field directly, so it is not subject to this check.
      set { if (!String.IsNullOrEmpty(value)) m_titolo = value; }
    }

    private String m_descrizione;
    public String Descrizione
    {
      get { return m_descrizione; }
      set { m_descrizione = value; }
    }

    private Boolean m_isGroup;
    /// <summary>
    ///  esclude l'utilizzo di questa voce nella valutazione, serve per gruppi di fattori rischio
    /// </summary>
    public Boolean IsGroup
    {
      get { return m_isGroup; }
      set { m_isGroup = value; }
    }

    int m_posizione;
    /// <summary>
    /// contiene la posizione generale del fattore nella monumentale lista del database
    /// </summary>
    public int Posizione
    {
      get { return m_posizione; }
      set { m_posizione = value; }
    }

    /// <summary>
    /// Restiuisce la potizione in database del fattore rischio
    /// con comportamento diverso nei diversi settori
    /// </summary>
    public int PosizioneInSettore(CSettore settore)
    {
      // The link's position for that sector takes precedence, and a factor not linked to the
      // sector falls back to its global Posizione.
      foreach (CFattoreRischioLink l in SettoriLink)
      {
        // Sectors are matched by ID, not by reference, so separate instances of the same stored
        // sector match.
        if (l.Settore.ID == settore.ID)
        {
          return l.Posizione;
        }
      }
      return Posizione;
    }

    private IList<CFattoreRischioLink> m_settoriLink = new List<CFattoreRischioLink>();
    public IList<CFattoreRischioLink> SettoriLink
    {
      get { return m_settoriLink; }
      set { m_settoriLink = value; }
    }

    public List<CSettore> Settori
    {
      get
      {
      // Builds a new list on each read, so adding to it does not link the factor to a sector.
      List<CSettore> settori = new List<CSettore>();
      foreach (CFattoreRischioLink l in SettoriLink)
      {
       settori.Add(l.Settore);
      }
      return settori;
      }
    }

    public CFattoreRischioLink LinkToSettore(CSettore s)
    {
      // Returns null when the factor already belongs to the sector, which lets callers tell
      // whether a link was created.
      CFattoreRischioLink link = null;

      // solo se non è già associato
      if (!BelongTo(s))
      {
        link = new CFattoreRischioLink(s, this);
        // The position is the sector's link count before the add, which places the factor last. A
        // sector with 4 factors gives position 4.
        link.Posizione = link.Settore.FattoriRischioLink.Count;
        // Both lists receive the same link object, so the sector and the factor stay consistent.
        link.Settore.FattoriRischioLink.Add(link);
        SettoriLink.Add(link);
      }
      return link;
    }

    public string ElencoSettori
    {
      get
      {
        // Joins sector names with "; ", for example "A; B". With no links the result is an empty
        // string.
        String val = "";
        foreach (CFattoreRischioLink link in SettoriLink)
        {
          if (val.Length > 0)
            val += "; ";
          val += link.Settore.Nome;
        }
        return val;
      }
    }

    public bool BelongTo(CSettore settore)
    {
      foreach (CFattoreRischioLink link in SettoriLink)
      {
        if (link.Settore.ID == settore.ID)
          return true;
      }
      return false;
    }

    public void RemoveSettoreLink(CSettore settore)
    {
      // Walks the risks backwards so that RemoveAt does not shift items that have not been visited
      // yet.
      for (int i = Rischi.Count - 1; i >= 0; i--)
      {
        CRischio r = Rischi[i];
        r.RemoveSettoreLink(settore);
        if (r.SettoriLink.Count == 0)
          // se il rischio aveva implicitamente solo un link per il settore 
          // che sta andando ad essere cancellato cancello anche il rischio a livello di database
          Rischi.RemoveAt(i);
      }
      // Removes only the first link to the sector. The break leaves the foreach before the
      // modified list is enumerated again, which would otherwise throw.
      foreach (CFattoreRischioLink link in SettoriLink)
      {
        if (link.Settore.ID == settore.ID)
        {
          link.Settore.RemoveFattoreLink(this);
          SettoriLink.Remove(link);
          break;
        }
      }
    }

    private IList<CFattoreRischioChiaveValore> m_chiaviRicerca = new List<CFattoreRischioChiaveValore>();
    public IList<CFattoreRischioChiaveValore> ChiaviRicerca
    {
      get { return m_chiaviRicerca; }
      protected set { m_chiaviRicerca = value; }
    }

    private IList<CRischio> m_rischi = new List<CRischio>();
    public IList<CRischio> Rischi
    {
      get { return m_rischi; }
      set { m_rischi = value; }
    }

    public List<CRischio> GetRischiPropri(CSettore settore, List<CRischio> rischi)
    {
      // Filters the caller's list rather than Rischi, keeping risks whose factor has this ID, and
      // then lets the sector order them with its temporary sort.
      List<CRischio> l = new List<CRischio>();
      foreach (CRischio r in rischi)
      {
        if (r.FattoreRischio.ID == this.ID)
          l.Add(r);
      }
      settore.SortRischiTemp(l);
      return l;
    }

    public List<CRischio> GetRischiDiSettore(CSettore settore)
    {
      // Starts from the factor's own risks, keeps those linked to the sector's ID and applies the
      // sector's regular sort.
      List<CRischio> l = new List<CRischio>();
      foreach (CRischio r in Rischi)
      {
        if (r.IsLinkedToSettore(settore.ID))
          l.Add(r);
      }
      settore.SortRischi(l);
      return l;
    }

    public Boolean CollegatoAlSettore(CSettore settore)
    {
      foreach (CFattoreRischioLink l in SettoriLink)
      {
        if (l.Settore.ID == settore.ID)
          return true;
      }
      return false;
    }

    public List<CRischio> RischiPrimari
    {
      get
      {
        List<CRischio> l_ret = new List<CRischio>();
        foreach (CRischio r in Rischi)
          if (r.Primario)
            l_ret.Add(r);
        return l_ret;
      }
    }

    private ECategoriaFattoreRischio m_categoria;
    public ECategoriaFattoreRischio Categoria
    {
      get { return m_categoria; }
      set { m_categoria = value; }
    }

    public String CategoriaAsString
    {
      get
      {
        // Both undef and any unlisted value are shown as four dashes.
        switch (Categoria)
        {
          case ECategoriaFattoreRischio.sicurezza:
            return "sicurezza";
          case ECategoriaFattoreRischio.salute:
            return "salute";
          case ECategoriaFattoreRischio.undef:
            return "----";
          default:
            return "----";
        }
      }
    }

    private IList<CFattoreRischioImg> m_immagini = new List<CFattoreRischioImg>();
    public IList<CFattoreRischioImg> Immagini
    {
      get { return m_immagini; }
      set { m_immagini = value; }
    }

    private CActiveDocNode m_dvrFattore;
    public CActiveDocNode ItsDvrNode
    {
      get { return m_dvrFattore; }
      set { m_dvrFattore = value; }
    }

    /// vado a restituire un elenco di dpi associati ai rischi del fattore di rischio
    public List<CDpi> GetDpi()
    {
      // Gathers the DPI from every link of every risk and adds each one once, as decided by
      // Contains.
      List<CDpi> dpi = new List<CDpi>();
      foreach (CRischio rischio in Rischi)
      {
        foreach (CDpiRischio link in rischio.DPIList)
        {
          if (!dpi.Contains(link.Dpi))
            dpi.Add(link.Dpi);
        }
      }
      return dpi;
    }

    private Boolean m_isLocked;
    public Boolean IsLocked
    {
      get { return m_isLocked; }
      set { m_isLocked = value; }
    }

    /// Indica se il dato RISCHIO √® stato documentato o meno.
    /// L'informazione non vale per singolo fattore, ma per tutto il rischio.
    public virtual bool Validato
    {
      // The factor counts as validated exactly when it is locked.
      get { return IsLocked; }
    }

    bool m_OnDbOnlyMPP;
    public bool OnDbOnlyMPP
    {
      get { return m_OnDbOnlyMPP; }
      set { m_OnDbOnlyMPP = value; }
    }

    #region Campi
    private Boolean m_generico;
    #endregion

    #region Proprietà
    public Boolean Generico
    {
      get { return m_generico; }
      set { m_generico = value; }
    }

    public String GenericoAsString
    {
      get
      {
        if (Generico == false)
          return "NON GENERICO";
        else
          return "GENERICO";
      }
    }

    int m_posizioneTemp;
    public int PosizioneTemp
    {
      get { return m_posizioneTemp; }
      set { m_posizioneTemp = value; }
    }
    #endregion

    private IList<CVoceProgrammaMisureFattore> m_misureMiglioramento = new List<CVoceProgrammaMisureFattore>();
    public IList<CVoceProgrammaMisureFattore> MisureMiglioramento
    {
      get { return m_misureMiglioramento; }
      set { m_misureMiglioramento = value; }
    }

    // proprietà utilizzata per il retrieve dei dati in contesto ClientServer quando
    // il documento è stato modificato.
    Nullable<int> m_itsOwnerNodeId = new Nullable<int>();
    /// <summary>
    /// se definita è l'id del CActiveDocNode a cui è appartengono dati di questo fattore di rischio.
    /// </summary>
    public Nullable<int> ItsOwnerNodeId
    {
      get { return m_itsOwnerNodeId; }
      set
      {
        // A value of 0 fails the assertion, while null or any non-zero ID passes.
        Trace.Assert(value.GetValueOrDefault() != 0 || !value.HasValue);
        m_itsOwnerNodeId = value;
      }
    }
    #endregion

    #region ctor
    public CFattoreRischio()
    {}

    public CFattoreRischio(String codice, String titolo, ECategoriaFattoreRischio categoria)
    {
      m_codice = codice;
      m_titolo = titolo;
      Categoria = categoria;
    }
    #endregion

    #region clone and copy
    virtual public CFattoreRischio Clone(bool deepCopy)
    {
      // Creates a new instance and fills it through CopyFrom, so an override of CopyFrom decides
      // what a clone contains.
      CFattoreRischio r = new CFattoreRischio();
      r.CopyFrom(this, deepCopy);
      return r;
    }

    virtual public void CopyFrom(CFattoreRischio f, bool deepcopy)
    {
      // Copies only these scalar fields, so the target keeps its own ID, links, risks, images and
      // measures. An empty source title leaves the target's title unchanged, because of the Titolo
      // setter.
      Codice = f.Codice;
      Titolo = f.Titolo;
      Descrizione = f.Descrizione;
      IsGroup = f.IsGroup;
      Categoria = f.Categoria;
      OnDbOnlyMPP = f.OnDbOnlyMPP;
    }
    #endregion

    #region DomainObject<Int32>
    public override Int32 GetHashCode()
    {
      // The hash depends on code and title, so changing either one while the object is in a hashed
      // collection moves it to another bucket.
      String s = this.GetType().FullName + "|" + Codice + "|" + Titolo;
      return s.GetHashCode();
    }
    #endregion

    #region Funzioni ausiliare

    public static Int32 FattoriComparison(CFattoreRischio x, CFattoreRischio y)
    {
      // Orders by Posizione and then by title, ignoring case. Two factors at position 2 titled "b"
      // and "A" sort with "A" first.
      if (x.Posizione < y.Posizione)
        return -1;
      else if (x.Posizione > y.Posizione)
        return 1;

      return String.Compare(x.Titolo, y.Titolo, true);
    }
    #endregion

    public CFattoreRischio(SerializationInfo info, StreamingContext ctxt)
    {
      int version;

      SerializationReader sr = SerializationReader.GetReader(info, this, out version);

      // Only version 1 is read, and other versions leave the object with its defaults.
      if (version == 1)
      {
        GetBaseDataFromReader(sr);
      }
    }

    #region serializzazione

    protected void GetBaseDataFromReader(DMSoft.ObjectRepository.Interf.SerializationReader sr)
    {
      // The reading order must mirror SetBaseDataToWriter exactly, because the fields are read by
      // position.
      Categoria = (ECategoriaFattoreRischio) sr.ReadInt32();
      Codice = sr.ReadString();
      Titolo = sr.ReadString();
      Descrizione = sr.ReadString();
      IsGroup = sr.ReadBoolean();
      OnDbOnlyMPP = sr.ReadBoolean();
      Rischi = sr.ReadList<CRischio>();
      // Deserialized risks do not know their factor until this loop sets it, and the images get
      // the same treatment below.
      foreach (CRischio r in Rischi)
        r.FattoreRischio = this;
      Immagini = sr.ReadList<CFattoreRischioImg>();
      foreach (CFattoreRischioImg img in Immagini)
        img.Fattore = this;
    }

    protected void SetBaseDataToWriter(DMSoft.ObjectRepository.Interf.SerializationWriter sw)
    {
      sw.Write((Int32)Categoria);
      sw.Write(Codice);
      sw.Write(Titolo);
      sw.Write(Descrizione);
      sw.Write(IsGroup);
      sw.Write(OnDbOnlyMPP);
      // Renumbers the risks 0, 1, 2 and so on in list order before writing, so the stored
      // positions follow the written order.
      RefreshRischiPosizione();
      sw.Write<CRischio>(Rischi);
      sw.Write<CFattoreRischioImg>(Immagini);
    }

    protected void RefreshRischiPosizione()
    {
      Int32 posizione = 0;
      foreach (CRischio r in Rischi)
      {
        r.Posizione = posizione;
        posizione++;
      }
    }

    virtual public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      SerializationWriter sw = SerializationWriter.GetWriter(this);

      SetBaseDataToWriter(sw);

      sw.AddToInfo(info);
    }
    #endregion

    #region serializzazione
    /// <summary>
    /// Exposes the domain ID under the name the storage interface uses.
    /// </summary>
    public int ItsId
    { get { return ID; } set { ID = value; } }

    virtual public int Version
    {
      // Matches the only version the deserialization constructor accepts.
      get { return 1; }
    }

    virtual public string DefaultName
    {
      get { return Titolo; }
    }
    #endregion
  }
}
