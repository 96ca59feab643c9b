/*
 * RTF paragraph for risk classification that cannot be deleted. Its inspection checks both its own
 * text and the environments of the nearest enclosing fire-risk section.
 */
using System;
using System.Text;
using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain.VRI
{
    public class CDvrClassificazioneRischio : CDvrParRtf
    {
        public CDvrClassificazioneRischio() { }
    
        public CDvrClassificazioneRischio(string titolo) : base(titolo) { }

        public CDvrClassificazioneRischio(string titolo, StringBuilder testo) : base(titolo, testo) 
        { 
        }

        public override bool CanDelete { get { return false; } }
        /// <summary>
        /// Walks up the parent chain to the nearest CDvrSezioneVRI ancestor, yielding null when
        /// there is none.
        /// </summary>
        private CDvrSezioneVRI SezioneVRI 
        {
            get
            {
                CActiveDocNode myParent = Parent;
                while (myParent != null)
                {
                    if (myParent is CDvrSezioneVRI)
                    {
                        break;
                    }
                    myParent = myParent.Parent;
                }
                return myParent as CDvrSezioneVRI;
            }
        }

        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {            
            // The base inspection is not called, so this method sets the out parameter itself.
            alertOnFolder = false;

            StringBuilder sb = RtfData;
            if (CDvrParRtf.RtfIsEmpty(sb))
            {
                alerts.Add(new CAlert(EAlertCodes.Classificazione_RischioVuoto, "Paragrafo [" + this.Titolo + "] vuoto.",
                    this, "Il paragrafo di introduzione [" + this.Titolo + "] risulta non inserito." + Environment.NewLine +
                        "Verificare se effettivamente non si vuole inserire alcun testo introduttivo."));
            }

            // At most one incoherence alert is added, however many environments are flagged,
            // because the loop stops at the first.
            foreach (CAmbienteIncendio ambinte in SezioneVRI.RischioIncendio.Ambienti)
            {
                if (ambinte.LivelloIncoerenteConCPI)
                {
                    alerts.Add(new CAlert(EAlertCodes.AmbienteIncendioIncoerente, "Ambienti con possibile livello di rischio incoerente",
                        this, "Vi sono ambienti soggetti a CPI con liverro di rischio inferiore a MEDIO." + Environment.NewLine +
                        "Verificarne la correttezza."));
                    break;
                }
            }
        }


    }
}
