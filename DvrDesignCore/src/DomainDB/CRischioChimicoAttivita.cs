using System;
using System.Collections.Generic;
namespace DvrDesign.Core.DomainDB
{
    using System.Windows.Forms;

    using DMSoft.ObjectRepository.Interf;

    [Serializable]
    public class CRischioChimicoAttivita : CRischioChimico
    {
        /// <summary>
        /// undef (-1) marks an unset choice. The real values 0 to 2 are used directly as row
        /// indices of matriceUnoBis, so adding a value means growing that table.
        /// </summary>
        public enum EQtaUso { undef = -1,minore_10_Kg, tra_10_100_kg, maggiore_100_kg };
        /// <summary>
        /// The real values 0 to 3 are the column indices of matriceUnoBis; undef (-1) makes the
        /// first lookup return undef instead of indexing.
        /// </summary>
        public enum ETipiControllo { undef=-1, contenimento, aspirazione, segregazione, ventilazione };

        /// <summary>
        /// A new object starts each choice at its enum's zero value, not at undef. For EQtaUso and
        /// ETipiControllo that zero value is the first real option, so the first table can be read
        /// before any user input.
        /// </summary>
        private EQtaUso m_qtaUso; 
        private ETipiControllo m_tipoControllo; 
        private ETempiEsposizione m_tempoEsposizione;
        private EDistanza m_distanza; 

        /// Tabella di costruzione degli indici di gravità 
        EGravitaRischio[,] matriceUnoBis;

        /// Tabella di costruzione dell'indice di rischio
        EGravitaRischio[,] matriceDueBis; 

        /// <summary>
        /// Costruttore da database: Eredita da variabili di base
        /// </summary>
        public CRischioChimicoAttivita()
        {
			CostruisciMatriceUno();
			
			CostruisciMatriceDue();
        }

        #region Proprietà

		#region Indici
		/// Indice di esposizione
        public override decimal? FattoreEsposizione
        {
            get
            {
				// An unset input yields null instead of zero, so a missing choice is not reported
				// as a low exposure.
				decimal? iNull = this.I;
				if (iNull == null)
				{
					return null;
				}
				
				decimal? dNull = this.DeterminaDistanza();
				if (dNull == null)
				{
					return null;
				}
			
				// Example: a second-table value of 0.7 (MedioAlto) at tra_1m_3m distance (0.75)
				// gives 0.525.
				return dNull * iNull;
            }
        }
		#endregion Indici


        /// <summary>
		/// Quantità in uso
		/// </summary>
		public EQtaUso QtaUso
		{
			get {return m_qtaUso;}
			set {m_qtaUso = value;}
		}
        
		/// <summary>
		/// Tempi Esposizione
		/// </summary>
		public ETempiEsposizione TempoEsposizione
		{
			get {return m_tempoEsposizione;}
			set {m_tempoEsposizione = value;}
		}
	
		/// <summary>
		/// Tipo di controllo
		/// </summary>
		public ETipiControllo TipoControllo
		{
			get {return m_tipoControllo;}
			set {m_tipoControllo = value;}
		}
		
		/// <summary>
		/// Distanza
		/// </summary>
		public EDistanza Distanza
		{
			get {return m_distanza;}
			set {m_distanza = value;}
		}
        #endregion Proprietà

		#region Metodi
        /// <summary>
        /// Groups are added in a fixed order and then addressed by position, so each SetChecked
        /// index must match the Add order: 0 quantity, 1 control, 2 time, 3 distance.
        /// </summary>
        public override GruppiOpzioniDescr GetGruppiOpzioniDescr()
        {
            GruppiOpzioniDescr lgo = new GruppiOpzioniDescr();
            lgo.Add(GetOpzioniNome(typeof(EQtaUso)));
            lgo.Add(GetOpzioniNome(typeof(ETipiControllo)));
            lgo.Add(GetOpzioniNome(typeof(ETempiEsposizione)));
            lgo.Add(GetOpzioniNome(typeof(EDistanza)));

            lgo[0].SetChecked(this.QtaUso);
            lgo[1].SetChecked(this.TipoControllo);
            lgo[2].SetChecked(this.TempoEsposizione);
            lgo[3].SetChecked(this.Distanza);

            return lgo;
        }

