/*
 * Checklist that owns the tasks and turns their scores into an overall result. The repetitive-work
 * minutes are the sum of the task durations, and each task's weight is its duration over that sum.
 * The weighted task scores are added and then scaled by a factor chosen from the same sum.
 * GravitaValore maps a result to a severity band, which GravitaCommento and GravitaColore turn
 * into a label and a colour name.
 */
using System;
using System.Collections.Generic;

namespace DvrDesign.Core.Domain
{
    [Serializable]
    public class CValOcraCheckList: COcraDescrAttivitaLavorativa
    {
        public enum EGravita { none, Accettabile, MoltoLieve, Lieve, Medio, Elevato };

        /// <summary>
        /// AddCompito does not set a task's Owner. CCompitoOcra.Prevalenza needs the owner, while
        /// this class's own evaluation computes the weights itself.
        /// </summary>
        private List<CCompitoOcra> m_compiti = new List<CCompitoOcra>();
        public CValOcraCheckList()
        {
        }

        // descrizione di compiti/fasi
        public List<CCompitoOcra> Compiti { get { return m_compiti; } set { m_compiti = value; } }

        /// <summary>
        /// Only task durations count, and the inherited minute fields play no part. Example: tasks
        /// of 240 and 120 minutes give 360.
        /// </summary>
        public override int MinutiLavoroRip
        {
            get
            {
                int durataTotale = 0;
                foreach (CCompitoOcra compito in m_compiti)
                {
                    durataTotale += compito.Durata;
                }
                return durataTotale;
            }
        }

        // valori calcolati
        public decimal ValutazioneGlobale
        {
            // Each task contributes its larger arm, so the global value can exceed both arm
            // values. Example: tasks scoring right 10/left 0 and right 0/left 10, each with weight
            // 0.5, give 10 globally but 5 per arm before the factor.
            get { return Valutazione(EOcraCalcolo.globale); }
        }
        public decimal ValutazioneDx
        {
            get { return Valutazione(EOcraCalcolo.destro); }
        }
        public decimal ValutazioneSx
        {
            get { return Valutazione(EOcraCalcolo.sinistro); }
        }
        public EGravita GravitaValutazioneDX
        {
            get
            {
                return GravitaValore(ValutazioneDx);
            }
        }
        public EGravita GravitaValutazioneSX
        {
            get
            {
                return GravitaValore(ValutazioneSx);
            }
        }
        public EGravita GravitaValutazione
        {
            get
            {
                return GravitaValore(ValutazioneGlobale);
            }
        }


        public void AddCompito(CCompitoOcra compito)
        {
            m_compiti.Add(compito);
        }
        public void EliminaTuttiCompiti()
        {
            m_compiti.Clear();
        }
        public decimal Prevalenza(int durata)
        {
            decimal durataTotale = (decimal)MinutiLavoroRip;
            // With no tasks, or only zero-minute ones, the weight is 0 instead of a division by
            // zero. Otherwise the weights of all tasks add up to 1.
            if (durataTotale > 0)
                return (decimal)durata / durataTotale;
            return 0;
        }
        public decimal Prevalenza(CCompitoOcra compito)
        {
            return Prevalenza(compito.Durata);
        }
        public string FasciaTempoFattore
        {
            get
            {
                string s = "";
                int durata = MinutiLavoroRip;
                // Uses the same thresholds as DeterminaFattore, so the two must change together.
                // Example: 480 falls in 421 - 480, and 60 falls in 60 - 120.
                if (durata > 480)
                    s = "sup. 480";
                else if (durata > 420)
                    s = "421 - 480";
                else if (durata > 360)
                    s = "361 - 420";
                else if (durata > 300)
                    s = "301 - 360";
                else if (durata > 240)
                    s = "241 - 300";
                else if (durata > 180)
                    s = "181 - 240";
                else if (durata > 120)
                    s = "121 - 180";
                else if (durata >= 60)
                    s = "60 - 120";
                else
                    s = "inf. 60";
                return s;
            }
        }
        public decimal DeterminaFattore()
        {
            int durata = MinutiLavoroRip;
            decimal fattore = 0.0M;
            // Example: 360 is not above 360, so it falls in the next band and gives 0.925. Below
            // 60 minutes the factor is 0, and every evaluation becomes 0.
            if (durata > 480)
                fattore = 1.5M;
            else if (durata > 420)
                fattore = 1.0M;
            else if (durata > 360)
                fattore = 0.95M;
            else if (durata > 300)
                fattore = 0.925M;
            else if (durata > 240)
                fattore = 0.85M;
            else if (durata > 180)
                fattore = 0.75M;
            else if (durata > 120)
                fattore = 0.65M;
            else if (durata >= 60)
                fattore = 0.5M;
            else
                fattore = 0.0M;
            return fattore;
        }
        // -----------------
        //  metodi privati
        // -----------------
        private decimal Valutazione(EOcraCalcolo tipoCalcolo)
        {
            // calcolo la sommatoria
            decimal valutazione = 0.0M;
            // Example: tasks of 240 and 120 minutes scoring 12 and 6 give 12×0.667 + 6×0.333 = 10,
            // then 10 × 0.925 = 9.25.
            foreach (CCompitoOcra compito in Compiti)
            {
                valutazione += compito.Valutazione(tipoCalcolo) * Prevalenza(compito.Durata);
            }
            // calcolo il fattore
            decimal fattore = DeterminaFattore();

            // risultato
            valutazione = valutazione * fattore;

            return valutazione;
        }
        // ----------------
        // metodi statici
        // ----------------
        public static EGravita GravitaValore(decimal v)
        {
            EGravita g = EGravita.none;
            // Upper bounds are inclusive: 7.5 is Accettabile, 7.51 is MoltoLieve and 9.25 is
            // MoltoLieve. Every input gets a band, so none is never returned.
            if (v <= 7.5M)
                g = EGravita.Accettabile;
            else if (v <= 11M)
                g = EGravita.MoltoLieve;
            else if (v <= 14M)
                g = EGravita.Lieve;
            else  if (v <= 22.5M)
                g = EGravita.Medio;
            else
                g = EGravita.Elevato;
            return g;
        }
        public static string GravitaCommento(decimal v)
        {
            return GravitaCommento(GravitaValore(v));
        }
        public static string GravitaColore(decimal v)
        {
            return GravitaColore(GravitaValore(v));
        }
        public static string GravitaCommento(EGravita g)
        {
            switch (g)
            {
                case EGravita.none:
                    return "indefinito";
                case EGravita.Accettabile:
                    return "accettabile";
                case EGravita.MoltoLieve:
                    return "molto lieve";
                case EGravita.Lieve:
                    return "lieve";
                case EGravita.Medio:
                    return "medio";
                case EGravita.Elevato:
                    return "elevato";
            }
            // Reached only by an EGravita value outside the declared members, such as a cast
            // integer.
            throw new NotImplementedException();
        }
        public static string GravitaColore(EGravita g)
        {
            switch (g)
            {
                case EGravita.none:
                    return "---";
                case EGravita.Accettabile:
                    return "verde";
                case EGravita.MoltoLieve:
                    return "giallo";
                case EGravita.Lieve:
                    return "rosso leggero";
                case EGravita.Medio:
                    return "rosso";
                case EGravita.Elevato:
                    return "viola";
            }
            throw new NotImplementedException();
        }
    }
}
