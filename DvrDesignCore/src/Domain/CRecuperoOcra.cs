/*
 * Recovery section whose right and left scores are kept equal through Punteggio, each validated to
 * 0–10 inclusive.
 */
using System.Diagnostics;
using System;

namespace DvrDesign.Core.Domain
{
    [Serializable]
    public class CRecuperoOcra: CSezioneOcraDxSx
    {
        protected override void OnValidate(decimal valore)
        {
            if (valore < 0)
                throw new OcraSezioneValMinException("Recupero", "0");
            if (valore > 10)
                throw new OcraSezioneValMaxException("Recupero", "10");
        }
        public decimal Punteggio
        {
            get
            {
                // The assertion fails if the two sides were set separately to different values.
                Trace.Assert(PunteggioDx == PunteggioSx);
                return PunteggioDx;
            }
            set
            {
                PunteggioDx = value;
                PunteggioSx = value;
            }
        }
        public override bool BraccioDx { get {return PunteggioDx > 0;} }
        public override bool BraccioSx { get { return PunteggioSx > 0; } }
    }
}
