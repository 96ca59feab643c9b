/*
 * Defines the abstract base for risk-factor paragraphs and a composite factor that groups child
 * factor nodes under one introductory RTF text. The composite filters its Nodi children into fresh
 * typed lists on every read, and it accepts database nodes only when they are attrezzatura factors
 * of its own category. It writes title, text, element name, category and children in a fixed order
 * that its deserializing constructor reads back in the same order. During inspection it raises
 * alerts for a missing introductory text or an element list that is empty without being declared
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Diagnostics;
using DMSoft.ObjectRepository.Interf;
using DvrDesign.Core.DomainDB;
using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain
{
  #region CDvrFattoreRischio

  /// <summary>
  /// Classe base per tutte le derivazioni di fattori di rischio vere e proprie
  /// </summary>
  public abstract class CDvrFattoreRischio : CDvrParRtf
  {
    #region constructors ---------------------------------
    /// <summary>
    /// Parameterless constructor; the base sets up the single RTF slot, so RtfData can be read and
    /// written straight away.
    /// </summary>
    public CDvrFattoreRischio() { }
    public CDvrFattoreRischio(string titolo)
      : base(titolo) { }
    #endregion

    #region public definitions
    // public keyword => can be accessed cross-assembly
    public Image ImgSoloMPP16 { get { return NodeImages.FattoreSoloMPP_16; } }
    #endregion
  }

  #endregion

  #region CDvrAttivitaFattoreRischioComposto
  /// <summary>
  /// rappresenta un fattore di rischio composto
  /// </summary>
  [Serializable()]
  public class CDvrAttivitaFattoreRischioComposto : CDvrFattoreRischio
  {
    #region constructors ---------------------------------
    public CDvrAttivitaFattoreRischioComposto() { }
    public CDvrAttivitaFattoreRischioComposto(string titolo, ECategoriaFattoreRischio cat)
      : base(titolo) { CategoriaFattori = cat; }
    #endregion
    
    private string m_nomeElementi;
    public string NomeElementi
    {
      get { return m_nomeElementi; }
      set { m_nomeElementi = value; }
    }

    /// <summary>
    /// Marks the lack of elements as intended; OnInspect reads it to choose the empty-text alert
    /// code and to skip the empty-list alert.
    /// </summary>
    private bool m_elementiAssenti;
    public bool ElementiAssenti
    {
      get { return m_elementiAssenti; }
      set { m_elementiAssenti = value; }
    }

    /// <summary>
    /// Builds a new list on each read, keeping only the CDvrFattoreRischio children of Nodi;
    /// changing the returned list does not change Nodi.
    /// </summary>
    public List<CDvrFattoreRischio> Elementi
    {
      get
      {
        List<CDvrFattoreRischio> elems = new List<CDvrFattoreRischio>();
        foreach (CActiveDocNode nd in Nodi)
        {
          if (nd is CDvrFattoreRischio)
            elems.Add(nd as CDvrFattoreRischio);
        }
        return elems;
      }
    }

    public List<CActiveDocNode> ElementiConParagrafi
    {
      get
      {
        List<CActiveDocNode> elems = new List<CActiveDocNode>();
        foreach (CActiveDocNode nd in Nodi)
        {
          // Every CDvrFattoreRischio is also a CDvrParRtf, so this keeps every paragraph child,
          // factors and plain paragraphs alike, in Nodi order.
          if (nd is CDvrFattoreRischio || nd is CDvrParRtf)
            elems.Add(nd);
        }
        return elems;
      }
    }

    private ECategoriaFattoreRischio m_categoria;
    public ECategoriaFattoreRischio CategoriaFattori
    {
      get { return m_categoria; }
      set { m_categoria = value; }
    }

    public override bool AcceptFromDb(CActiveDocNode dbNodo)
    {
      // Rejects any node that is not an attrezzatura factor, then accepts it only when its
      // factor's category equals CategoriaFattori, so each composite takes factors of its own
      // category.
      Trace.Assert(dbNodo is DbNodoBase);
      if (!(dbNodo is DbFattoreRischioAttrezzatura)) return false;
      if ((dbNodo as DbFattoreRischio).Fattore.Categoria != this.CategoriaFattori) return false;
      return true;
    }

    protected override bool _CanPasteFromClipboard(CActiveDocNode nodeOnClipboard)
    {
      // An activity factor wrapping an attrezzatura factor may be pasted even into a locked
      // composite; any other node needs the composite unlocked and the base rule to agree.
      if (nodeOnClipboard is CDvrAttivitaFattoreRischio && (nodeOnClipboard as CDvrAttivitaFattoreRischio).Fattore is CFattoreRischioAttivitaAttrezzatura)
        return true;
      return !this.IsLocked && base._CanPasteFromClipboard(nodeOnClipboard);
    }

    #region costruttore per la deserializzazione
    /// <summary>
    /// Costruttore per la de-serializzazione
    /// </summary>
    /// <param name="info">informazioni serializzate</param>
    /// <param name="ctxt">contesto</param>
    public CDvrAttivitaFattoreRischioComposto(SerializationInfo info, StreamingContext ctxt)
      : base("")
    {
      int version;
      SerializationReader reader = SerializationReader.GetReader(info, this, out version);

      // Fields are read in exactly the order GetObjectData writes them; any version other than 1
      // asserts in debug builds and leaves the object with constructor defaults.
      switch (version)
      {
        case 1:
          Titolo = reader.ReadString();
          RtfData = reader.ReadObject() as StringBuilder;
          NomeElementi = reader.ReadString();
          CategoriaFattori = (ECategoriaFattoreRischio)reader.ReadInt32();
          Nodi = reader.ReadList<CActiveDocNode>();
          return;
        default:
          Debug.Assert(false);
          break;
      }
    }
    #endregion

    #region interfaccia IStoreableObject
    /// <summary>
    /// Regole di serializzazione
    /// </summary>
    /// <param name="info">informazioni</param>
    /// <param name="context">contesto</param>
    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      SerializationWriter writer = SerializationWriter.GetWriter(this);

      // Write fields
      writer.Write(Titolo);
      writer.WriteObject(RtfData);
      writer.Write(NomeElementi);
      // The category is stored as its int value and cast back on load, so renumbering the enum
      // would change the meaning of saved data.
      writer.Write((int)CategoriaFattori);
      writer.Write(Nodi);

      writer.AddToInfo(info);
    }
    /// <summary>
    /// Must match the case handled in the deserializing constructor's switch.
    /// </summary>
    public override int Version
    {
      get { return 1; }
    }
    public override string DefaultName
    {
      get
      {
        return Titolo;
      }
    }
    #endregion

    /// <summary>
    /// Does not call the base, so the xxxx placeholder check of CDvrParRtf is not run for
    /// composites.
    /// </summary>
    protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
    {
      int originalAlertCount = alerts.Count;
      if (CDvrParRtf.RtfIsEmpty(this.RtfData))
      {
        EAlertCodes cod;
        // With empty text and no elements the code is TESTO_DA_MODIFICARE when ElementiAssenti is
        // set, else PARAGRAFO_INTRODUTTIVO_CHIAVE; with elements it is
        // PARAGRAFO_INTRODUTTIVO_VUOTO.
        if (Elementi.Count == 0)
          cod = ElementiAssenti? EAlertCodes.TESTO_DA_MODIFICARE : EAlertCodes.PARAGRAFO_INTRODUTTIVO_CHIAVE;
        else
          cod = EAlertCodes.PARAGRAFO_INTRODUTTIVO_VUOTO;
        alerts.Add(
              new CAlert(cod,
                  "Manca testo introduttivo in [" + Titolo + "]", this,
                  "Il testo introduttivo del paragrafo [" + Titolo + "] risulta non inserito."));
      }
      // Independent of the text check: empty text, no elements and ElementiAssenti false together
      // yield two alerts.
      if (Elementi.Count == 0 && !ElementiAssenti)
      {
        alerts.Add(
              new CAlert(EAlertCodes.PARAGRAFO_INTRODUTTIVO_CHIAVE,
                  "Elenco elementi vuoto in [" + Titolo + "]", this,
                  "Nessun elemento è stato inserito nel fattore composto [" + Titolo + "]." + Environment.NewLine +
                  "Eventualmente segnalare in modo esplicito l'assenza di elementi.") );
      }
      // True only when this method added at least one alert, measured against the count at entry.
      alertOnFolder = originalAlertCount < alerts.Count;
    }
  }
  #endregion

}
