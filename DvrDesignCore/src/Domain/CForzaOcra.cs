/*
 * Holds the force section of a task as two kinds of data. The first is a grid of action flags
 * addressed by effort level and action type. The second is one integer score per effort level for
 * each arm. Only the per-level scores feed the arm scores, and only while UsoForza is on; the
 * flags enter no score.
 */
using System;

namespace DvrDesign.Core.Domain
{
    [Serializable]
    public class CForzaOcra : CSezioneOcraDxSx
    {
        public enum EGradoSforzo { none = 0, massimale8 = 1, intensa57 = 2, moderata34 = 3 };
        public enum ETipoAzione { none = 0, leve = 1, pulsanti = 2, chiudereAprire = 3, premereManeggiare = 4, usoAttrezzi = 5, usoPesoCorpo = 6, oggetti = 7 };

        private bool m_usoForza = false;
        /// <summary>
        /// Holds four effort levels times eight action types. SetAzione and GetAzione address a
        /// cell as level*8 + type, giving indices 0 to 31.
        /// </summary>
        private bool[] m_azione = new bool[32];
        /// <summary>
        /// Has one slot per EGradoSforzo value, so index 0 belongs to none.
        /// </summary>
        private int[] m_punteggioDx = new int[4];
        private int[] m_punteggioSx = new int[4];

        public CForzaOcra()
        {
        }
        public CForzaOcra(bool initialize)
        {
            if (initialize)
            {
                for (int i = 0; i < m_punteggioDx.Length; i++)
                    m_punteggioDx[i] = 0;
                for (int i = 0; i < m_punteggioSx.Length; i++)
                    m_punteggioSx[i] = 0;
            }
        }

        public bool UsoForza { get { return m_usoForza; } set { m_usoForza = value; } }
        /// <summary>
        /// An arm counts as involved when any level holds a nonzero score, whether or not UsoForza
        /// is set.
        /// </summary>
        public override bool BraccioDx { get { foreach (int punti in this.m_punteggioDx) { if (punti != 0) return true; } return false; } }
        public override bool BraccioSx { get { foreach (int punti in this.m_punteggioSx) { if (punti != 0) return true; } return false; } }
        public override decimal PunteggioDx
        {
            get
            {
                decimal punti = 0.0M;
                // Scores are summed across all levels only when force is used; otherwise the arm
                // scores 0. Example: levels {0, 0, 4, 2} give 6.
                if (UsoForza)
                {
                    foreach (int punti2 in m_punteggioDx)
                    {
                        punti += punti2;
                    }
                }
                return punti;
            }
        }
        public override decimal PunteggioSx
        {
            get
            {
                decimal punti = 0.0M;
                if (UsoForza)
                {
                    foreach (int punti2 in m_punteggioSx)
                    {
                        punti += punti2;
                    }
                }
                return punti;
            }
        }


        // proprietà comode per serializzazione e info
        public bool[] Azione { get { return m_azione; } set { m_azione = value; } }
        /// <summary>
        /// A replacement array shorter than four makes SetSforzoDx and GetSforzoDx throw for the
        /// higher levels.
        /// </summary>
        public int[] _punteggioDx { get { return m_punteggioDx; } set { m_punteggioDx = value; } }
        public int[] _punteggioSx { get { return m_punteggioSx; } set { m_punteggioSx = value; } }

        public void SetAzione(ETipoAzione t, bool enabled, EGradoSforzo sforzo)
        {
            // Example: intensa57 (2) with usoAttrezzi (5) writes cell 21.
            m_azione[(int)sforzo*8 + (int)t] = enabled;
        }
        public bool GetAzione(ETipoAzione t, EGradoSforzo sforzo)
        {
            return m_azione[(int)sforzo * 8 + (int)t];
        }

        public void SetSforzoDx(EGradoSforzo sforzo, int punti)
        {
            m_punteggioDx[(int)sforzo] = punti;
        }
        public void SetSforzoSx(EGradoSforzo sforzo, int punti)
        {
            m_punteggioSx[(int)sforzo] = punti;
        }
        public int GetSforzoDx(EGradoSforzo sforzo) { return m_punteggioDx[(int)sforzo]; }
        public int GetSforzoSx(EGradoSforzo sforzo) { return m_punteggioSx[(int)sforzo]; }

        protected override void OnValidate(decimal valore)
        {
        }
    }
}