        /// <summary>
        /// Restituisci le opzioni di uno specifico GroupBox
        /// </summary>
        /// <param name="t">Tipo della variabile di tipo enum</param>
        /// <returns>Descrittore gruppo opzioni</returns>
        public override GruppoOpzioniDescr GetOpzioniNome(Type t)
        {
            GruppoOpzioniDescr lgo = new GruppoOpzioniDescr();

            // Only the two enums declared in this class are described here; any other type leaves
            // the group empty and falls through to the base class.
            if (t == typeof(EQtaUso))
            {
                lgo.Titolo = "Quantità in uso (Kg)";
                lgo.AddOpzione("minore di 10 Kg", EQtaUso.minore_10_Kg);
                lgo.AddOpzione("tra 10 e 100 Kg", EQtaUso.tra_10_100_kg);
                lgo.AddOpzione("oltre 100 Kg", EQtaUso.maggiore_100_kg);
            }
            else if (t == typeof(ETipiControllo))
            {
                lgo.Titolo = "Tipologia di controllo";
                lgo.AddOpzione("Contenimento completo", ETipiControllo.contenimento);
                lgo.AddOpzione("Aspirazione localizzata", ETipiControllo.aspirazione);
                lgo.AddOpzione("Segregazione/Separazione", ETipiControllo.segregazione);
                lgo.AddOpzione("Ventilazione generale", ETipiControllo.ventilazione);
            }
            if (lgo.Opzioni.Count == 0)
            {
                lgo = base.GetOpzioniNome(t);
            }

            // Fires if neither this class nor the base produced any options for t.
            System.Diagnostics.Trace.Assert(lgo.Opzioni.Count > 0);
            return lgo;
        }

        /// <summary>
        /// Nomi and Valori are parallel arrays, with each label matching the value at the same
        /// position. The second entry reads IndicePericolosita and ValutazioneRischio from the base
        /// class.
        /// </summary>
        public override List<DeterminazioneDescr> GetDeterminazioni()
        {
            List<DeterminazioneDescr> lds = new List<DeterminazioneDescr>();

            lds.Add(new DeterminazioneDescr("Determinazione dell'indice di esposizione E|att|"));
            lds[0].Nomi = new string[] { 
                        "Determinazione dell’esposizione (E|att|)"};
            lds[0].Valori = new decimal?[] { 
                        this.FattoreEsposizione};

            lds.Add(new DeterminazioneDescr("Determinazione dell’indice di rischio R|att|"));
            lds[1].Nomi = new string[] { 
                        "Valore dell’indice di pericolosità (P)", 
                        "Determinazione del rischio da esposizione (R|att|)"};
            lds[1].Valori = new decimal?[] { 
                        this.IndicePericolosita,
                        this.ValutazioneRischio};

            return lds;
        }

        #region Proprietà di Determinzaioni di indici
        public decimal? C { get { return CRischioChimico.ValoriRisultatiMatrici2Decimal(this.GetValoreMatriceUno()); } }
        public decimal? I { get { return this.GetValoreMatriceDue(this.GetValoreMatriceUno()); } }
        public decimal? d { get { return this.DeterminaDistanza(); } }
        #endregion Proprietà di Determinzaioni di indici

		#region Definizioni tabelle
		private void CostruisciMatriceUno()
		{
			// Rows are EQtaUso (minore_10_Kg, tra_10_100_kg, maggiore_100_kg) and columns are
			// ETipiControllo (contenimento to ventilazione). All 12 cells are set to Basso, Medio
			// or Alto, and the grade never falls as quantity grows or as control moves from full
			// containment toward general ventilation.
			this.matriceUnoBis = new EGravitaRischio[3,4];
			
			// Full containment gives Basso for every quantity.
			for (int i = 0; i < 3; i++) 
			{
				matriceUnoBis[i,0] = EGravitaRischio.Basso;
			}

			matriceUnoBis[0,1] = EGravitaRischio.Basso;
			matriceUnoBis[1,1] = EGravitaRischio.Medio;
			matriceUnoBis[2,1] = EGravitaRischio.Medio;
			
			
			matriceUnoBis[0,2] = EGravitaRischio.Basso;
			matriceUnoBis[1,2] = EGravitaRischio.Medio;
			matriceUnoBis[2,2] = EGravitaRischio.Alto;
			
			matriceUnoBis[0,3] = EGravitaRischio.Medio;
			matriceUnoBis[1,3] = EGravitaRischio.Alto;
			matriceUnoBis[2,3] = EGravitaRischio.Alto;
		}

