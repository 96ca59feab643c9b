/*
 * Computes the skin-contact chemical exposure index from two choices, the use level and the
 * contact type. The two values index a 4 by 4 grade table built in each constructor. The grade
 * found becomes a factor of 0.1, 0.3, 0.7 or 1.0, returned by FattoreEsposizione. Option-group and
 * report methods expose the two choices and the index beside the base hazard and risk values.
 * GetObjectData and the serialization constructor store the choices in a fixed order under version
 * 1.
 */
using System;
using System.Collections.Generic;
namespace DvrDesign.Core.DomainDB
{
    using System.Windows.Forms;

    using DMSoft.ObjectRepository.Interf;

    [Serializable]
    public class CRischioChimicoCutaneo : CRischioChimico
    {
        #region Public enums
        /// <summary>
        /// undef (-1) marks a missing choice; the real values 0 to 3 are used directly as column
        /// indices of tabella.
        /// </summary>
        public enum ELivelliContatto { undef = -1, nessuno, accidentale, discontinuo, esteso }
        #endregion Public enums
        
        #region Private funds
        /// <summary>
        /// Livello del contatto cutaneo
        /// </summary>
        ELivelliContatto m_tipoContatto;

        /// <summary>
        /// Livello di sostanza in uso
        /// </summary>
        ETipiUso m_tipoUso;
        
        /// <summary>
        /// Tabella di consultazione della gravità del rischio
        /// </summary>
        EGravitaRischio[,] tabella = new EGravitaRischio[4, 4];
        #endregion Private funds

        #region Constructors
        /// <summary>
        /// Costruttore da database: Eredita da variabili di base
        /// </summary>
        public CRischioChimicoCutaneo()
        {
            // The table is filled before any read of FattoreEsposizione. The array itself comes
            // from the field initializer, which runs in both constructors.
            this.CostruisciTabella();
        }
        #endregion Constructors

        #region Proprietà
        #region Indici
        /// Indice di esposizione
        public override decimal? FattoreEsposizione
        {
            get
            {
                // Either choice being undef returns null instead of indexing the table with -1,
                // which would throw.
                if (this.m_tipoUso == ETipiUso.undef) { return null; }
                if (this.m_tipoContatto == ELivelliContatto.undef) { return null; }

                decimal k = 0;
                // Rows are (int)TipoUso and columns are (int)TipoContatto. Example: a use level
                // cast to 2 with discontinuo contact reads tabella[2,2] = Alto and returns 0.7.
                EGravitaRischio r = this.tabella[(int)this.m_tipoUso,(int)this.m_tipoContatto];
                switch (r)
				{
                    case EGravitaRischio.Basso:     k = 0.1M; break;
                    case EGravitaRischio.Medio:     k = 0.3M; break;
                    case EGravitaRischio.Alto:      k = 0.7M; break;
                    case EGravitaRischio.MoltoAlto: k = 1.0M; break;
					// Any other grade trips the assertion and leaves k at 0.
					default:
						System.Diagnostics.Trace.Assert(false); 
						break;
				}

                return k;
            }
        }
        #endregion Indici

		/// <summary>
		/// Tipo di contatto
		/// </summary>
		public ELivelliContatto TipoContatto
		{
			get { return m_tipoContatto; }
			set { m_tipoContatto = value; }
		}
	
