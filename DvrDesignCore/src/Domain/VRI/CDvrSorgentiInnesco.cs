/*
 * Rich-text paragraph for ignition sources that cannot be deleted. On inspection it checks three
 * things: its own text, whether any fire environment lists no ignition source, and the general
 * considerations text on the fire-risk record of the enclosing VRI section. The last two checks
 * reach that record through SezioneVRI, so the node must sit below a CDvrSezioneVRI.
 */
using System;
using System.Text;
using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain.VRI
{
    public class CDvrSorgentiInnesco : CDvrParRtf
    {
        public CDvrSorgentiInnesco()
            : base()
        {
        }

        public CDvrSorgentiInnesco(string titolo)
            : base(titolo)
        {
        }

        public override bool CanDelete
        {
            get { return false; }
        }

        /// <summary>
        /// Walks up the Parent chain and returns the nearest CDvrSezioneVRI ancestor, or null if
        /// the root is passed without finding one.
        /// </summary>
        private CDvrSezioneVRI SezioneVRI
        {
            get 
            {
                CActiveDocNode current = Parent;
                while (current != null)
                {
                    if (current is CDvrSezioneVRI)
                    {
                        break;
                    }
                    else
                    {
                        current = current.Parent;
                    }
                }
                return current as CDvrSezioneVRI;
            }
        }


        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            alertOnFolder = false;

            StringBuilder text = this.RtfData;
            if (RtfIsEmpty(text))
            {
                alerts.Add(new CAlert(EAlertCodes.eacNotRecommended, "Paragrafo [" + Titolo + "] vuoto.",
                   this, "Il paragrafo di introduzione [" + Titolo + "] risulta non inserito." + Environment.NewLine +
                         "Verificare se effettivamente non si vuole inserire alcun testo introduttivo."));
            }

            // Breaks after the first environment with no sources, so at most one alert is raised
            // however many environments lack them.
            foreach (CAmbienteIncendio amb in SezioneVRI.RischioIncendio.Ambienti)
            {
                if (amb.SorgentiInnesco.Count == 0)
                {
                    alerts.Add(new CAlert(EAlertCodes.eacMissingFile, "Ambienti con nessuna sorgente di innesco", this,
                        "Vi sono ambienti in cui non è indicato alcun soggetto di innesco."));
                    break;
                }
            }

            // The considerations are stored as a plain string and are wrapped in a StringBuilder
            // so RtfIsEmpty can test them the same way as the paragraph's own text.
            text = new StringBuilder(SezioneVRI.RischioIncendio.ConsiderazioniGenSorgentiInnesco);
            if (RtfIsEmpty(text))
            {
                alerts.Add(new CAlert(EAlertCodes.eacNotRecommended, "Considerazioni generali - sorgenti di innesco",
                   this, "Il paragrafo relativo alla considerazioni generali per limitare le sorgenti di innesco è vuoto."));
            }
        }
    }
}