		private void CostruisciMatriceDue()
		{
			// The rows are the first matrix's result cast to int, and the columns follow
			// ETempiEsposizione (5 values). Both enums' integer values must stay inside these
			// bounds.
			this.matriceDueBis = new EGravitaRischio[3,5];

			// All 15 cells are set, and the grade never falls as the row (first-table result) or
			// the column (exposure time index) grows.
			matriceDueBis[0, 0] = EGravitaRischio.Basso;
			matriceDueBis[1, 0] = EGravitaRischio.Basso;
			matriceDueBis[2, 0] = EGravitaRischio.MedioBasso;

			matriceDueBis[0, 1] = EGravitaRischio.Basso;
			matriceDueBis[1, 1] = EGravitaRischio.MedioBasso;
			matriceDueBis[2, 1] = EGravitaRischio.MedioAlto;

			matriceDueBis[0, 2] = EGravitaRischio.MedioBasso;
			matriceDueBis[1, 2] = EGravitaRischio.MedioAlto;
			matriceDueBis[2, 2] = EGravitaRischio.Alto;

			matriceDueBis[0, 3] = EGravitaRischio.MedioBasso;
			matriceDueBis[1, 3] = EGravitaRischio.MedioAlto;
			matriceDueBis[2, 3] = EGravitaRischio.Alto;

			matriceDueBis[0, 4] = EGravitaRischio.MedioAlto;
			matriceDueBis[1, 4] = EGravitaRischio.Alto;
			matriceDueBis[2, 4] = EGravitaRischio.Alto;
		}

        #region GetValore
        /// <summary>
        /// Trova il valore enumerativo per la prima matrice
        /// </summary>
        /// <returns>Valore di enumerazione ValoriRisultatiMatrici</returns>
        private ValoriRisultatiMatrici GetValoreMatriceUno()
        {
            // verifica input definiti
            if (this.QtaUso == EQtaUso.undef) { return ValoriRisultatiMatrici.undef; }
            // If either input is still undef, the method returns undef rather than indexing with
            // -1, which would throw.
            if (this.TipoControllo == ETipiControllo.undef) { return ValoriRisultatiMatrici.undef; }

            // determina gravità
            EGravitaRischio r = this.matriceUnoBis[(int)this.QtaUso, (int)this.TipoControllo];

            // trasforma in enum
            ValoriRisultatiMatrici l = ValoriRisultatiMatrici.Uno;
            // The table holds only Basso, Medio and Alto, so every cell maps here; the Uno start
            // value is kept only for some other grade. Example: tra_10_100_kg with segregazione
            // reads [1,2] = Medio and returns Due.
            switch (r)
            {
                case EGravitaRischio.Basso:     l = ValoriRisultatiMatrici.Uno; break;
                case EGravitaRischio.Medio:     l = ValoriRisultatiMatrici.Due; break;
                case EGravitaRischio.Alto:      l = ValoriRisultatiMatrici.Tre; break;
            }
            return l;
        }
        private decimal? GetValoreMatriceDue(ValoriRisultatiMatrici valoreIndComp)
        {
            // verifica input gravità
            if (valoreIndComp == ValoriRisultatiMatrici.undef) { return null; }
            // An undef first-table result or exposure time returns null, and FattoreEsposizione
            // passes that null on as the index.
            if (this.TempoEsposizione == ETempiEsposizione.undef) { return null; }

            // determina l'esposizione
            EGravitaRischio r = this.matriceDueBis[(int)valoreIndComp, (int)this.TempoEsposizione];
            decimal l = 0.0M;
            // Grades map to 0.1, 0.3, 0.7 and 1.0. The table holds only these four grades, so the
            // 0.0 start value would remain only for another grade.
            switch (r)
            {
                case EGravitaRischio.Basso:         l = 0.1M; break;
                case EGravitaRischio.MedioBasso:    l = 0.3M; break;
                case EGravitaRischio.MedioAlto:     l = 0.7M; break;
                case EGravitaRischio.Alto:          l = 1.0M; break;
            }
            return l;
        }
        private decimal? DeterminaDistanza()
        {
            // An undef distance returns null; any other value not listed below keeps the 1.0 start
            // value.
            if (this.Distanza == EDistanza.undef) { return null; }
            decimal l = 1.0M;
            // The factor falls with distance, from 1.0 under 1 m down to 0.1 at 10 m or more.
            switch (this.Distanza)
            {
                case EDistanza.minore_1m:   l = 1.0M; break;
                case EDistanza.tra_1m_3m:   l = 0.75M; break;
                case EDistanza.tra_3m_5m:   l = 0.5M; break;
                case EDistanza.tra_5m_10m:  l = 0.25M; break;
                case EDistanza.maggiore_uguale_10m:   l = 0.1M; break;
            }

            return l;
        }
        #endregion GetValore
		#endregion Definizioni tabelle
		
