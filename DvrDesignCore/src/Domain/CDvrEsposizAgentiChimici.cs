/*
 * A document node for the chemical-agent exposure risk factor. A static factory builds the node
 * with a health-category chemical factor and can attach it to a risk-factor container. Inspection
 * appends alerts for several problems: an empty introduction, no agents, no protective equipment
 * (DPI), unassessed agents, and a mismatch between an irrelevant or relevant resulting risk and
 * the health-surveillance setting. Alerts go into a collection shared with the caller, so the
 * override compares its size before and after to report whether this node added any.
 */
using System;
using System.Text;
using DvrDesign.Core.DomainDB;
using ProjectBase.Utils;
using mivatix.ActDoc.Core;
using ProjectBase.Data;
using System.Windows.Forms;

namespace DvrDesign.Core.Domain
{
    [Serializable]
    public class CDvrEsposizAgentiChimici: CDvrAttivitaFattoreRischio
    {
        /// <summary>
        /// Used as the title of nodes built by CreateInstance.
        /// </summary>
        public const string NOME_FATTORE = "Esposizione ad agenti chimici";

        #region Construction and Finalization

        public CDvrEsposizAgentiChimici()
        { }

        public CDvrEsposizAgentiChimici(String titolo)
            : base(titolo)
        { }

        public CDvrEsposizAgentiChimici(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
            : base(info, ctxt)
        { }

        public static CDvrEsposizAgentiChimici CreateInstance(CDvrFattoriRischio nodoFattoriRischio) {
            CDvrEsposizAgentiChimici nodo = new CDvrEsposizAgentiChimici(NOME_FATTORE);
            CFattoreRischioChimico fattore = new CFattoreRischioChimico(ECategoriaFattoreRischio.salute);

            // The factor is assigned before the node is attached to the container.
            nodo.Fattore = fattore;

            // A null container returns a detached node that the caller must place itself.
            if (nodoFattoriRischio != null) {
                nodoFattoriRischio.AddNode(nodo);
            }

            return nodo;
        }
        #endregion

        #region OnInspect (override)
        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder) {
            // This records the starting size because the collection may already hold alerts from
            // other nodes.
            int numWarnings = alerts.Count;
            CFattoreRischioChimico fattore = this.Fattore as CFattoreRischioChimico;

            StringBuilder txt = this.RtfData;

            if (CDvrParRtf.RtfIsEmpty(txt))
                alerts.Add(new CAlert(EAlertCodes.intro, "Introduzione in [" + this.Titolo + "] vuoto.",
                                      this,
                                      "L'introduzione in [" + this.Titolo + "] risulta non inserito."));

            // The DPI check runs only when at least one agent exists, so a factor with no agents
            // gets only the missing-agent alert.
            if(fattore.AgentiChimici.Count ==0)
                alerts.Add(new CAlert(EAlertCodes.agChimConcentrCompos,  "Nessun agente chimico definito." ,
                                      this,
                                      "Non è stato specificato alcun agente chimico."));
            else if (fattore.DPIList.Count == 0)
                alerts.Add(new CAlert(EAlertCodes.intro, "DPI non specificati.",
                      this,
                      "Nonostante la presenza di agenti chimici non è stato specificato alcun DPI." + Environment.NewLine +
                      "Verificare la correttezza dell'assenza di DPI."));

            // At most one alert is added, however many agents lack a risk assessment, because the
            // loop breaks at the first one.
            foreach (var agChimico in fattore.AgentiChimici) {
                if (!agChimico.ValutazioneRischio.HasValue) {
                    alerts.Add(new CAlert(EAlertCodes.valorProbabilita, "Agenti non valutati.",
                                          this,
                                          "Sono presenti agenti chimici non valutati."));
                    break;
                }
            }


            // A null value skips the surveillance checks entirely.
            bool? irrilevante = fattore.RischioRisultanteIrrilevante;

            if (irrilevante.HasValue)
            {
                // There are two mismatches: irrelevant risk with surveillance set to affermativo,
                // and relevant risk with surveillance set to anything else. Irrelevant without
                // surveillance, or relevant with it, adds nothing.
                if (irrilevante.Value && fattore.Rischio.SorveglianzaSanitaria == ESorveglianzaSanitaria.affermativo) {
                    alerts.Add(new CAlert(EAlertCodes.intro, "Sorveglianza sanitaria con rischio irrilevante.",
                                          this,
                                          "La sorveglianza sanitaria risulta prescritta nonostante il rischio risulti IRRILEVANTE." + Environment.NewLine +
                                          "Verificare la necessità di sorveglianza sanitaria."));
                }
                else if (!irrilevante.Value && fattore.Rischio.SorveglianzaSanitaria != ESorveglianzaSanitaria.affermativo) {
                    alerts.Add(new CAlert(EAlertCodes.valorProbabilita, "Rischio NON irrilevante senza sorveglianza sanitaria.",
                                          this,
                                          "La sorveglianza sanitaria risulta non prescritta nonostante il rischio risulti NON IRRILEVANTE."));
                }
            }

            // For example, if the collection held 3 alerts on entry and 5 now, this node added
            // alerts and the flag is true.
            alertOnFolder = numWarnings < alerts.Count;
        }
        #endregion
    }

}
