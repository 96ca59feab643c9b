/*
 * A fixed node of the VRE section that users can neither delete nor move. Its inspection reaches
 * the section through its grandparent and walks every case of every explosion element. It adds
 * alerts for missing process or zone descriptions, a missing zone type or duration on
 * non-negligible cases, and durations that fall outside the range for the chosen zone.
 */
using System;
using System.Text;
using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain.VRE
{
  [Serializable]
  public class CDvrIndividuazioneZoneVRE : CActiveDocNode
  {
    #region constructors ---------------------------------

    /// <summary>
    /// serialization support
    /// </summary>
    public CDvrIndividuazioneZoneVRE() : base() { }
    public CDvrIndividuazioneZoneVRE(string titolo)
      : base(titolo) { }

    #endregion

    /// <summary>
    /// Forzatamente questo nodo non puo' essere cancellato dall'utente
    /// </summary>
    public override bool CanDelete
    {
      get { return false; }
    }

    /// <summary>
    /// Forzatamente questo nodo non puo' essere spostato dall'utente
    /// </summary>
    public override bool CanMove
    {
      get { return false; }
    }

    protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
    {
      base.OnInspect(inspector, alerts, out alertOnFolder);
      // controlli particolari per ogni caso rilevato
      CDvrSezioneVRE sez = Parent.Parent as CDvrSezioneVRE;
      // The grandparent must be a CDvrSezioneVRE; otherwise the cast gives null and this line
      // throws.
      foreach (CElementoEsplosione elemento in sez.RischioEsplosione.Elementi)
      {
        foreach (CCasoEsplosioneVRE caso in elemento.Casi)
        {
          // A null description becomes an empty builder and is reported as missing.
          if (CDvrParRtf.RtfIsEmpty(new StringBuilder(caso.ProcessiInteressati)) ||
            CDvrParRtf.RtfIsEmpty(new StringBuilder(caso.ZonaDescrizione)))
            alerts.Add(new CAlert(EAlertCodes.PARAGRAFO_INTRODUTTIVO_VUOTO,
              "Situazione pericolosa " + caso.Nome + " - Alcune descrizioni per la zona non inserite.",
              this, "Non sono state inserite le descrizioni per i processi interessati o per le zone pericolose." + Environment.NewLine +
              "In '" + Titolo + "' selezionare " + elemento.Nome + " - " + caso.Nome + " e inserire le descrizioni."));
          // Negligible cases are exempt; otherwise an undefined zone or an unset duration is
          // enough for the alert.
          if (!caso.Trascurabile && (caso.Zona == ETipoZona.indefinita || !caso.ZonaDurata.HasValue))
            alerts.Add(new CAlert(EAlertCodes.TESTO_DA_MODIFICARE,
              "Situazione pericolosa " + caso.Nome + " - Parametri della zona (tipo o durata) non inseriti.",
              this, "Non sono state inserite per la situazione pericolosa la tipologia o la durata della zona, necessari per la definizione del Rischio Esplosione." + Environment.NewLine +
              "In '" + Titolo + "'  selezionare " + elemento.Nome + " - " + caso.Nome + " e inserire il tipo della zona e la durata in ore/anno."));
          // Consistency is checked only when both type and duration are set, so one case can
          // collect several alerts.
          if (caso.ZonaDurata.HasValue && caso.Zona != ETipoZona.indefinita)
            if (RilevaIncongruenzaZona(caso.ZonaDurata.Value, caso.Zona))
            alerts.Add(new CAlert(EAlertCodes.PARAGRAFO_INTRODUTTIVO_CHIAVE,
              "Situazione pericolosa " + caso.Nome + " - La durata scelta per la zona non corrisponde alla durata convenzionale.",
              this, "E' stata inserita per la situazione pericolosa una durata della zona (" + caso.ZonaDurata.Value + " ore/anno) non conforme alla durata convenzionale (" + new CZona(caso.Zona).DurataConvenzionale + ")." +
              Environment.NewLine + "In '" + Titolo + "'  selezionare " + elemento.Nome + " - " + caso.Nome + " e modificare il tipo della zona oppure la durata in ore/anno."));
        }
      }

    }

    /// <summary>
    /// True when the duration in hours per year lies outside the range for the zone: Zona_0 with
    /// 500 gives true; Zona_1 with 5 gives true and with 100 false; Zona_2 with 20 gives true.
    /// Unlisted zones give false.
    /// </summary>
    private bool RilevaIncongruenzaZona(int durata, ETipoZona zona)
    {
      switch (zona)
      {
        case ETipoZona.Zona_0:
        case ETipoZona.Zona_20:
          // > 8784 già segnalato in GUI
          if (durata < 1000) { return true; }
          return false;
        case ETipoZona.Zona_1:
        case ETipoZona.Zona_21:
          // <1000 > 10 già segnalato in GUI 
          if (durata < 10 || durata > 1000) { return true; }
          return false;
        case ETipoZona.Zona_2:
        case ETipoZona.Zona_22:
          // < 10 > 0.1 già segnalato in GUI
          if (durata < 0.1 || durata > 10) { return true; }
          return false;
      }
      return false;
    }

  }

}