		#endregion Metodi

		#region Override di Object
        /// <summary>
        /// The hash combines the runtime type name and ID, so two instances of this type with the
        /// same ID hash alike.
        /// </summary>
        public override int GetHashCode()
        {
            // questo metodo serve per rendere "unico" questo riferimento.
            return (this.GetType().FullName + "|" + this.ID).GetHashCode();
        }
		#endregion Override di object
		
		#region Dichiarazioni per serializzazione e clonazione
		#region Costruttore per serializzazione
		/// <summary>
		/// Costruttore per serializzazione
		/// </summary>
		/// <param name="info"></param>
		/// <param name="ctxt"></param>
		public CRischioChimicoAttivita(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
		{
			// The serialization constructor does not run the parameterless one, so the tables are
			// built here too; without them, any index read on a deserialized object would fail.
			this.CostruisciMatriceUno();
			this.CostruisciMatriceDue();
			
			int v;
			SerializationReader reader = SerializationReader.GetReader(info, this, out v);
			// Fields are read only for stream version 1, matching Version; for any other version
			// the choices keep their zero defaults. The read order must mirror GetObjectData
			// exactly: base data, ModalitaUso, Sostanza, then quantity, time, control and
			// distance.
			if (v == 1)
			{
				GetBaseDataFromReader(reader);
				this.ModalitaUso = reader.ReadString();
				this.Sostanza = reader.ReadObject() as CSostanza;
				// Enums are stored as plain integers, so renumbering an enum changes the meaning
				// of saved data.
				this.m_qtaUso = (EQtaUso)reader.ReadInt32();
				this.m_tempoEsposizione = (ETempiEsposizione)reader.ReadInt32();
				this.m_tipoControllo = (ETipiControllo)reader.ReadInt32();
				this.m_distanza = (EDistanza)reader.ReadInt32();
			}
		}
		#endregion Costruttore per serializzazione
		#region Override di distribuzione per serializzazione
		/// <summary>
		/// Override della serializzazione dell'oggetto per congelamento dello stato
		/// </summary>
		/// <param name="info"></param>
		/// <param name="context"></param>
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// The write order here defines the stream layout read back by the serialization
			// constructor; exposure time is written before control type.
			SerializationWriter writer = SerializationWriter.GetWriter(this);

			this.SetBaseDataToWriter(writer);
			writer.Write(this.ModalitaUso);
			writer.WriteObject(this.Sostanza);
			writer.Write((int)this.m_qtaUso);
			writer.Write((int)this.m_tempoEsposizione);
			writer.Write((int)this.m_tipoControllo);
			writer.Write((int)this.m_distanza);

			writer.AddToInfo(info);
		}
		#endregion Override di distribuzione per serializzazione
        #region Versione
        /// <summary>
        /// Questa proprietà definisce la versione della classe
        /// </summary>
        public override int Version
        {
            // Must stay in step with the v == 1 check in the serialization constructor.
            get { return 1; }
        }

        public override string DefaultName
        {
            get { return Titolo; }
        }
		#endregion Version
		#endregion Dichiarazioni per serializzazione e clonazione
    }
}
