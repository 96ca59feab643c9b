/*
 * Builds a merged list of protective equipment from every risk-factor container in the document
 * tree and checks the section during document inspection. ElencoDpi runs CalcolaDPI on every read,
 * which walks recursively from Parent through ScanDpi. Entries with the same Dpi.ID are merged,
 * and their Quando texts are gathered as SEP-delimited segments. CalcolaDPI then turns those
 * segments into line-separated text. OnInspect reads that list and the RTF intro to raise alerts.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using DvrDesign.Core.DomainDB;
using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain
{
  [Serializable()]
  public class CDvrDPI : CDvrParRtf
  {
    #region Costanti statiche
    public const string TITOLO = "Dispositivi di Protezione Individuale";
    #endregion

    #region Costruttori
    public CDvrDPI() { }
    public CDvrDPI(string titolo)
      : base(titolo) { }
    #region Deserializzazione
    public CDvrDPI(SerializationInfo info, StreamingContext ctxt)
      : base(info, ctxt) {
    }
    #endregion
    #endregion

    #region Calcolo lista dpi
    /// <summary>
    /// Wraps every Quando segment on both sides while scanning, so duplicate checks can match whole
    /// segments.
    /// </summary>
    private const char SEP = 'ç';
    /// <summary>
    /// Starts at Parent, so containers in sibling sections are scanned too. Example: segments
    /// "çtaglioçurtiç" are trimmed to "taglioçurti" and end as "taglio\r\nurti". A lone "ç", left
    /// by an empty Quando, becomes "".
    /// </summary>
    private List<CDpiRischio> CalcolaDPI() {
      CActiveDocNode root = Parent;
      List<CDpiRischio> elenco = new List<CDpiRischio>();
      ScanDpi(root, elenco);
      foreach (CDpiRischio dpiRischio in elenco) {
        dpiRischio.Quando = dpiRischio.Quando.Trim(new char[] { SEP });
        dpiRischio.Quando = dpiRischio.Quando.Replace(SEP.ToString(), "\r\n");
      }
      return elenco;
    }
    private void ScanDpi(CActiveDocNode nodo, List<CDpiRischio> listaDpi) {
      if (nodo is CDvrFattoreRischioContainer) {
        CDvrFattoreRischioContainer dvrFattoreContainer = nodo as CDvrFattoreRischioContainer;
        foreach (CRischio rischio in dvrFattoreContainer.Fattore.Rischi) {
          foreach (CDpiRischio dpiRischio in rischio.DPIList) {
            CDpiRischio toMerge = DpiFind(listaDpi, dpiRischio);
            if (toMerge != null) {
              string quando = "";
              if (!string.IsNullOrEmpty(dpiRischio.Quando)) {
                quando = dpiRischio.Quando.Trim();
              }
              // The case-insensitive search for "ç"+text+"ç" keeps repeats out. With "çtaglioç"
              // stored, "Taglio" is skipped and "urti" gives "çtaglioçurtiç".
              if (quando.Length > 0 && toMerge.Quando.ToLower().IndexOf(SEP + quando.ToLower() + SEP) < 0) {
                toMerge.Quando = toMerge.Quando + quando + SEP;
              }
            } else {
              // Quando edits are made on the object returned by Clone. An empty Quando is stored
              // as just SEP so later appends stay delimited.
              CDpiRischio x = dpiRischio.Clone();
              if (string.IsNullOrEmpty(x.Quando)) {
                x.Quando = SEP.ToString();
              } else {
                x.Quando = SEP + x.Quando + SEP;
              }
              listaDpi.Add(x);
            }
          }
        }
      }
      foreach (CActiveDocNode child in nodo.Nodi) {
        ScanDpi(child, listaDpi);
      }
    }

    /// <summary>
    /// Matches only on Dpi.ID and returns the first hit, or null if none.
    /// </summary>
    private CDpiRischio DpiFind(List<CDpiRischio> dpiList, CDpiRischio dpiRischio) {
      foreach (CDpiRischio d in dpiList) {
        if (d.Dpi.ID == dpiRischio.Dpi.ID) {
          return d;
        }
      }
      return null;
    }
    #endregion

    #region Proprieta'
    /// <summary>
    /// Not cached: each read rescans the tree and builds new merged objects.
    /// </summary>
    public List<CDpiRischio> ElencoDpi {
      get { return CalcolaDPI(); }
    }
    #endregion

    #region Add-ins support
    public static new System.Drawing.Image SmallImage {
      get { return CActiveDocNode.GetImage(typeof(CDvrDPI), EImageFormat.img16); }
    }
    public static string ClassDescr {
      get { return TITOLO; }
    }
    #endregion
    #region Ispezione stato del documento
    /// <summary>
    /// Ispezione stato del documento
    /// </summary>
    protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder) {
      alertOnFolder = false;

      // Controllo esistenza testo introduttivo
      if (RtfIsEmpty(RtfData)) {
        alerts.Add(new CAlert(EAlertCodes.DocRtfEmpty, "Manca testo introduttivo in [" + Titolo + "]"
          , this, "Il testo introduttivo del paragrafo [" + Titolo + "] risulta non inserito."));
      }

      List<CDpiRischio> dpiList = ElencoDpi;
      if (dpiList.Count == 0) {
        alerts.Add(new CAlert(EAlertCodes.DpiNotFound, "Nessun DPI previsto", this
          , "Si segnala che non risulta prescritto alcun dispositivo di protezione individuale."));
      }
    }
    #endregion
  }
}
