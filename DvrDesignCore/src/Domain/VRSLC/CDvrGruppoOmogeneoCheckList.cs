/*
 * A document node for a homogeneous worker group that holds the group's checklists. From the worst
 * checklist it derives the group's stress risk band and whether a psychologist is needed. A manual
 * si or no setting overrides the automatic answer; other settings use the calculation in
 * CQuestionarioModelloSpisal. OnInspect checks each checklist and compares the computed band with
 * the manual setting, taking the up-to-ten-workers flag from the grandparent node.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using mivatix.ActDoc.Core;
using DvrDesign.Core.Domain.Stress;
 

namespace DvrDesign.Core.Domain.VRSLC
{
  public class CDvrGruppoOmogeneoCheckList : CDvrParRtf
  {
    /// <summary>
    /// IsPsicologoNecessario checks only si and no, so _undef behaves the same as auto.
    /// </summary>
    public enum EPsicologoNecessario
    {
      _undef  = -1,
      auto    = 0,
      si      = 1,
      no      = 2
    }

    public CDvrGruppoOmogeneoCheckList()
    {
    }

    public CDvrGruppoOmogeneoCheckList(string titolo) : base(titolo)
    {
    }

    #region Properties
    public override bool CanDelete
    {
      get { return false; }
    }


    /// <summary>
    /// Returns the img16 icon registered for this node type.
    /// </summary>
    public static Image SmallImage
    {
      get { return CActiveDocNode.GetImage(typeof(CDvrGruppoOmogeneoCheckList), 
                                          EImageFormat.img16); }
    }

    /// <summary>
    /// Starts as an empty list, and OnInspect expects it never to be null.
    /// </summary>
    public IList<CQuestionarioSpisal> Questionari
    {
      get { return m_questionari;  }
      set { m_questionari = value; }
    }

    protected EPsicologoNecessario PsicologoNecessario
    {
      get { return m_psicologoNecessario;  }
      set { m_psicologoNecessario = value; }
    }
    #endregion


    public bool SetPsicologo(EPsicologoNecessario p)
    {
      // Reports whether the value changed. For example, setting si over auto returns true, and
      // setting si again returns false.
      bool ret = p != m_psicologoNecessario;
      m_psicologoNecessario = p;
      return ret;
    }


    public bool IsRichPsicologoManuale
    {
      get
      {
        // True only for the manual settings, never for auto or _undef.
        return(PsicologoNecessario == EPsicologoNecessario.no || PsicologoNecessario == EPsicologoNecessario.si);
      }
    }


    /// <summary>
    /// Uses the list passed in, not the Questionari property, unlike GetRisultatoFinale and
    /// LivelloRischio.
    /// </summary>
    public bool? IsPsicologoNecessario(IList<CQuestionarioSpisal> questionari, bool isFinoA10)
    {
      // ritornano se è necessario richiedere l'aiuto dello psicologo dopo la valutazione automatica, 
      //  false, se non è necessario; true, se è  necessario
      // se ritorna null, la percentuale non è valutabile
      if (PsicologoNecessario == EPsicologoNecessario.no)
        return false;

      if (PsicologoNecessario == EPsicologoNecessario.si)
        return true;

      // calcolo automatico


      bool presentiMolestie;
      CQuestionarioSpisal q = CQuestionarioModelloSpisal.GetWorstCheckList(questionari, out presentiMolestie, isFinoA10);

      // semplificazione GDL: Consideriamo a rischio alto i gruppi omogenei che hanno almeno 1 lavoratore con molestie.
      if (presentiMolestie)
        return true;

      if (q == null)
        return null;
      
      CRisultatoFinaleStressSpisal ris = CQuestionarioModelloSpisal.CalcolaStressLavoroCorrelato(q, isFinoA10);
      // An undefined band counts as not evaluable. Any band other than alto, such as medio,
      // returns false.
      if (ris.Fascia == CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.indefinito)
        return null;

      return ris.Fascia == CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
    }



    /// <summary>
    /// Returns null when no worst checklist is found. presentiMolestie is still set by
    /// GetWorstCheckList.
    /// </summary>
    public CRisultatoFinaleStressSpisal GetRisultatoFinale(out bool presentiMolestie, bool isFinoA10)
    {
      CQuestionarioSpisal worstQuestionario = CQuestionarioModelloSpisal.GetWorstCheckList(Questionari, out presentiMolestie, isFinoA10);
      if(worstQuestionario == null)
        return null;

      return CQuestionarioModelloSpisal.CalcolaStressLavoroCorrelato(worstQuestionario, isFinoA10);
    }


    /// <summary>
    /// Maps a missing final result to indefinito so callers always get a band.
    /// </summary>
    public CRisultatoIndicatoreSpisal.ETipoFasciaSpisal LivelloRischio(bool  isFinoA10)
    {
      // valuta il risultato finale di tutti i questionari associati e ritorna l'indicatoreRischio,
      //  il valore della fascia di rischio

      bool presentiMolestie;

      CRisultatoFinaleStressSpisal risFinale = GetRisultatoFinale(out presentiMolestie, isFinoA10);
      if(risFinale == null)
        return CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.indefinito;

      return risFinale.Fascia;
    }

    #region OnInspect
    protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
    {
      // Records the alert count at the start, so only alerts added here are counted at the end.
      int alertStart = alerts.Count;

      if (Questionari.Count == 0)
      {
        alerts.Add(new CAlert(EAlertCodes.opzioneMancante,
          "Gruppo omogeneo [" + this.Parent.Titolo + "] sprovvisto di checklist.",
          this,
          "Il Gruppo omogeneo [" + this.Parent.Titolo +
                "] risulta sprovvisto di checklist." + Environment.NewLine +
                "E' necessario inserire almeno una checklist per effettuare la " +
                "valutazione del rischio stress lavoro correlato."
               )
        );
      }

      // questa valutazione
      bool isFinoA10 = false;
      // The flag comes from the grandparent node. Any other grandparent type leaves it false.
      if(Parent.Parent is CDvrValGruppiOmogeneiISPESL_SLC)
        isFinoA10 = ((CDvrValGruppiOmogeneiISPESL_SLC)Parent.Parent).Fino10Lavoratori;

      foreach (CQuestionarioSpisal q in Questionari)
      {
        if (q.Compilatori.Count == 0)
        {
          alerts.Add(new CAlert(EAlertCodes.opzioneMancante,
            "Elenco dei compilatori mancante.",
            this,
            "Checklist con nessun compilaptore specificato."));
        }
        if (q.DataCompilazione == null)
        {
          alerts.Add(new CAlert(EAlertCodes.opzioneMancante, 
                      "Data compilazione mancante.", 
                      this,
                      "La checklist compilata da [" + q.CompilatoriAsString + "] non ha data di compilazione."));
        }

        // Each checklist is evaluated on its own here, and a null result is reported as
        // incomplete.
        CRisultatoFinaleStressSpisal risFinale = CQuestionarioModelloSpisal.CalcolaStressLavoroCorrelato(q, isFinoA10);
        if (risFinale == null)
        {
          alerts.Add(new CAlert(EAlertCodes.opzioneMancante,
                                "Checklist non completa.",
                                this,
                      "La checklist compilata da [" + q.CompilatoriAsString + "] non è completa."));
        }
      }

      // Only manual settings are compared with the band. Alto with no warns, while medio or basso
      // with si warns. LivelloRischio recomputes the worst checklist on each call.
      if (LivelloRischio(isFinoA10) == CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto &&
          IsRichPsicologoManuale == true &&
          this.PsicologoNecessario != EPsicologoNecessario.si)
      {
        alerts.Add(new CAlert(EAlertCodes.opzioneMancante, "Valutazione aggiuntiva non prescritta.", this,
          "Nonostante il livello di rischio sia alto, non è stata segnalata la necessità " +
          "di effettuare una valutazione della percezione dello stress dei lavoratori." + Environment.NewLine +
          "Si consiglia di verificare attentamente questa impostazione."));
      }
      else if (LivelloRischio(isFinoA10) == CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio &&
          IsRichPsicologoManuale == true &&
          this.PsicologoNecessario == EPsicologoNecessario.si)
      {
        alerts.Add(new CAlert(EAlertCodes.psicologoNecessario, "Valutazione aggiuntiva prescritta.", this,
          "Nonostante il livello di rischio sia medio, è stata ugualmente segnalata la necessità " +
          "di effettuare una valutazione della percezione dello stress dei lavoratori." + Environment.NewLine +
          "Si consiglia di verificare attentamente questa impostazione."));
      }
      else if (LivelloRischio(isFinoA10) == CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso &&
          IsRichPsicologoManuale == true &&
          this.PsicologoNecessario == EPsicologoNecessario.si)
      {
        // This case uses the risultatoCalcolato code, whereas the medio case uses
        // psicologoNecessario.
        alerts.Add(new CAlert(EAlertCodes.risultatoCalcolato, "Valutazione aggiuntiva prescritta.", this,
          "Nonostante il livello di rischio sia basso, è stata ugualmente segnalata la necessità " +
          "di effettuare una valutazione della percezione dello stress dei lavoratori." + Environment.NewLine +
          "Si consiglia di verificare attentamente questa impostazione."));
      }

      // The folder is flagged only when this method added at least two alerts. For example,
      // starting from 3, a count of 4 gives false and 5 gives true.
      alertOnFolder = (alertStart + 1) < alerts.Count;
    }
    #endregion

    #region Private members
    /// <summary>
    /// Defaults to auto, the enum's zero value, so new groups use the automatic evaluation.
    /// </summary>
    private EPsicologoNecessario m_psicologoNecessario;
    private IList<CQuestionarioSpisal> m_questionari = new List<CQuestionarioSpisal>();
    #endregion
  }


  /// <summary>
  /// Adds no behaviour; only its type distinguishes it from the base node.
  /// </summary>
  public class CDvrGruppoOmogeneoCheckListIspesl : CDvrGruppoOmogeneoCheckList
  {
    public CDvrGruppoOmogeneoCheckListIspesl()
    {
    }

    public CDvrGruppoOmogeneoCheckListIspesl(string titolo) : base(titolo)
    {
    }
  }
}
