/*
 * Models one task of the checklist as five per-arm sections (CRecuperoOcra, CFrequenzaOcra,
 * CForzaOcra, CPosturaOcra, CComplementariOcra) plus two flags that decide which arms count.
 * Valutazione adds up the section scores for each arm. The owning CValOcraCheckList supplies the
 * task's weight from its duration, and ValutazioneConPrevalenza multiplies that weight in. The
 * owner must be set, through the constructor or Owner, before Prevalenza or anything built on it
 * is read.
 */
using System;
using System.Collections.Generic;
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain
{
    [Serializable]
    public class CCompitoOcra
    {
        // campi dati
        private CValOcraCheckList m_owner = null;
        private string m_denominazione = null;
		private string m_introduzione = null;

        private int m_durataMinuti = 0;
        private bool m_braccioDx = true;
        private bool m_braccioSx = true;

        /// <summary>
        /// Built anew on every read in a fixed order, so it always reflects sections replaced
        /// through the setters. After the parameterless constructor every entry is null until those
        /// setters run, and Valutazione would fail on it.
        /// </summary>
        private List<CSezioneOcraDxSx> Sezioni
        {
            get 
            {
                return new List<CSezioneOcraDxSx>()
                {
                    m_recuperoOcra,
                    m_frequenzaOcra,
                    m_forzaOcra,
                    m_posturaOcra,
                    m_complementariOcra
                };
            }
        }

        private CRecuperoOcra m_recuperoOcra = null;
        private CFrequenzaOcra m_frequenzaOcra = null;
        private CForzaOcra m_forzaOcra = null;
        private CPosturaOcra m_posturaOcra = null;
        private CComplementariOcra m_complementariOcra = null;

        // costruzione 
        public CCompitoOcra()
        {
        }
        /// <summary>
        /// Only this constructor creates the five sections, and it builds the force section through
        /// its initializing overload.
        /// </summary>
        public CCompitoOcra(CValOcraCheckList owner)
        {
            m_recuperoOcra = new CRecuperoOcra();
            m_frequenzaOcra = new CFrequenzaOcra();
            m_forzaOcra = new CForzaOcra(true);
            m_posturaOcra = new CPosturaOcra();
            m_complementariOcra = new CComplementariOcra();
            m_owner = owner;
        }
        /// <summary>
        /// Copies a task through a serialize and deserialize round trip. It then points the copy at
        /// the source's owner, so the copy's Prevalenza is weighed against the same checklist.
        /// </summary>
        public static CCompitoOcra CreateFrom(CCompitoOcra src)
        {
            string s = CSerializer.Serialize(src);
            CCompitoOcra result = CSerializer.Deserialize<CCompitoOcra>(s);
            result.Owner = src.m_owner;
            return result;
        }

        // proprietà di configurazione
        public CValOcraCheckList Owner { set { m_owner = value; } }
        public string Denominazione { get { return m_denominazione; } 
            set
            {
                // Null and empty names throw, so Denominazione can be null only before its first
                // assignment.
                if (string.IsNullOrEmpty(value))
                    throw new OcraException("La denominazione del compito non può essere nulla.");
                m_denominazione = value; 
            } 
        }
        public int Durata 
        { 
            get { return m_durataMinuti; }
            set 
            {
                // Zero is accepted; a zero-minute task gets weight 0 from the owner.
                if (value < 0)
                    throw new OcraException("La durata in minuti non può essere inferiore a zero.");
                m_durataMinuti = value; 
            } 
        }
        /// <summary>
        /// Throws if no owner was set. Example: a 120-minute task in a checklist whose tasks total
        /// 480 minutes gives 0.25.
        /// </summary>
        public decimal Prevalenza { get { return m_owner.Prevalenza(this); } }
        /// <summary>
        /// A weight of 0.25 becomes 25.00%, using the current culture's decimal separator.
        /// </summary>
        public string PrevalenzaAsPercString { get { return (Prevalenza*100).ToString("F2") + "%";  } }
        public bool BraccioDx { get { return m_braccioDx; } set { m_braccioDx = value; } }
        public bool BraccioSx { get { return m_braccioSx; } set { m_braccioSx = value; } }

		public string Introduzione { get { return m_introduzione; } set { m_introduzione = value; } }
        public CRecuperoOcra RecuperoOcra { get { return m_recuperoOcra; } set { m_recuperoOcra = value; } }
        public CFrequenzaOcra FrequenzaOcra { get { return m_frequenzaOcra; } set { m_frequenzaOcra = value; } }
        public CForzaOcra ForzaOcra { get { return m_forzaOcra; } set { m_forzaOcra = value; } }
        public CPosturaOcra PosturaOcra { get { return m_posturaOcra; } set { m_posturaOcra = value; } }
        public CComplementariOcra ComplementariOcra { get { return m_complementariOcra; } set { m_complementariOcra = value; } }

        public decimal Valutazione(EOcraCalcolo tipoCalcolo)
        {
            decimal punteggioDx = 0.0M;
            decimal punteggioSx = 0.0M;

            // Each arm's total is the plain sum of the five section scores for that arm, and an
            // arm whose flag is off stays at 0. Example: right scores of 2, 3, 1.5, 4 and 0 give
            // 10.5.
            foreach (CSezioneOcraDxSx sezione in Sezioni)
            {
                if (m_braccioDx == true)
                {
                    punteggioDx += sezione.PunteggioDx;
                }
                if (m_braccioSx == true)
                {
                    punteggioSx += sezione.PunteggioSx;
                }
            }

            // For the combined calculation the larger arm total is returned. Example: right 10.5
            // and left 8 give 10.5. With BraccioDx off the right total is 0, so the left total
            // wins.
            if (tipoCalcolo == EOcraCalcolo.destro)
            {
                return punteggioDx;
            }
            else if (tipoCalcolo == EOcraCalcolo.sinistro)
            {
                return punteggioSx;
            }
            else
            {
                if (punteggioDx > punteggioSx) return punteggioDx;
                return punteggioSx;
            }
        }

        public decimal ValutazioneConPrevalenza(EOcraCalcolo tipoCalcolo)
        {
            // Example: a task score of 10.5 with weight 0.25 gives 2.625.
            return Valutazione(tipoCalcolo) * Prevalenza;
        }
        public string PunteggioIntrinsecoDxAsString { 
            get 
            {
                // A disabled arm shows three dashes instead of a zero score.
                if (BraccioDx)
                    return Valutazione(EOcraCalcolo.destro).ToString("F2"); 
                return "---";
            }
        }
        public string PunteggioIntrinsecoSxAsString { get {
                if (BraccioSx)
                    return Valutazione(EOcraCalcolo.sinistro).ToString("F2");
                return "---";
            } 
        }

    }
}
