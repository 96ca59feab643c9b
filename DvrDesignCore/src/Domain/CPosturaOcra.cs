using System;
using System.Collections.Generic;
using ProjectBase.Utils;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.Domain
{
    #region Valori Postura

    /// <summary>
    /// Sezione del compito lavorativo OCRA relativa ai valori Posturali.
    /// </summary>
    [Serializable]
    public class CPosturaOcra : CSezioneOcraDxSx
    {
        /// <summary>
        /// Internal so that only code in this assembly can create the section; the score fields all
        /// start at zero.
        /// </summary>
        internal CPosturaOcra() { }

        #region Valori Posturali

        /// <summary>
        /// Valore della spalla destra
        /// </summary>
        private int m_spallaDx;

        /// <summary>
        /// Valore della spalla sinistra
        /// </summary>
        private int m_spallaSx;

        /// <summary>
        /// Valore del gomito destro
        /// </summary>
        private int m_gomitoDx;

        /// <summary>
        /// Valore del gomito sinistro
        /// </summary>
        private int m_gomitoSx;

        /// <summary>
        /// Valore del polso destro
        /// </summary>
        private int m_polsoDx;

        /// <summary>
        /// Valore del polso sinsitro
        /// </summary>
        private int m_polsoSx;

        /// <summary>
        /// Tipologia della azione mano-dita eseguita
        /// </summary>
        private ETipiAzioniManoDita m_azioniManoDita;

        /// <summary>
        /// Valore del mano-dita destro
        /// </summary>
        private int m_manoDitaDx;

        /// <summary>
        /// Valore del mano-dita sinistro
        /// </summary>
        private int m_manoDitaSx;

        /// <summary>
        /// Valore della stereotipia del braccio sinistro
        /// </summary>
        private decimal m_stereotipiaSx = 0.0m;

        /// <summary>
        /// Valore della stereotipia del braccio destro
        /// </summary>
        private decimal m_stereotipiaDx = 0.0m;

        /// <summary>
        /// Imposta ed ottiene il valore delle spalla destra
        /// </summary>
        public int SpallaDx
        {
            get { return m_spallaDx; }
            set
            {
                // Validate checks the value against the option list, so only the listed scores (0,
                // 1, 2, 6, 12, 24) get through; anything else stops the assignment before the
                // field changes.
                CDescrValoreOcra.Validate("Postura", "Spalla", ValoriSpalla, value);
                m_spallaDx = value;
            }
        }

        /// <summary>
        /// Imposta ed ottiene il valore delle spalla sinistra
        /// </summary>
        public int SpallaSx
        {
            get { return m_spallaSx; }
            set
            {
                // Both arms share the same shoulder option list and the same validation rule.
                CDescrValoreOcra.Validate("Postura", "Spalla", ValoriSpalla, value);
                m_spallaSx = value;
            }
        }

        /// <summary>
        /// Imposta ed ottiene il valore del gomito destro
        /// </summary>
        public int GomitoDx
        {
            get { return m_gomitoDx; }
            set
            {
                // The elbow accepts only 0, 2, 4 or 8, the values of ValoriGomito.
                CDescrValoreOcra.Validate("Postura", "Gomito", ValoriGomito, value);
                m_gomitoDx = value;
            }
        }


        /// <summary>
        /// Imposta ed ottiene il valore del gomito sinistro
        /// </summary>
        public int GomitoSx
        {
            get { return m_gomitoSx; }
            set
            {
                CDescrValoreOcra.Validate("Postura", "Gomito", ValoriGomito, value);
                m_gomitoSx = value;
            }
        }


        /// <summary>
        /// Imposta ed ottiene il valore del polso destro
        /// </summary>
        public int PolsoDx
        {
            get { return m_polsoDx; }
            set
            {
                // The wrist accepts only 0, 2, 4 or 8, the values of ValoriPolso.
                CDescrValoreOcra.Validate("Postura", "Polso", ValoriPolso, value);
                m_polsoDx = value;
            }
        }


        /// <summary>
        /// Imposta ed ottiene il valore del polso sinistro
        /// </summary>
        public int PolsoSx
        {
            get { return m_polsoSx; }
            set
            {
                CDescrValoreOcra.Validate("Postura", "Polso", ValoriPolso, value);
                m_polsoSx = value;
            }
        }

        /// <summary>
        /// Specifica la tipologia di azioni di movimento
        /// </summary>
        public ETipiAzioniManoDita AzioniManoDita
        {
            get { return m_azioniManoDita; }
            // No validation here: any enum value, including undef, is accepted and it does not
            // enter the score.
            set { m_azioniManoDita = value; }
        }


        /// <summary>
        /// Imposta ed ottiene il valore del mano dita destro
        /// </summary>
        public int ManoDitaDx
        {
            get { return m_manoDitaDx; }
            set
            {
                // The hand-finger value is checked against ValoriManoDita, whatever AzioniManoDita
                // holds.
                CDescrValoreOcra.Validate("Postura", "Mano-Dita", ValoriManoDita, value);
                m_manoDitaDx = value;
            }
        }


        /// <summary>
        /// Imposta ed ottiene il valore del mano dita sinistro
        /// </summary>
        public int ManoDitaSx
        {
            get { return m_manoDitaSx; }
            set
            {
                CDescrValoreOcra.Validate("Postura", "Mano-Dita", ValoriManoDita, value);
                m_manoDitaSx = value;
            }
        }

        /// <summary>
        /// Imposta ed ottiene il valore di stereotipia
        /// </summary>
        public decimal StereotipiaDx
        {
            get { return m_stereotipiaDx; }
            set
            {
                // Stereotypy is decimal because one option is 1.5; only 0, 1.5 or 3 pass.
                CDescrValoreOcra.Validate("Postura", "Stereotipia", ValoriStereotipia, value);
                m_stereotipiaDx = value;
            }
        }

        /// <summary>
        /// Imposta ed ottiene il valore di stereotipia
        /// </summary>
        public decimal StereotipiaSx
        {
            get { return m_stereotipiaSx; }
            set
            {
                CDescrValoreOcra.Validate("Postura", "Stereotipia", ValoriStereotipia, value);
                m_stereotipiaSx = value;
            }
        }
        #endregion

        /// <summary>
        /// Ottiene i valori possibili per la Spalla
        /// </summary>
        public List<CDescrValoreOcra> ValoriSpalla
        {
            get
            {
                // A new list is built on every call, so callers cannot change the valid options by
                // editing the returned list.
                return new List<CDescrValoreOcra>
                {
                    new CDescrValoreOcra(0, "")
                    , new CDescrValoreOcra(1, "il braccio/le braccia non sono appoggiate sul piano di lavoro ma sono sollevate di poco per più di metà del tempo")
                    , new CDescrValoreOcra(2, "le braccia sono mantenute senza appoggio quasi ad altezza spalle per circa il 10% del tempo")
                    , new CDescrValoreOcra(6, "le braccia sono mantenute senza appoggio quasi ad altezza spalle per circa 1/3 del tempo")
                    , new CDescrValoreOcra(12, "le braccia sono mantenute senza appoggio quasi ad altezza spalle per più della metà del tempo")
                    , new CDescrValoreOcra(24, "le braccia sono mantenute senza appoggio quasi ad altezza spalle circa per tutto il tempo")
                };
            }
        }

        /// <summary>
        /// Ottiene i valori possibili per il gomito
        /// </summary>
        public List<CDescrValoreOcra> ValoriGomito
        {
            get
            {
                return new List<CDescrValoreOcra>
                {
                    new CDescrValoreOcra(0, "")
                    , new CDescrValoreOcra(2,"il gomito deve eseguire ampi movimenti di flesso-estensioni o prono-supinazioni, movimenti bruschi per circa 1/3 del tempo")
                    , new CDescrValoreOcra(4,"il gomito deve eseguire ampi movimenti di flesso-estensioni o prono-supinazioni, movimenti bruschi per più di metà del tempo")
                    , new CDescrValoreOcra(8,"il gomito deve eseguire ampi movimenti di flesso-estensioni o prono-supinazioni, movimenti bruschi per circa tutto il tempo")
                };
            }
        }

        /// <summary>
        /// Ottiene i valori possibili per il polso
        /// </summary>
        public List<CDescrValoreOcra> ValoriPolso
        {
            get
            {
                return new List<CDescrValoreOcra>
                {
                    new CDescrValoreOcra(0, "")
                    , new CDescrValoreOcra(2, "il polso deve fare piegamenti estremi o assumere posizioni fastidiose (ampie flessioni o estensioni o ampie deviazioni laterali) per almeno 1/3 del tempo")
                    , new CDescrValoreOcra(4, "il polso deve fare piegamenti estremi o assumere posizioni fastidiose per più di metà del tempo")
                    , new CDescrValoreOcra(8, "il polso deve fare piegamenti estremi per circa tutto il tempo")
                };
            }
        }

        /// <summary>
        /// Ottiene i valori possibili per l'azione mano-dita
        /// </summary>
        public List<CDescrValoreOcra> ValoriManoDita
        {
            get
            {
                return new List<CDescrValoreOcra>
                {
                    new CDescrValoreOcra(0, "")
                    , new CDescrValoreOcra(2, "per circa 1/3 del tempo")
                    , new CDescrValoreOcra(4, "per più di metà del tempo")
                    , new CDescrValoreOcra(8, "per circa tutto il tempo")
                };
            }
        }

        /// <summary>
        /// Ottiene i valori possibili per la stereotipia
        /// </summary>
        private List<CDescrValoreOcra> ValoriStereotipia
        {
            get
            {
                // Private, unlike the other option lists, so the stereotypy options are reachable
                // only through the validating setters.
                return new List<CDescrValoreOcra>
                {
                    new CDescrValoreOcra(0, "")
                    , new CDescrValoreOcra(1.5m, "per oltre meta del tempo (o tempo di ciclo tra 8 e 15 sec.)")
                    , new CDescrValoreOcra(3,"per quasi tutto il tempo (o tempo di ciclo inf. o uguale a 8 sec.)")
                };
            }
        }

        /// <summary>
        /// Tipologie delle azioni mano-dita eseguite nel compito
        /// </summary>
        public enum ETipiAzioniManoDita
        {
            /// <summary>
            /// Default value of an uninitialised field, before any action type is chosen.
            /// </summary>
            undef = 0,
            /// <summary>
            /// Azione di pinch
            /// </summary>
            Pinch = 1,

            /// <summary>
            /// Azione Palmare tra mano e oggetto
            /// </summary>
            Palmare = 2,

            /// <summary>
            /// Azione di presa a uncino utilizzata per sollevare oggetti
            /// </summary>
            Uncino = 3,

            /// <summary>
            /// Tipologia di azione primo-dito o Palmo-dito
            /// </summary>
            Altri = 4
        }

        /// <summary>
        /// Restituisce true se sono stati assegnati punteggi al braccio destro.
        /// </summary>
        public override bool BraccioDx
        {
            // Any nonzero posture or stereotypy value marks the right arm as scored.
            get { return PunteggioDx > 0; }
        }

        /// <summary>
        /// Restituisce true se sono stati assegnati punteggi al braccio sinistro.
        /// </summary>
        public override bool BraccioSx
        {
            get { return PunteggioSx > 0; }
        }

        /// <summary>
        /// Ottiene il punteggio del braccio destro
        /// </summary>
        public override decimal PunteggioDx
        {
            // The posture factors are not added: only the worst one counts, and stereotypy is
            // added to it. Example: shoulder 6, elbow 2, wrist 8, hand 4 and stereotypy 1.5 give 8
            // + 1.5 = 9.5.
            get { return this.MaxVal(SpallaDx, GomitoDx, PolsoDx, ManoDitaDx) + StereotipiaDx; }
        }

        /// <summary>
        /// Ottiene il punteggio del braccio sinistro
        /// </summary>
        public override decimal PunteggioSx
        {
            // Same rule as the right arm, using the left-side values.
            get { return this.MaxVal(SpallaSx, GomitoSx, PolsoSx, ManoDitaSx) + StereotipiaSx; }
        }

        /// <summary>
        /// Ottiene il massimo tra più valori.
        /// </summary>
        /// <param name="v">Valori</param>
        /// <returns>Il massimo</returns>
        private decimal MaxVal(params decimal[] v)
        {
            // Assumes at least one value; with an empty array v[0] throws. The shown callers
            // always pass four.
            decimal res = v[0];
            for (int i = 1; i < v.Length; i++)
                if (res < v[i])
                    res = v[i];

            return res;
        }


        /// <summary>
        /// Left empty because the setters already validate each value against its own list.
        /// </summary>
        protected override void OnValidate(decimal valore) { }
    }
    #endregion
}
