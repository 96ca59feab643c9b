/*
 * Abstract base of every per-arm section. It stores a right and a left score and runs the derived
 * class's OnValidate before each store. Derived classes decide when each arm counts as involved.
 */
using System;

namespace DvrDesign.Core.Domain
{
    [Serializable]
    public abstract class CSezioneOcraDxSx
    {
        private decimal m_punteggioDx = 0.0M;
        private decimal m_punteggioSx = 0.0M;

        public CSezioneOcraDxSx()
        {
        }

        public abstract bool BraccioDx { get; }
        public abstract bool BraccioSx { get; }
        protected abstract void OnValidate(decimal valore);

        private bool SoloBraccioDx { get { return BraccioDx && !BraccioSx; } }
        private bool SoloBraccioSx { get { return !BraccioDx && BraccioSx; } }
        private bool EntrambeBraccia { get { return BraccioDx && BraccioSx; } }

        public virtual decimal PunteggioDx
        {
            get { return m_punteggioDx; }
            set
            {
                // Validation runs before assignment, so a rejected value leaves the old score in
                // place.
                OnValidate(value);
                m_punteggioDx = value;
            }
        }
        public virtual decimal PunteggioSx
        {
            get { return m_punteggioSx; }
            set
            {
                OnValidate(value);
                m_punteggioSx = value;
            }
        }
        public virtual decimal PunteggioGlobale
        {
            get
            {
                // With exactly one involved arm, that arm's score is used; with both or neither,
                // the larger score wins. Example: right 3 and left 5 give 5.
                if (SoloBraccioDx)
                    return PunteggioDx;
                if (SoloBraccioSx)
                    return PunteggioSx;
                decimal punteggioDx = PunteggioDx;
                decimal punteggioSx = PunteggioSx;
                if (punteggioDx > punteggioSx)
                    return punteggioDx;
                return punteggioSx;
            }
            set
            {
                PunteggioDx = value;
                PunteggioSx = value;
            }
        }
    }
}
