using System;
using DvrDesign.Core;
using DvrDesign.Core.Domain;
using DvrDesign.Core.Domain.Allegati;
using DvrDesign.Core.Domain.FoglioPrescr;
using DvrDesign.Core.Domain.ProgMisure;
using DvrDesign.Core.Domain.VRE;
using DvrDesign.Core.Domain.VRI;
using DvrDesign.Core.Domain.VRSLC;

namespace DvrDesign
{
    /// <summary>
    /// Costruisce un nuovo DVR: copertina, indice generale, elenco sezioni e revisioni e le sezioni
    /// numerate, ciascuna con il proprio sottoalbero di default.
    /// </summary>
    public static class NewDocument
    {
        public static CDvr Create(IBinManager binMan)
        {
            CDvr dvr = new CDvr();
            dvr.Titolo = "Nuovo documento di valutazione dei rischi";

            dvr.AddNode(new CDvrCopertina());
            dvr.AddNode(new CDvrIndiceGenerale());
            dvr.AddNode(new CDvrElencoSezioniRev("Elenco delle sezioni e delle revisioni", 0, 1));

            AddSezione(dvr, new CDvrAspettiGenSez("Aspetti di carattere generale", 1), binMan);
            // La sezione non ha un sottoalbero proprio: il titolo di default viene sostituito.
            AddSezione(dvr, new CDvrSezMansioneSito() { MajorNum = 2 }, binMan).Titolo = "Mansioni";
            AddSezione(dvr, new CDvrSezReparti("Valutazione per reparti", 3), binMan);
            // Le cartelle dei fattori di rischio per attività stanno in un'attività lavorativa.
            AddSezione(dvr, new CDvrAttivita() { MajorNum = 4 }, binMan).Titolo = "Attività lavorativa";
            AddSezione(dvr, new CDvrSezioneVRI("Valutazione del rischio incendio", 5, null), binMan);
            AddSezione(dvr, new CDvrSezioneVRE("Valutazione del rischio esplosione", 6, null), binMan);
            AddSezione(dvr, new CDvrSezioneVRSLC("Valutazione rischio stress lavoro correlato", 7, 0), binMan);
            // Il sottoalbero le dà il titolo della sezione 07: il titolo è sostituito.
            AddSezione(dvr, new CDvrSezioneVRSLCIspesl("Valutazione rischio stress lavoro correlato", 8), binMan).Titolo = "Valutazione rischio stress lavoro correlato (ISPESL)";
            AddSezione(dvr, new CDvrSezioneProgMisure("Programmazione delle misure", 9), binMan);
            AddSezione(dvr, new CDvrSezioneFoglioPrescr("Foglio prescrizioni", 10), binMan);
            AddSezione(dvr, new CDvrSezAllegati("Allegati", 11), binMan);
            return dvr;
        }

        private static CDvrSezione AddSezione(CDvr dvr, CDvrSezione sez, IBinManager binMan)
        {
            dvr.AddNode(sez);
            sez.CreateDefaultSubTree(dvr, binMan);
            return sez;
        }
    }
}
