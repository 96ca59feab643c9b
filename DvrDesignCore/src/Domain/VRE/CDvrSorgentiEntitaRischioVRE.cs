/*
 * Checks, during document inspection, that every non-negligible hazardous situation in the
 * explosion-risk section has the data needed to assess it. OnInspect reads the section two levels
 * above this node and walks each element and each of its cases twice. The first pass warns when no
 * ignition source is selected, and the second warns when any damage parameter is undefined. A case
 * can therefore produce up to two warnings.
 */
using mivatix.ActDoc.Core;
using ProjectBase.Utils;
using DMSoft.ObjectRepository.Interf;
using System;

namespace DvrDesign.Core.Domain.VRE
{
    [Serializable]
    public class CDvrSorgentiEntitaRischioVRE: CActiveDocNode
    {
        public CDvrSorgentiEntitaRischioVRE()
        { }
        /// <summary>
        /// The title is passed to the base node; the parameterless constructor leaves it to the
        /// base defaults.
        /// </summary>
        public CDvrSorgentiEntitaRischioVRE(string titolo) : base(titolo) { }

        /// <summary>
        /// The node can be neither deleted nor moved, so it stays fixed under its section.
        /// </summary>
        public override bool CanDelete
        {
            get { return false;  }
        }
        public override bool CanMove
        {
            get { return false; }
        }

        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            base.OnInspect(inspector, alerts, out alertOnFolder);
            // Requires the grandparent node to be a CDvrSezioneVRE; the loops below dereference it
            // directly.
            var lSezione = (Parent.Parent as CDvrSezioneVRE);

            // Cerca presenza delle sorgenti d'accensione
            foreach (var el in lSezione.RischioEsplosione.Elementi)
            {
                foreach (var ca in el.Casi)
                {
                    // Negligible cases are exempt; a case with zero selected sources gets one
                    // warning naming the element and case.
                    if (!ca.Trascurabile && ca.NSorgentiSelezionate() == 0)
                    {
                        alerts.Add(new CAlert(EAlertCodes.attenzione, "Situazioine pericolosa " + ca.Nome + "- Sorgenti di accensione mancanti.",
                                              this, "Per la situazione pericolosa, definita come non trascurabile, non è stata selezionata almeno una sorgente d'accensione." + Environment.NewLine +
                                                       "In '" + Titolo + "' selezionare " + el.Nome + " - " + ca.Nome + " e nella scheda 'Sorgenti d'accensione' selezionare almeno una sorgente."));                        
                    }
                }
            

                // Cerca presenza dei fattori ambientali
                foreach (var ca in el.Casi)
                {
                    if (ca.Trascurabile)
                        continue;
                    // All five values must be set to skip the case. A single undefined enum or
                    // null pressure or volume produces one warning.
                    if (ca.ConfinamentoNube != ETipoConfinamentoNube.indefinito && ca.PressMaxEsplosione!=null && ca.VolumeEsplosione!=null && 
                        ca.Ambiente!=ETipoAmbiente.indefinito && ca.CoinvolgimentoPersone!=ETipoCoinvolgimentoPersone.indefinito)
                        continue;
                    alerts.Add(new CAlert(EAlertCodes.attenzione, "Situazione pericolosa " + ca.Nome + "- Parametri per il calcolo del rischio non inseriti.",
                                          this, "Non sono stati inseriti per la situazione pericolosa i parametri per il calcolo (confinamento, Pressione Max o volume Esplosione, tipologia ambiente, presenza di persone)." + Environment.NewLine +
                                                   "In '" + Titolo + "' selezionare " + el.Nome + " - " + ca.Nome + " e inserire i parametri nella scheda 'Entità del danno'."));                        

                }
            }

        }


    }
}
