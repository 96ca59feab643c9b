/*
 * Abstract base for chemical risks. The title comes from the assigned substance, and the risk
 * value multiplies an exposure factor supplied by each subclass with the substance's hazard index,
 * then is classified into text bands. GetOpzioniNome turns the shared enums into titled option
 * lists for the form, leaving undef out of every list. Clone makes a deep copy by a binary
 * serialization round trip instead of the parent's CopyTo.
 */
using System;
using System.Collections.Generic;

namespace DvrDesign.Core.DomainDB
{
    public abstract class CRischioChimico : CRischio
    {
        #region enumerazioni per le opzioni dei radiobutton

        /// <summary>
        /// Each enum starts with undef = -1, so the real choices number from 0 in declaration
        /// order, and GetOpzioniNome lists them in that order.
        /// </summary>
        public enum ETipiUso
        {
            undef = -1,
            sistemaChiuso,
            matrice,
            controllato,
            dispersivo
        }
        
        /// <summary>
        /// Uno through Quattro are 0 to 3; ValoriRisultatiMatrici2Decimal shifts them to 1 to 4.
        /// </summary>
        protected enum ValoriRisultatiMatrici
        {
            undef = -1,
            Uno,
            Due,
            Tre,
            Quattro
        }
        
        public enum ETempiEsposizione
        {
            undef = -1,
            minore_15_Min,
            tra_15min_2Ore,
            tra_2ore_4ore,
            tra_4ore_6ore,
            maggiore_6ore
        }

        public enum EDistanza
        {
            undef = -1,
            minore_1m,
            tra_1m_3m,
            tra_3m_5m,
            tra_5m_10m,
            maggiore_uguale_10m
        }

        protected enum EGravitaRischio
        {
            undef = -1,
            Basso,
            MedioBasso,
            Medio,
            MedioAlto,
            Alto,
            MoltoAlto
        }
        #endregion

        #region get options

        /// <summary>
        /// A null here makes ValutazioneRischio null.
        /// </summary>
        public abstract decimal? FattoreEsposizione { get; }

        /// <summary>
        /// Ritorna rispettivamente le descr. da usare nel form, il titolo e a lista di opzioni
        /// </summary>
        public abstract GruppiOpzioniDescr GetGruppiOpzioniDescr();

        public abstract List<DeterminazioneDescr> GetDeterminazioni();
       
        /// <summary>
        /// Each known enum type gets its title and options. Any other type returns the new group
        /// without adding a title or options; subclasses can override this to add more groups.
        /// </summary>
        public virtual GruppoOpzioniDescr GetOpzioniNome(Type t)
        {
            GruppoOpzioniDescr opzioni = new GruppoOpzioniDescr();
            if (t == typeof(ETipiUso))
            {
                opzioni.Titolo = "Tipologia d'uso";
                opzioni.AddOpzione("Sistema chiuso", ETipiUso.sistemaChiuso);
                opzioni.AddOpzione("Inclusione in matrice", ETipiUso.matrice);
                opzioni.AddOpzione("Uso controllato", ETipiUso.controllato);
                opzioni.AddOpzione("Uso dispersivo", ETipiUso.dispersivo);
            }
            if (t == typeof(ETempiEsposizione))
            {
                opzioni.Titolo = "Tempo di esposizione";
                opzioni.AddOpzione("< 15 minuti", ETempiEsposizione.minore_15_Min);
                opzioni.AddOpzione("15 min - 2 ore", ETempiEsposizione.tra_15min_2Ore);
                opzioni.AddOpzione("2 ore - 4 ore", ETempiEsposizione.tra_2ore_4ore);
                opzioni.AddOpzione("4 ore - 6 ore", ETempiEsposizione.tra_4ore_6ore);
                opzioni.AddOpzione("> 6 ore", ETempiEsposizione.maggiore_6ore);
            }
            if (t == typeof(EDistanza))
            {
                opzioni.Titolo = "Distanza";
                opzioni.AddOpzione("Inferiore a 1 metro", EDistanza.minore_1m);
                opzioni.AddOpzione("Da 1 a 3 metri", EDistanza.tra_1m_3m);
                opzioni.AddOpzione("Da 3 a 5 metri", EDistanza.tra_3m_5m);
                opzioni.AddOpzione("Da 5 a 10 metri", EDistanza.tra_5m_10m);
                opzioni.AddOpzione("Oltre o uguale a 10 metri", EDistanza.maggiore_uguale_10m);
            }
            return opzioni;
        }

        #endregion