		/// <summary>
		/// Tipi uso
		/// </summary>
		public ETipiUso TipoUso
		{
			get { return m_tipoUso; }
			set { m_tipoUso = value; }
		}
        #endregion Proprietà
        #region Metodi
        /// <summary>
        /// Groups are added in a fixed order and then addressed by position, 0 for use level and 1
        /// for contact type, so each SetChecked index must follow the Add calls.
        /// </summary>
        public override GruppiOpzioniDescr GetGruppiOpzioniDescr()
        {
            GruppiOpzioniDescr lgo = new GruppiOpzioniDescr();
            lgo.Add(GetOpzioniNome(typeof(ETipiUso)));
            lgo.Add(GetOpzioniNome(typeof(ELivelliContatto)));

            lgo[0].SetChecked(this.TipoUso);
            lgo[1].SetChecked(this.TipoContatto);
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

            // Only ELivelliContatto is described here; ETipiUso and any other type leave the group
            // empty and go to the base class.
            if (t == typeof(ELivelliContatto))
            {
                lgo.Titolo = "Tipologia di contatto";
                lgo.AddOpzione("Nessun contatto", ELivelliContatto.nessuno);
                lgo.AddOpzione("Contatto accidentale", ELivelliContatto.accidentale);
                lgo.AddOpzione("Contatto discontinuo", ELivelliContatto.discontinuo);
                lgo.AddOpzione("Contatto esteso", ELivelliContatto.esteso);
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
        /// Nomi and Valori are parallel arrays, one value per label; the second entry takes
        /// IndicePericolosita and ValutazioneRischio from the base class.
        /// </summary>
        public override List<DeterminazioneDescr> GetDeterminazioni()
        {
            List<DeterminazioneDescr> lds = new List<DeterminazioneDescr>();

            lds.Add(new DeterminazioneDescr("Determinazione dell’indice di esposizione E|cute|"));
            lds[0].Nomi = new string[] { 
                        "Determinazione dell’esposizione (E|cute|)"};
            lds[0].Valori = new decimal?[] { 
                        this.FattoreEsposizione};

            lds.Add(new DeterminazioneDescr("Determinazione dell’indice di rischio R|cute|"));
            lds[1].Nomi = new string[] { 
                        "Valore dell’indice di pericolosità (P)", 
                        "Determinazione del rischio da esposizione (R|cute|)"};
            lds[1].Valori = new decimal?[] { 
                        this.IndicePericolosita, 
                        this.ValutazioneRischio};

            return lds;
        }

		#region Definizioni tabelle
		/// <summary>
		/// Columns are ELivelliContatto values and rows are the use level index 0 to 3. Within each
		/// filled column the grade never falls as the row grows, and in each row it rises from
		/// accidentale through discontinuo to esteso.
		/// </summary>
		private void CostruisciTabella()
		{
			for (int i = 0; i < 4; i++)
			{
				tabella[i, (int)ELivelliContatto.accidentale] = EGravitaRischio.Basso;
			}

			tabella[0,(int)ELivelliContatto.accidentale] = EGravitaRischio.Basso;
			tabella[1,(int)ELivelliContatto.accidentale] = EGravitaRischio.Medio;
			tabella[2,(int)ELivelliContatto.accidentale] = EGravitaRischio.Medio;
			tabella[3,(int)ELivelliContatto.accidentale] = EGravitaRischio.Alto;
			
			tabella[0,(int)ELivelliContatto.discontinuo] = EGravitaRischio.Medio;
			tabella[1,(int)ELivelliContatto.discontinuo] = EGravitaRischio.Medio;
			tabella[2,(int)ELivelliContatto.discontinuo] = EGravitaRischio.Alto;
			tabella[3,(int)ELivelliContatto.discontinuo] = EGravitaRischio.Alto;
			
			tabella[0,(int)ELivelliContatto.esteso] = EGravitaRischio.Alto;
			tabella[1,(int)ELivelliContatto.esteso] = EGravitaRischio.Alto;
			tabella[2,(int)ELivelliContatto.esteso] = EGravitaRischio.MoltoAlto;
			tabella[3,(int)ELivelliContatto.esteso] = EGravitaRischio.MoltoAlto;		
		}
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
		public CRischioChimicoCutaneo(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
		{
			// The serialization constructor must build the table itself, because it does not call
			// the parameterless constructor.
			this.CostruisciTabella();
			
			int v;
			SerializationReader reader = SerializationReader.GetReader(info, this, out v);
			// Fields are read only for version 1. The order must mirror GetObjectData: base data,
			// ModalitaUso, Sostanza, use level, then contact type.
			if (v == 1)
			{
				GetBaseDataFromReader(reader);
				this.ModalitaUso = reader.ReadString();
				this.Sostanza = reader.ReadObject() as CSostanza;
				// Enums are stored as integers, so renumbering either enum changes the meaning of
				// saved objects.
				this.m_tipoUso = (ETipiUso)reader.ReadInt32();
				this.m_tipoContatto = (ELivelliContatto)reader.ReadInt32();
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
			// This write order is the stream layout that the serialization constructor reads back.
			SerializationWriter writer = SerializationWriter.GetWriter(this);

			this.SetBaseDataToWriter(writer);
			writer.Write(this.ModalitaUso);
			writer.WriteObject(this.Sostanza);
			writer.Write((int)this.m_tipoUso);
			writer.Write((int)this.m_tipoContatto);

			writer.AddToInfo(info);
		}
		#endregion Override di distribuzione per serializzazione
        #region Versione
        /// <summary>
        /// Questa proprietà definisce la versione della classe
        /// </summary>
        public override int Version
        {
            // Must match the v == 1 check in the serialization constructor.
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
