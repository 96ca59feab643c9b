/*
 * Holds the frequency section of a task. For each arm it keeps a dynamic-action score from 0 to 10
 * and a static-action score from 0 to 4.5, and the larger of the two is that arm's section score.
 * Per-cycle counts, per-minute rates and interruption flags are stored alongside with their own
 * checks but do not enter the score. Each validating setter throws before storing, so a rejected
 * value leaves the previous one in place.
 */
using System;

namespace DvrDesign.Core.Domain
{
    [Serializable]
    public class CFrequenzaOcra : CSezioneOcraDxSx
    {
        /// <summary>
        /// Both score fields start at 0, so a new section scores 0 on each arm and reports neither
        /// arm as involved.
        /// </summary>
        private decimal m_azioniDinamicheDx = 0.0M;
        private decimal m_azioniStaticheDx = 0.0M;
        private decimal m_azioniDinamicheSx = 0.0M;
        private decimal m_azioniStaticheSx = 0.0M;
        private int? m_azioniCicloDx = null;
        private int? m_azioniCicloSx = null;
        private decimal? m_azioniMinutoDx = null;
        private decimal? m_azioniMinutoSx = null;
        private bool m_interruzioniDx = false;
        private bool m_interruzioniSx = false;

        // proprietà 
        public decimal AzioniDinamicheDx { get { return m_azioniDinamicheDx; } set { 
            // Both bounds are inclusive: 0 and 10 are accepted, while 10.01 throws.
            if (value < 0) throw new OcraException("Il punteggio per le azioni diamiche non può essere inferiore a 0."); 
            if (value > 10) throw new OcraException("Il punteggio per le azioni diamiche non può essere superiore a 10."); 
            m_azioniDinamicheDx = value; 
        } }
        public decimal AzioniDinamicheSx
        {
            get { return m_azioniDinamicheSx; }
            set { 
                if (value < 0) throw new OcraException("Il punteggio per le azioni diamiche non può essere inferiore a 0."); 
                if (value > 10) throw new OcraException("Il punteggio per le azioni diamiche non può essere superiore a 10."); 
                m_azioniDinamicheSx = value;
            }
        }
        public decimal AzioniStaticheDx 
        { 
            get { return m_azioniStaticheDx; }
            set
            {
                if (value < 0) throw new OcraException("Il punteggio per le azioni statiche non può essere inferiore a 0.");
                // The limit in the message is formatted with the current culture, so it may read
                // 4,5.
                if (value > 4.5M) throw new OcraException("Il punteggio per le azioni statiche non può essere superiore a " + 4.5M.ToString() + ".");
                m_azioniStaticheDx = value; 
            }
        }
        public decimal AzioniStaticheSx
        {
            get { return m_azioniStaticheSx; }
            set
            {
                if (value < 0) throw new OcraException("Il punteggio per le azioni statiche non può essere inferiore a 0.");
                if (value > 4.5M) throw new OcraException("Il punteggio per le azioni statiche non può essere superiore a " + 4.5M.ToString() + ".");
                m_azioniStaticheSx = value;
            }
        }
        public int? AzioniCicloDx
        {
            get { return m_azioniCicloDx; }
            set { 
                // With a null operand the lifted comparison is false, so null passes and clears
                // the count.
                if (value < 0) throw new OcraException("Il numero di azioni conteggiante nel ciclo (braccio destro) non può essere inferiore a 0."); 
                m_azioniCicloDx = value;
            }
        }
        public int? AzioniCicloSx
        {
            get { return m_azioniCicloSx; }
            set
            {
                if (value < 0) throw new OcraException("Il numero di azioni conteggiante nel ciclo (braccio sinistro) non può essere inferiore a 0."); 
                m_azioniCicloSx = value;
            }
        }
        public decimal? AzioniMinutoDx
        {
            get { return m_azioniMinutoDx; }
            set
            {
                // Fractional rates are accepted, and as with the counts, null passes the check.
                if (value < 0) throw new OcraException("La frequenza di azione al minuto (braccio destro) non può essere inferiore a 0.");
            m_azioniMinutoDx = value; 
            }
        }
        public decimal? AzioniMinutoSx
        {
            get { return m_azioniMinutoSx; }
            set
            {
                if (value < 0) throw new OcraException("La frequenza di azione al minuto (braccio sinistro) non può essere inferiore a 0.");
                m_azioniMinutoSx = value;
            }
        }


        public bool InterruzioniDx { get { return m_interruzioniDx; } set { m_interruzioniDx = value; } }
        public bool InterruzioniSx { get { return m_interruzioniSx; } set { m_interruzioniSx = value; } }

        // sezione dx/sx
        public override bool BraccioDx { get {return PunteggioDx > 0;} }
        /// <summary>
        /// Like the right arm above, the left arm counts as involved only with a positive score, so
        /// both scores at 0 mean not involved.
        /// </summary>
        public override bool BraccioSx { get { return PunteggioSx > 0; } }
        /// <summary>
        /// Example: dynamic 6 and static 4.5 give 6, while dynamic 2 and static 4.5 give 4.5.
        /// </summary>
        public override decimal PunteggioDx { get { return Math.Max(AzioniDinamicheDx, AzioniStaticheDx); } }
        public override decimal PunteggioSx { get { return Math.Max(AzioniDinamicheSx, AzioniStaticheSx); } }
        /// <summary>
        /// Limits values passing through the inherited PunteggioDx and PunteggioSx setters to 0–10
        /// inclusive.
        /// </summary>
        protected override void OnValidate(decimal valore)
        {
            if (valore < 0)
                throw new OcraSezioneValMinException("Frequenza", "0");
            if (valore > 10)
                throw new OcraSezioneValMaxException("Frequenza", "10");
        }
        /// <summary>
        /// Maps a score to a text for the values 0, 1, 3, 4, 6, 8 and 10. Any other value leaves s
        /// at its initial empty value.
        /// </summary>
        private string GetDescrizione(int valore)
        {
            string s = "";
            switch (valore)
            {
                case 0:
                    s = "i movimenti delle braccia sono lenti con possibilità di frequenti interruzioni (20 azioni/minuto)";
                    break;
                case 1:
                    s = "i movimenti delle braccia non sono troppo veloci (30 az/min o un'azione ogni 2 secondi) con possibilità di brevi interruzioni";
                    break;
                case 3:
                    s = "i movimenti delle braccia sono più rapidi (circa 40 az/min) ma con possibilità di brevi interruzioni";
                    break;
                case 4:
                    s = "i movimenti delle braccia sono abbastanza rapidi (circa 40 az/min), la possibilità di interruzioni è più scarsa e non regolare";
                    break;
                case 6:
                    s = "i movimenti delle braccia sono rapidi e costanti (circa 50 az/min) sono possibili solo occasionali e brevi pause";
                    break;
                case 8:
                    s = "i movimenti delle braccia sono molto rapidi e costanti. la carenza di interruzioni del lavoro rende difficile tenere il ritmo (60 az/min o una volta al sec.)";
                    break;
                case 10:
                    s = "frequenze elevatissime (70 e oltre al minuto), non sono possibili interruzioni";
                    break;
            }
            return s;
        }

        public CFrequenzaOcra()
        {
        }
    }
}