        #region dom
        public virtual decimal? IndicePericolosita
        {
            get {
                // Gives null when no substance is set or it has no hazard index; otherwise returns
                // the index converted to decimal.
                if (Sostanza == null)
                    return null;
                if (!Sostanza.IndicePericolo.HasValue)
                    return null;
                return Convert.ToDecimal(Sostanza.IndicePericolo.Value);
            }
        }

        public virtual decimal? ValutazioneRischio
        {
            get
            {
                // Lifted multiplication: the result is null if either factor is null; for example,
                // 2 × 12.5 gives 25.
                return FattoreEsposizione * IndicePericolosita;
            }
        }

        public string ValutazioneRischioAsString
        {
            get { 
                decimal? vr = ValutazioneRischio;
                if (!vr.HasValue)
                    return "--";
                // F2 keeps two decimals with the current culture's separator, so 25 prints as
                // 25.00 or 25,00.
                return vr.Value.ToString("F2");
            }
        }
        
        public bool? Moderato
        {
            get { 
                decimal? vr = ValutazioneRischio;
                if (!vr.HasValue)
                    return null;

                // Values below 21 count as moderate: 20.99 gives true and 21 gives false.
                decimal v = vr.Value;
                return (v < 21.0m && vr.HasValue);
            }

        }

        public string DescrRischioSintesi
        {
            get {
                // Three outcomes: no value gives indefinito, a value of 21 or more gives the
                // not-irrelevant text, and a value below 21 gives the irrelevant text.
                bool? b = Moderato;
                if (!b.HasValue)
                    return "indefinito";
                if (!b.Value)
                    return "non irrilevante per la salute";
                return "irrilevante per la salute";
            }
        }

        public string DescrRischio
        {
            get
            {
                string s;
                decimal? vr = ValutazioneRischio;
                if (!vr.HasValue)
                    return "indefinito"; 
                
                s = vr.Value.ToString("f2");
                s += " - Rischio ";
                
                // Bands are checked from the top. Above 80 gives grave, above 40 elevato, and from
                // 21 superiore al moderato. From 15 the whole text is replaced by the uncertainty
                // label, without the number. From 0.1 the label is moderato, and below 0.1 the
                // text ends after "Rischio ". For example, 45.5 gives "45.50 - Rischio elevato".
                if (vr > 80.0m && vr.HasValue)
                    s += "grave";
                else if (vr > 40.0m && vr.HasValue)
                    s += "elevato";
                else if (vr >= 21.0m && vr.HasValue)
                    s += "superiore al moderato";
                else if (vr >= 15.0m && vr.HasValue)
                    s = "Intervallo di incertezza";
                else if (vr >= 0.1m && vr.HasValue)
                    s += "moderato";

                return s;
            }
        }
        
        private CSostanza m_sostanza;        
        public CSostanza Sostanza
        {
            get { return m_sostanza; }
            set { m_sostanza = value; }
        }

        private string m_modalitaUso;
        public string ModalitaUso
        {
            get { return m_modalitaUso; }
            set { m_modalitaUso = value; }
        }

        #endregion

        #region override prop
        /// <summary>
        /// The title always follows the substance and the setter discards its value, so assignments
        /// from the reader or from CopyTo leave it unchanged.
        /// </summary>
        public override string Titolo
        {
            get
            {
                if (Sostanza == null)
                    return "Sostanza non definita.";
                return Sostanza.Nome;
            }
            set {}
        }
        #endregion

        /// <summary>
        /// Maps undef to null and every other value to its ordinal plus one; for example, Tre (2)
        /// becomes 3.
        /// </summary>
        protected static decimal? ValoriRisultatiMatrici2Decimal(ValoriRisultatiMatrici v)
        {
            if(v == ValoriRisultatiMatrici.undef)
                return null;
            return Convert.ToDecimal(v) + 1.0m;
        }

        /// <summary>
        /// Makes a deep copy through a binary serialization round trip in memory. Everything
        /// written during serialization is rebuilt in a new object of the runtime type through its
        /// serialization constructor, rather than in the plain CRischio that CopyTo fills.
        /// </summary>
        public override CRischio Clone()
        {
            System.Runtime.Serialization.IFormatter formatter = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter();
            System.IO.Stream stream = new System.IO.MemoryStream();
            using (stream)
            {
                formatter.Serialize(stream, this);
                // The stream is rewound because serializing leaves the position at its end, where
                // deserializing would find nothing to read.
                stream.Seek(0, System.IO.SeekOrigin.Begin);
                return (CRischio)formatter.Deserialize(stream);
            }
        }
    }
}
