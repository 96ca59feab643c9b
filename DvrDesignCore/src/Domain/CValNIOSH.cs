/*
 * Evaluates the lifting risk of one manual-handling task: each input (sex, age band, hand height,
 * vertical travel, horizontal distance, twist angle, grip, duration, frequency, load, workers,
 * arms) becomes a multiplier, their product times a base constant is the recommended weight limit,
 * and the load per worker divided by that limit is the lifting index. Any factor left null makes
 * the limit and the index null. The duration band and the duration in minutes are kept in step by
 * their setters. When sex or age is marked variable, the task is expanded into two or four copies.
 * The abstract composite class holds a list of these tasks for a combined index.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Xml.Serialization;
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain
{
    /// <summary>
    /// Classe di valutazione del rischio da movimentazione manuale dei carichi (NIOSH)
    /// </summary>
    [Serializable]
    public class CValNiosh
    {
        /// <summary>
        /// Nullable measures stay null until entered; a null one propagates to a null limit and
        /// index. The range comments are not enforced by the setters.
        /// </summary>
        private string m_descrizione;
        private bool m_isMaschio = false;
        private EFasceEta m_fasciaEta = EFasceEta.undef;
        private int? m_altezzaCM = null; // 0-175
        private int? m_dislocazioneCM = null; // 0-175
        private int? m_distanzaCM = null; // 25-63
        private int? m_angoloAsimmetriaGradi = null; // 0-135
        private EGiudizio m_giudizioPresa = EGiudizio.undef;
        private int? m_durataMin = null; // 15-480
        private EFasceDurata m_fasciaDurata = EFasceDurata.undef; // 15-480
        /// <summary>
        /// Lifts per minute; only used by CalcFattoreFrequenza, where zero or negative falls into
        /// the first table slot.
        /// </summary>
        private decimal m_frequenzaAlMin = 0;
        private decimal m_pesoSollevato = 0;
        private bool m_etaVariabile = false;
        private bool m_sessoVariabile = false;
        /// <summary>
        /// Defaults of one worker, two arms and complementary factor 1.0 are the neutral values of
        /// FattoreOperatoriBracciaComplementari.
        /// </summary>
        private int m_numAddetti = 1;
        private int m_numBraccia = 2;
        private decimal m_fattoriComplementari = 1.0M;

        public CValNiosh()
        {
        }

        /// <summary>
        /// Assigns through the public properties, so the setter checks apply: an empty description,
        /// a negative weight or an arm count outside 1..2 throws ApplicationException.
        /// FattoriComplementari, EtaVariabile and SessoVariabile keep their defaults.
        /// </summary>
        public CValNiosh(string descr, bool isMaschio, EFasceEta eta, int altezzaCM, int distanzaVer, int distanzaHor,
            int angolazione, EGiudizio giudizioPresa, EFasceDurata fasciaDurata, decimal freqAlMin, decimal pesoSollevato,
            int numBraccia, int numAddetti)
        {
            Descrizione = descr;
            IsMaschio = isMaschio;
            FasciaEta = eta;
            AltezzaCM = altezzaCM;
            DislocazioneCM = distanzaVer;
            DistanzaCM = distanzaHor;
            AngoloAsimmetriaGradi = angolazione;
            GiudizioPresa = giudizioPresa;
            FasciaDurata = fasciaDurata;
            FrequenzaAlMin = freqAlMin;
            PesoSollevato = pesoSollevato;
            NumBraccia = numBraccia;
            NumAddetti = numAddetti;
        }

        public CValNiosh(CValNiosh aSample)
        {
            Copy(aSample, this);
        }

        public void CopyFrom(CValNiosh aSample)
        {
            Copy(aSample, this);
        }

        /// <summary>
        /// Writes most values straight into the fields, bypassing setters. A null description
        /// copies without throwing, and the minutes and band are copied as a pair, so the
        /// FasciaDurata setter cannot clear the minutes.
        /// </summary>
        private static void Copy(CValNiosh source, CValNiosh dest)
        {
            dest.SessoVariabile = source.SessoVariabile;
            dest.EtaVariabile = source.EtaVariabile;
            dest.m_descrizione = source.Descrizione;
            dest.m_fattoriComplementari = source.FattoriComplementari;
            dest.m_isMaschio = source.IsMaschio;
            dest.m_fasciaEta = source.FasciaEta;
            dest.m_altezzaCM = source.AltezzaCM;
            dest.m_dislocazioneCM = source.DislocazioneCM;
            dest.m_distanzaCM = source.DistanzaCM;
            dest.m_angoloAsimmetriaGradi = source.AngoloAsimmetriaGradi;
            dest.m_giudizioPresa = source.GiudizioPresa;
            dest.m_durataMin = source.m_durataMin;
            dest.m_fasciaDurata = source.FasciaDurata;
            dest.m_frequenzaAlMin = source.FrequenzaAlMin;
            dest.m_pesoSollevato = source.PesoSollevato;
            dest.m_numAddetti = source.NumAddetti;
            dest.m_numBraccia = source.NumBraccia;
        }

        #region proprietà calcolate

        // calcola la costante peso in base alla definizione dei compiti
        public decimal CostantePeso
        {
            get
            {
                decimal costantePeso;
                if (IsMaschio)
                {
                    // Any age band other than da_15_a_18, including undef, gets the adult
                    // constant: male 25, female 20; the younger band gets 20 and 15.
                    if (m_fasciaEta != EFasceEta.da_15_a_18)
                        costantePeso = 25;
                    else
                        costantePeso = 20;
                }
                else
                {
                    if (m_fasciaEta != EFasceEta.da_15_a_18)
                        costantePeso = 20;
                    else
                        costantePeso = 15;
                }
                return costantePeso;
            }
        }

        // fattore altezza delle mani rispetto al pavimento
        public decimal? FattoreAltezza
        {
            get
            {
                if (m_altezzaCM == null)
                    return null;
                else
                {
                    // Heights above 175 zero the factor, and with it the whole recommended limit.
                    if (m_altezzaCM > 175)
                        return 0;

                    // formula: 1 - ABS(H-75)·0.003

                    return 1 - 0.3M * 0.01M * (Math.Abs((decimal)AltezzaCM.Value - 75.0M));
                }
            }
        }
        public string FattoreAltezzaAsString { get { return (FattoreAltezza == null) ? "--" : FattoreAltezza.Value.ToString("F2"); } }

        // calcola il fattore di dislocazione verticale (DV) in base alla definizione dei compiti
        public decimal? FattoreDislocazioneVerticale
        {
            get
            {
                if (m_dislocazioneCM == null)
                    return null;
                else
                {
                    // Travel under 25 cm, including zero or negative, returns 1 before the
                    // division, so 4.5/D never divides by zero.
                    if (m_dislocazioneCM < 25)
                        return 1;
                    if (m_dislocazioneCM > 175)
                        return 0;

                    // formula: min{0.82 + (4.5 / D),1}
                    decimal fatCalc = (0.82M + 4.5M / m_dislocazioneCM.Value);
                    if (fatCalc > 1)
                        fatCalc = 1;
                    return fatCalc;
                }
            }
        }
        public string FattoreDislocazioneVerticaleAsString { get { return (FattoreDislocazioneVerticale == null) ? "--" : FattoreDislocazioneVerticale.Value.ToString("F2"); } }

        // fattore della presa a 2 mani distanza orizzontale (DO) in base alla definizione dei compiti
        public decimal? FattoreOrizzontale
        {
            get
            {
                if (m_distanzaCM == null)
                    return null;
                else
                {
                    // DEFINIZIONE DEL FATTORE ORIZZONTALE (DO)
                    if (DistanzaCM <= 25)
                    {
                        return 1; // caso di soglia minima
                    }

                    if (DistanzaCM > 63)
                    {
                        return 0; // caso di soglia massima
                    }

                    // formula: 25 / DO
                    return 25M / DistanzaCM.Value;
                }
            }
        }
        public string FattoreOrizzontaleAsString { get { return (FattoreOrizzontale == null) ? "--" : FattoreOrizzontale.Value.ToString("F2"); } }

        // calcola il fattore di asimmetria (FA)
        public decimal? FattoreAsimmetria
        {
            get
            {
                if (m_angoloAsimmetriaGradi == null)
                    return null;
                else
                {
                    if (AngoloAsimmetriaGradi > 135)
                        return 0;

                    // Example: 90° gives 1 - 0.288 = 0.712; 135° gives 0.568, and anything above
                    // 135 is 0.
                    decimal fatAsim = 0.0032M * (decimal)AngoloAsimmetriaGradi;
                    return 1 - fatAsim;
                }
            }
        }
        public string FattoreAsimmetriaAsString { get { return (FattoreAsimmetria == null) ? "--" : FattoreAsimmetria.Value.ToString("F2"); } }

        // calcola il fattore di giudizio della presa di carico (FG)
        public decimal FattoreGiudizioPresaCarico
        {
            get
            {
                switch (m_giudizioPresa)
                {
                    case EGiudizio.scarso:
                        return 0.90M;
                    case EGiudizio.discreto:
                        return 0.95M;
                    case EGiudizio.buono:
                        return 1;
                    // An undefined grip returns 0, which zeroes the limit and makes CalcolaIndice
                    // return decimal.MaxValue.
                    default: //.undef
                        return 0;
                }
            }
        }

        // determina il fattore frequenza in base alla tabella della fascia di durata
        internal static decimal? CalcFattoreFrequenza(EFasceDurata fasciaDurata, decimal freqAlMin)
        {
            // Three 18-slot tables, one per duration band, read by position only; the final slot
            // of each is 0.00.
            decimal[] BREF = {
                                 0.85M, 0.81M, 0.75M, 0.65M, 0.55M, 0.45M, 0.35M, 0.27M, 0.22M, 0.18M, 0.15M, 0.13M,
                                 0.00M, 0.00M, 0.00M, 0.00M, 0.00M, 0.00M
                             };
            decimal[] MEDF = {
                                 0.95M, 0.92M, 0.88M, 0.84M, 0.79M, 0.72M, 0.60M, 0.50M, 0.42M, 0.35M, 0.30M, 0.26M,
                                 0.23M, 0.21M, 0.00M, 0.00M, 0.00M, 0.00M
                             };
            decimal[] LUNG = {
                                 1.00M, 0.97M, 0.94M, 0.91M, 0.88M, 0.84M, 0.80M, 0.75M, 0.70M, 0.60M, 0.52M, 0.45M,
                                 0.41M, 0.37M, 0.34M, 0.31M, 0.28M, 0.00M
                             };

            decimal[] curTable = null;

            // Shorter work uses LUNG, one to two hours MEDF, two to eight hours BREF; an undefined
            // band gives null, which nulls the limit and index.
            switch (fasciaDurata)
            {
                case EFasceDurata.meno_di_1_ora:
                    curTable = LUNG;
                    break;
                case EFasceDurata.da_1_a_2_ore:
                    curTable = MEDF;
                    break;
                case EFasceDurata.da_2_a_8_ore:
                    curTable = BREF;
                    break;
                default:
                    return null;
            }
            // Below 0.35 lifts/min the first slot is used, below 0.75 the second; above 15 the
            // last slot, which is 0 in every table.
            if (freqAlMin < (decimal)0.35)
                return curTable[0];

            if (freqAlMin < (decimal)0.75)
                return curTable[1];

            if (freqAlMin > (decimal)15.0)
            {
                return curTable[curTable.Length - 1];
            }
            else
            {
                // Math.Round on decimal rounds midpoints to even, then the index shifts by one.
                // Example: 4 lifts/min in da_1_a_2_ore gives index 5, MEDF[5] = 0.72; 2.5 rounds
                // to 2 and gives index 3; 15 gives index 16, still within the 18 slots.
                int indice = (int)Math.Round(freqAlMin);
                indice++; // la tabella parte da 0.2
                return curTable[indice];
            }
        }

        // calcola il fattore frequenza
        public decimal? FattoreFrequenza
        {
            get
            {
                return CalcFattoreFrequenza(FasciaDurata, m_frequenzaAlMin);
            }
        }

        // calcola il limite di peso raccomandato
        public decimal? PesoLimiteRaccomandato
        {
            get
            {
                // Example: adult male (25), H=75 (1), D=50 (0.91), DO=50 (0.5), 0°, good grip,
                // frequency factor 0.88, one worker with two arms: 25·0.91·0.5·0.88 = 10.01 kg.
                return CalcolaPesoLimite(FattoreFrequenza);   // nuovo: tiene conto dei dati addetti/braccia e fattori complementari
            }
        }

        /// <summary>
        /// Same limit as PesoLimiteRaccomandato but with the frequency factor fixed at 1, so it is
        /// non-null even when the duration band is undefined.
        /// </summary>
        public decimal? PRIF
        {
            get
            {
                return CalcolaPesoLimite((decimal)1.0);   // nuovo: tiene conto dei dati addetti/braccia e fattori complementari
            }
        }

        public string PesoLimiteRaccomandatoAsString { get { return (PesoLimiteRaccomandato == null) ? "---" : PesoLimiteRaccomandato.Value.ToString("F2"); } }

        // calcola l'indice di sollevamento
        public decimal? IndiceSollevamento
        {
            get
            {
                return CalcolaIndice(FattoreFrequenza);
            }
        }

        // restituisce l'indice peggiore nei casi multipli
        public decimal? IndiceSollevamentoPeggiore
        {
            get
            {
                // Only CostantePeso depends on sex and age, so forcing female and/or the younger
                // band selects the smallest constant and thus the highest index. The getter
                // temporarily changes this instance and restores both values before returning.
                bool isMaschioSaved = IsMaschio;
                EFasceEta fasciaEtaSaved = FasciaEta;

                if (SessoVariabile)
                    IsMaschio = false;
                if (EtaVariabile)
                    FasciaEta = EFasceEta.da_15_a_18;

                decimal? indiceFinale = IndiceSollevamento;

                IsMaschio = isMaschioSaved;
                FasciaEta = fasciaEtaSaved;

                return indiceFinale;
            }
        }

        public string IndiceSollevamentoAsString
        {
            get
            {
                decimal? indice = IndiceSollevamento;

                if (indice == null)
                    return "---";

                // The cast cannot fail here: the index and the limit share the same frequency
                // factor, so a non-null index implies a non-null limit. A zero limit means
                // CalcolaIndice returned decimal.MaxValue.
                if ((decimal)PesoLimiteRaccomandato == 0)
                    return "+infinito";

                return indice.Value.ToString("F2"); // formattazione numero in modo opportuno!
            }
        }

        /// <summary>
        /// Grey for no index. Otherwise the same two thresholds as SituazioneISGrado and
        /// SituazioneIS are compared inclusively, so an index equal to a threshold takes the lower
        /// band.
        /// </summary>
        public static Color SituazioneColoreIS(decimal? indice)
        {
            if (indice == null)
                return Color.FromArgb(0xB0, 0xB0, 0xB0);

            if (indice.Value <= CDvrAttivitaFattoreRischioCaricoFisico.SNOOK_NIOSH_LIM1)
                return Color.LimeGreen;
            if (indice.Value <= CDvrAttivitaFattoreRischioCaricoFisico.SNOOK_NIOSH_LIM2)
                return Color.Yellow;
            return Color.Red;
        }

        public static EGradoRischio SituazioneISGrado(decimal? indice)
        {
            if (indice == null)
                return EGradoRischio._undef;

            if (indice.Value <= CDvrAttivitaFattoreRischioCaricoFisico.SNOOK_NIOSH_LIM1)
                return EGradoRischio.basso;
            if (indice.Value <= CDvrAttivitaFattoreRischioCaricoFisico.SNOOK_NIOSH_LIM2)
                return EGradoRischio.medio;
            return EGradoRischio.alto;
        }
        public static string SituazioneIS(decimal? indice)
        {
            if (indice == null)
                return "indefinito";
            if (indice.Value <= CDvrAttivitaFattoreRischioCaricoFisico.SNOOK_NIOSH_LIM1)
                return "livello accettabile";
            if (indice.Value <= CDvrAttivitaFattoreRischioCaricoFisico.SNOOK_NIOSH_LIM2)
                return "livello di attenzione";
            return "livello di rischio";
        }

        public string Situazione
        {
            get
            {
                return SituazioneIS(IndiceSollevamento);
            }
        }

        /// <summary>
        /// Index with the frequency factor fixed at 1, paired with PRIF.
        /// </summary>
        public decimal? ISIF { get { return CalcolaIndice((decimal)1.0); } }

        public string Du
        {
            get
            {
                switch (FasciaDurata)
                {
                    case EFasceDurata.undef:
                        return "-";
                    case EFasceDurata.meno_di_1_ora:
                        return "<1h";
                    case EFasceDurata.da_1_a_2_ore:
                        return "1-2h";
                    case EFasceDurata.da_2_a_8_ore:
                        return "2-8h";
                    default:
                        return "-";
                }
            }
        }

        #endregion proprietà calcolate

        #region campi Input database

        public enum EFasceDurata
        {
            undef,
            meno_di_1_ora, // 15-60 > LUNG
            da_1_a_2_ore, // 61-120 > MEDF
            da_2_a_8_ore // 121-480 > BREF
        }

        public enum EFasceEta
        {
            undef,
            da_15_a_18,
            oltre_18,
        }

        public enum EGiudizio
        {
            undef,
            buono,
            discreto,
            scarso
        }

        public enum EGradoRischio
        {
            _undef,
            basso,
            medio,
            alto
        }

        // definisce come trattare i calcoli nella modalità "multipla" nel caso siano definiti casi multipli
        public enum EProceduraCalcoloMultipli
        {
            undef,
            singoliDistinti,
            frammisti,
            sequenziali
        }

        #endregion campi Input database

        public string Descrizione
        {
            get { return m_descrizione; }
            set
            {
                // The check runs on the trimmed value but the untrimmed value is stored. The
                // default constructor leaves the field null without passing through here.
                if (string.IsNullOrEmpty(StringsHelper.TrimIfNotNull(value)))
                    throw new ApplicationException("La descrizione del compito non può essere nulla.");
                m_descrizione = value;
            }
        }

        public bool IsMaschio { get { return m_isMaschio; } set { m_isMaschio = value; } }
        public EFasceEta FasciaEta { get { return m_fasciaEta; } set { m_fasciaEta = value; } }
        public int? AltezzaCM { get { return m_altezzaCM; } set { m_altezzaCM = value; } }
        public int? DislocazioneCM { get { return m_dislocazioneCM; } set { m_dislocazioneCM = value; } }
        public int? DistanzaCM { get { return m_distanzaCM; } set { m_distanzaCM = value; } }
        public int? AngoloAsimmetriaGradi { get { return m_angoloAsimmetriaGradi; } set { m_angoloAsimmetriaGradi = value; } }
        public EGiudizio GiudizioPresa { get { return m_giudizioPresa; } set { m_giudizioPresa = value; } }
        public string GiudizioPresaAsString
        {
            get
            {
                switch (GiudizioPresa)
                {
                    case EGiudizio.buono: return "B";
                    case EGiudizio.discreto: return "D";
                    case EGiudizio.scarso: return "S";
                    case EGiudizio.undef: return "-";
                    default: { Trace.Assert(false); return "-"; }
                }
            }
        }

        public EFasceDurata FasciaDurata
        {
            get { return m_fasciaDurata; }
            set
            {
                // se passo alla stessa fascia non cambio la durata, altrimenti azzero il valore
                EFasceDurata oldFascia = MinutiToFasciaDurata(m_durataMin);
                if (oldFascia != value)
                    m_durataMin = null;

                m_fasciaDurata = value;
            }
        }

        public int? DurataMinuti
        {
            get { return m_durataMin; }
            set
            {
                // Zero or negative minutes throw. Non-null minutes overwrite the band, e.g. 45
                // sets meno_di_1_ora; null keeps the current band.
                if (value.HasValue && value <= 0)
                    throw new ApplicationException("La durata in minuti, quando specificata, deve essere maggiore di zero.");
                if (value.HasValue) // la fascia di durata è forzata alla durata in minuti
                    m_fasciaDurata = MinutiToFasciaDurata(value);
                m_durataMin = value;
            }
        }

        public decimal FrequenzaAlMin { get { return m_frequenzaAlMin; } set { m_frequenzaAlMin = value; } }

        public decimal PesoSollevato { get { return m_pesoSollevato; } set { if (value < 0) throw new ApplicationException("Il peso sollevato non può avere un valore negativo."); m_pesoSollevato = value; } }

        // NUOVI DATI
        public int NumAddetti { get { return m_numAddetti; } set { m_numAddetti = value; } }
        /// <summary>
        /// Only 1 or 2 arms are accepted; one arm scales the limit by 0.6 in
        /// FattoreOperatoriBracciaComplementari.
        /// </summary>
        public int NumBraccia { get { return m_numBraccia; } set { if (value <= 0) throw new ApplicationException("Il numero di braccia impiegato non può essere inferiore a 1."); if (value > 2) throw new ApplicationException("Il numero di braccia impiegato non può essere superiore a 2."); m_numBraccia = value; } }
        public decimal FattoriComplementari { get { return m_fattoriComplementari; } set { m_fattoriComplementari = value; } }
        /// <summary>
        /// "N" only when the factor is exactly 1.0; any other value, above or below, gives "S".
        /// </summary>
        public string FattoriComplementariAsString { get { return (FattoriComplementari == 1.0M) ? "N" : "S"; } } // FATTORI PRESA POOR, RAPIDE, JERKY

        /// <summary>
        /// Boundaries are inclusive on the upper end: 60 gives meno_di_1_ora, 61 and 120 give
        /// da_1_a_2_ore, 121 and above give da_2_a_8_ore. Zero or negative values also map to the
        /// shortest band.
        /// </summary>
        private EFasceDurata MinutiToFasciaDurata(int? minuti)
        {
            if (minuti == null)
                return EFasceDurata.undef;
            if (minuti <= 60)
                return EFasceDurata.meno_di_1_ora;
            if (minuti <= 120)
                return EFasceDurata.da_1_a_2_ore;
            return EFasceDurata.da_2_a_8_ore;
        }

        private decimal? CalcolaPesoLimite(decimal? fattoreFreq)
        {
            decimal? plim = null;
            if (fattoreFreq != null)
            {
                // Multiplication over decimal? is lifted, so a null height, travel, distance or
                // angle factor makes the whole product null even when the frequency factor is
                // present.
                plim = CostantePeso * FattoreAltezza * FattoreDislocazioneVerticale
                    * FattoreOrizzontale
                    * FattoreAsimmetria * FattoreGiudizioPresaCarico
                    * fattoreFreq.Value
                    * FattoreOperatoriBracciaComplementari;
            }
            return plim;
        }

        private decimal? CalcolaIndice(decimal? fattoreFrequenza)
        {
            decimal? plim = CalcolaPesoLimite(fattoreFrequenza);
            if (plim == null)
                return null;

            // NUOVI DATI: il peso movimentato va diviso per il numero di addetti coinvolti
            decimal pesoMov = PesoSollevato / m_numAddetti;
            // A zero limit, from any factor at 0, maps to decimal.MaxValue; the formatters show it
            // as "+infinito", and the classifiers place it in the highest band.
            if (plim == 0)
                return decimal.MaxValue;
            return pesoMov / plim.Value;
        }

        private decimal? FattoreOperatoriBracciaComplementari
        {
            get
            {
                // Two or more workers apply 0.85 and one arm applies 0.6. Example: two workers,
                // one arm, complementary 1.0 gives 0.85·0.6 = 0.51.
                decimal f = (NumAddetti < 2) ? 1.0M : 0.85M;
                decimal f2 = (NumBraccia == 1) ? (6.0M / 10.0M) : 1.0M;

                return f * f2 * FattoriComplementari;
            }
        }

        #region Variabilita'- eta' sesso

        public bool EtaVariabile { get { return m_etaVariabile; } set { m_etaVariabile = value; } }
        public bool SessoVariabile { get { return m_sessoVariabile; } set { m_sessoVariabile = value; } }

        // restituisce il caso opportunamente modificato in base a eta e sesso variabili
        public CValNiosh GetCaso(bool isMaschio, EFasceEta fasciaEta)
        {
            // Returns null for an undefined age or when a non-variable sex or age does not match
            // the request. Example: with only sex variable and age oltre_18, (false, oltre_18)
            // yields a female copy, but (true, da_15_a_18) yields null.
            if (fasciaEta == EFasceEta.undef)
                return null;

            if (!SessoVariabile)
                if (IsMaschio != isMaschio)
                    return null;

            if (!EtaVariabile)
                if (FasciaEta != fasciaEta)
                    return null;



            // NB: usiamo il costruttore by sample che attualmente è tarato sui campi "in build"
            CValNiosh caso = new CValNiosh(this);

            caso.IsMaschio = isMaschio;
            caso.FasciaEta = fasciaEta;

            return caso;
        }

        // restituisce i casi di età e sesso in base alle variabilità definite
        public List<CValNiosh> GetCasi()
        {
            List<CValNiosh> casi = new List<CValNiosh>();

            // imposta i casi "base":
            for (int i = 0; i < NumCasi; i++)
                casi.Add(new CValNiosh(this));

            // suddividi le caratteristiche in base al giusto numero di casi
            if (NumCasi == 2)
            {
                // With NumCasi 2 exactly one flag is set; if both were set NumCasi would be 4, so
                // else here means age is the variable one. The male or adult case comes first.
                if (SessoVariabile)
                {
                    casi[0].IsMaschio = true;
                    casi[1].IsMaschio = false;
                }
                else // età variabile
                {
                    casi[0].FasciaEta = EFasceEta.oltre_18;
                    casi[1].FasciaEta = EFasceEta.da_15_a_18;
                }
            }
            else if (NumCasi == 4)
            {
                // Fixed order: male adult, female adult, male younger, female younger.
                casi[0].IsMaschio = true;
                casi[0].FasciaEta = EFasceEta.oltre_18;

                casi[1].IsMaschio = false;
                casi[1].FasciaEta = EFasceEta.oltre_18;

                casi[2].IsMaschio = true;
                casi[2].FasciaEta = EFasceEta.da_15_a_18;

                casi[3].IsMaschio = false;
                casi[3].FasciaEta = EFasceEta.da_15_a_18;
            }

            return casi;
        }

        public string GenereEtaDescr
        {
            get
            {
                string s = IsMaschio ? "M" : "F";

                // An undefined age band is labelled "(---)".
                if (FasciaEta == EFasceEta.oltre_18)
                    s += "(18-45)";
                else if (FasciaEta == EFasceEta.da_15_a_18)
                    s += "(<18 >45)";
                else
                    s += "(---)";

                return s;
            }
        }

        public int NumCasi
        {
            get
            {
                // calcola il num. casi impiegati in base alle definizioni di variabilità
                int numC = 1;
                if (SessoVariabile)
                    numC *= 2;
                if (EtaVariabile)
                    numC *= 2;
                return numC;
            }
        }

        #endregion Variabilita'- eta' sesso

        public decimal? CalcolaIndiceDaMinuti(int durataMinuti)
        {
            // Derives the band from the given minutes without changing DurataMinuti or
            // FasciaDurata, then uses the stored frequency. Example: 90 minutes uses the MEDF
            // table.
            EFasceDurata fd = MinutiToFasciaDurata(durataMinuti);
            decimal? fFreq = CalcFattoreFrequenza(fd, m_frequenzaAlMin);
            return CalcolaIndice(fFreq);
        }

        /// <summary>
        /// Rounds half up toward positive infinity: 1.235 becomes floor(124.0)/100 = 1.24, and
        /// -1.235 becomes -1.23.
        /// </summary>
        static decimal Arrotonda(decimal v)
        {
            // arrotonda alla seconda cifra decimale
            return (Math.Floor((v * 100) + 0.5M) / 100);
        }

        /// <summary>
        /// Clamps the stored minutes into [min, max], or sets them to max when absent. Example: min
        /// 61, max 120 and 30 minutes gives 61. It writes the field directly, so the duration band
        /// is not updated.
        /// </summary>
        private void AdjustDurataMin(int min, int max)
        {
            if (m_durataMin == null)
                m_durataMin = max;
            else
            {
                int curDurata = m_durataMin.Value;

                if (curDurata < min)
                    m_durataMin = min;
                if (curDurata > max)
                    m_durataMin = max;
            }
        }

    }

    /// <summary>
    /// Groups several task evaluations; subclasses supply the combined index ISC. The setter
    /// replaces the whole list reference.
    /// </summary>
    [Serializable]
    public abstract class CValNioshComposto
    {
        private List<CValNiosh> m_compiti = new List<CValNiosh>();
        public List<CValNiosh> Compiti { get { return m_compiti; } set { m_compiti = value; } }
        public abstract decimal? ISC { get; }
    }
}
