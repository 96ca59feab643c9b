/*
 * Models filled-in stress questionnaires. The base class keeps the fill-in date, the model ID and
 * the answer list, and finds, resets or updates answers by question code. The Karasek variant
 * creates one answer per question of a given model and adds respondent data with label mappings.
 * The SPISAL variant builds its answers from three sub-models of a fresh model and stores its
 * compilers as one serialized string. CRangeFunction only holds a minimum, a maximum and a scale
 * midpoint.
 */
using System;
using System.Collections.Generic;
using ProjectBase.Utils;
using NHibernate.Criterion;

namespace DvrDesign.Core.Domain.Stress
{
    #region Classi per la gestioen degli intervalli di variazioni delle risposte
    // _DOC: classi per intervalli
	public class CRangeFunction
	{
		private decimal m_Min;
		private decimal m_Max;
		private decimal m_MediaScala;

		public decimal Min
		{
			get { return m_Min; }
			set { m_Min = value; }
		}
		public decimal Max
		{
			get { return m_Max; }
			set { m_Max = value; }
		}
		public decimal MediaScala
		{
			get { return m_MediaScala; }
			set { m_MediaScala = value; }
		}
	}
    #endregion

    //_DOC: questionario completato ***************************************************
    public class CQuestionarioBase : DomainObject<int>
    {
        #region Campi Persistenti
        private DateTime? m_DataCompilazione;
        #endregion

		#region Proprietà
		public DateTime? DataCompilazione
		{
			get { return m_DataCompilazione; }
			set { m_DataCompilazione = value; }
		}
		/// <summary>
		/// Returns "---" when no date is set, otherwise the date in dd/MMM/yyyy with the current
		/// culture's month name.
		/// </summary>
		public string DataCompilazioneAsString
		{
			get 
			{
				if (DataCompilazione == null)
					return "---";
				return DataCompilazione.Value.ToString("dd/MMM/yyyy"); 
			}
		}
		
        /// <summary>
        /// The setter replaces the whole list. The lookup and reset methods read the field
        /// directly, so they see the replacement too.
        /// </summary>
        public IList<CRispostaBase> Risposte
        {
            get { return m_Risposte; }
            set { m_Risposte = value; }
        }

		public int? IdModello
		{
			get { return m_IdModello; }
			set { m_IdModello = value; }
		}


		#endregion

		#region Campi non persistenti
		/// <summary>
		/// Starts as an empty list so constructors can append answers right away.
		/// </summary>
		private IList<CRispostaBase> m_Risposte = new List<CRispostaBase>();
		private int? m_IdModello;
		#endregion

		#region Interfaccia Pubblica
		/// <summary>
		/// True when no answer has an Indice above zero; null, zero and negative all count as not
		/// set, and an empty list gives true.
		/// </summary>
		public bool AllRisposteNonInizializzate
		{
			get
			{
				foreach (CRispostaBase r in Risposte)
					if (r.Indice != null && r.Indice > 0)
						return false;
				return true;
			}
		}
		#endregion

		#region Gestione Risposte
		/// <summary>
		/// Appends one CRisposta per model question in model order, copying its Posizione and
		/// linking it back to this questionnaire; existing answers are not cleared.
		/// </summary>
		protected void InizializzaRisposteKarasek(CQuestionarioModello modello)
		{
			CRisposta r;
			foreach (CQuesito q in modello.Quesiti)
			{
				r = new CRisposta(); 
				r.Quesito = q;
				r.Posizione = q.Posizione;
				Risposte.Add(r);
				r.Questionario = this;
			}
		}

		/// <summary>
		/// Linear search over the answers by the question's Codice; returns the first match or
		/// null.
		/// </summary>
		public CRispostaBase GetRispostaByCodice(string codice)
		{
			foreach (CRispostaBase r in m_Risposte)
			{
				if (r.Quesito.Codice == codice)
					return r;
			}
			return null;
		}

		// _DOC: azzera solo quelle specificate
		public virtual void AzzeraRisposte(IList<CRispostaBase> lista)
        {
			// Each entry in lista is matched to this questionnaire's answer by code; that answer's
			// Indice becomes 0 and its Valore null. A code with no matching answer leaves r null
			// and the assignment throws.
			CRispostaBase r;
			foreach (CRispostaBase l in lista)
			{
				r = GetRispostaByCodice(l.Codice);
				r.Indice = 0;
				r.Valore = null;
			}
        }

        /// <summary>
        /// Resets Indice on every answer but, unlike the overload with a list, leaves Valore as it
        /// is.
        /// </summary>
        public virtual void AzzeraRisposte()
        {
			foreach (CRispostaBase r in m_Risposte)
				r.Indice = 0;
        }

        // _DOC: per aggiornare solo alcune risposte mantenendo le eventuali spunta YES compilata da utente
        public virtual void AggiornaSetRisposte(IList<CRispostaBase> lista)
        {
			// Copies Indice and Notes from each given answer onto the answer with the same code
			// here; Valore and other fields are kept.
			CRispostaBase r;
            foreach (CRispostaBase l in lista)
            {
				 r = GetRispostaByCodice(l.Codice);
				 r.Indice = l.Indice;
				 r.Notes = l.Notes;
            }
			
        }
        #endregion

        #region Varie ed eventuali
        /// <summary>
        /// Hash of type name plus ID, e.g. "DvrDesign.Core.Domain.Stress.CQuestionario|5", so
        /// subclasses sharing an ID hash apart.
        /// </summary>
        public override int GetHashCode()
        {
            return (GetType().FullName + "|" + ID).GetHashCode();
        }
        #endregion
    }

    // _DOC: questionario completato KARASEK ***************************************************
    // quesiti completati, modello questionario, punteggi di un questionario compilato
    public class CQuestionario : CQuestionarioBase
    {
        #region Campi Persistenti
		private bool? m_SessoF;
		private EQuesTipoEta m_eta;
		private EQuesTipoPaeseOrigine m_PaeseOrigine;
		private EQuesTipoScolarita m_Scolarita;
        private string m_Azienda;
        private string m_CompartoLavorativo;
        private EQuesTipoAnzianitaMansione m_AnzianitaMansione;
        private string m_ProfessioneAttuale;
        // _CUSTOM:
        private int? m_idAttLavAttualmenteSvolta;

		#endregion
        #region Costruttori
		public CQuestionario()
		{

		}

        /// <summary>
        /// Records the model's ID, then creates one answer per model question.
        /// </summary>
        public CQuestionario(CQuestionarioModello modello)
        {
            IdModello = modello.ID;
            // At construction the list is still the empty one from the field initializer, so this
            // branch always runs.
            if (this.Risposte.Count == 0)
                InizializzaRisposteKarasek(modello);
        }
        #endregion
        #region Proprieta'
		public bool? SessoF
		{
			get { return m_SessoF; }
			set { m_SessoF = value; }
 		}

        /// <summary>
        /// Maps each age band to its Italian label; any value outside the listed cases throws.
        /// </summary>
        public static string EtaToDescrizione(EQuesTipoEta eta)
        {
            switch (eta)
            {
                case EQuesTipoEta.anni14_24: return "da 14 a 24 anni";
                case EQuesTipoEta.anni25_34: return "da 25 a 34 anni";
                case EQuesTipoEta.anni35_44: return "da 35 a 44 anni";
                case EQuesTipoEta.anni45_54: return "da 45 a 55 anni";
                case EQuesTipoEta.anni55_66: return "da 56 a 65 anni";
                case EQuesTipoEta.indefinito: return "indefinita";
				default: throw new Exception("Caso di tipologia età non previsto!");
            }
        }

        /// <summary>
        /// Same mapping pattern as EtaToDescrizione, for schooling levels; unlisted values throw.
        /// </summary>
        public static string ScolaritaToDescrizione(EQuesTipoScolarita scolarita)
        {
            switch (scolarita)
            {
                case EQuesTipoScolarita.elementare: return "elementare";
                case EQuesTipoScolarita.scuola_media_inferiore: return "scuola media inferiore";
                case EQuesTipoScolarita.scuola_media_superiore: return "scuola media superiore";
                case EQuesTipoScolarita.diploma: return "diploma";
                case EQuesTipoScolarita.laurea: return "laurea";
                case EQuesTipoScolarita.post_laurea: return "post-laurea";
                case EQuesTipoScolarita.indefinito: return "indefinito";
                default: throw new Exception("Caso di scolarità non previsto!");
            }
        }

        /// <summary>
        /// Same pattern for country of origin; unlisted values throw.
        /// </summary>
        public static string PaeseOrigineToDescrizione(EQuesTipoPaeseOrigine paeseOrigine)
        {
            switch (paeseOrigine)
            {
                case EQuesTipoPaeseOrigine.Italia: return "Italia";
                case EQuesTipoPaeseOrigine.Altri_paesi_europei: return "altri paesi europei";
                case EQuesTipoPaeseOrigine.America: return "America";
                case EQuesTipoPaeseOrigine.Africa: return "Africa";
                case EQuesTipoPaeseOrigine.Asia: return "Asia";
                case EQuesTipoPaeseOrigine.indefinito: return "indefinito";
                default: throw new Exception("Caso di paese d'origine non previsto!");
            }
        }

        /// <summary>
        /// Same pattern for years in the current job; unlisted values throw.
        /// </summary>
        public static string AnzianitaMansioneToDescrizione(EQuesTipoAnzianitaMansione anzianitaMansione)
        {
            switch (anzianitaMansione)
            {
                case EQuesTipoAnzianitaMansione.fino_3anni: return "fino a 3 anni";
                case EQuesTipoAnzianitaMansione.da_4_a_9: return "da 4 a 9 anni";
                case EQuesTipoAnzianitaMansione.da_10: return "10 e più anni";
                case EQuesTipoAnzianitaMansione.indefinita: return "indefinita";
                default: throw new Exception("Caso di anzianità mansione non prevista!");
            }
        }

		public EQuesTipoEta Eta
		{
			get { return m_eta; }
			set { m_eta = value; }
		}

		public EQuesTipoPaeseOrigine PaeseOrigine
		{
			get { return m_PaeseOrigine; }
			set { m_PaeseOrigine = value; }
		}

		public EQuesTipoScolarita Scolarita
		{
			get { return m_Scolarita; }
			set { m_Scolarita = value; }
		}

        public string Azienda
        {
            get { return m_Azienda; }
            set { m_Azienda = value; }
        }

        public string ProfessioneAttuale
        {
            get { return m_ProfessioneAttuale; }
            set { m_ProfessioneAttuale = value; }
        }

        public string CompartoLavorativo
        {
            get { return m_CompartoLavorativo; }
            set { m_CompartoLavorativo = value; }
        }

        public EQuesTipoAnzianitaMansione AnzianitaMansione
        {
            get { return m_AnzianitaMansione; }
            set { m_AnzianitaMansione = value; }
        }

        public int? IdAttLavAttualmenteSvolta
        {
            get { return m_idAttLavAttualmenteSvolta; }
            set { m_idAttLavAttualmenteSvolta = value; }
        }
        #endregion
    }

    // _DOC: questionario completato SPISAL ***************************************************
    // quesiti completati, modello questionario, punteggi di un questionario compilato
    public class CQuestionarioSpisal : CQuestionarioBase
    {
        #region Campi Persistenti
        private CPeriodo m_Periodo;
        private IList<CompilatoreQuest> m_Compilatori = new List<CompilatoreQuest>();
		private bool m_Archiviato;
		// _CUSTOM: 
		private int? m_idGruppoOmogeneo;
		private int m_posizione;
		#endregion

		#region Costruttore
		/// <summary>
		/// Leaves IdModello null and always builds the answers, because Risposte is still empty at
		/// this point.
		/// </summary>
		public CQuestionarioSpisal()
        {
            IdModello = null; // di default il primo!
            if (Risposte.Count == 0) 
                InizializzaRisposte();
        }
        #endregion

        #region Proprietà
		public IList<CompilatoreQuest> Compilatori
		{
			get { return m_Compilatori; }
			set { m_Compilatori = value; }
		}

		/// <summary>
		/// Joins compilers with "; ". Each is shown as Incarico, plus " [Nominativo]" when a name
		/// exists, or as the trimmed name alone when Incarico is empty; entries that end up empty
		/// are dropped. With roles "RSPP"/"X" and a second entry with no role and name " Y ", the
		/// result is "RSPP [X]; Y".
		/// </summary>
		public string CompilatoriAsString
        {
            get
            {
                string res = "";
                foreach (CompilatoreQuest c in Compilatori)
                {
                    string nom = c.Nominativo;
					string str;
					if (string.IsNullOrEmpty(c.Incarico)) // se vuoto
						str = (nom ?? "").Trim();
					else
					{
						str = c.Incarico;
						if (!string.IsNullOrEmpty(nom))
							str += " [" + nom + "]";	
					}
                    if (!string.IsNullOrEmpty(str))
                    {
                        if (!string.IsNullOrEmpty(res)) res += "; ";
                        res += str;
                    }
                }
                return res;
            }
            
        }

		public CPeriodo Periodo
		{
			get { return m_Periodo; }
			set { m_Periodo = value; }
		}

        //NB: [EMBEDDED]
        protected string CompilatoriData
        {
            // Always writes the list in the FastSimpleStringSerialization format.
            get
            {
                FastSimpleStringSerialization cs = new FastSimpleStringSerialization();
                return cs.Serialize(m_Compilatori);
            }
            // An empty or null string leaves the list unchanged. Otherwise the FastSimple format
            // is used when recognized, and CSerializer when not, so the second format is read but
            // never written back.
            set
            {
				if (!string.IsNullOrEmpty(value))
				{
					FastSimpleStringSerialization cs = new FastSimpleStringSerialization();
					if (cs.SupportedFormat(value))
					{
						m_Compilatori = cs.DeSerialize<CompilatoreQuest>(value);
					}
					else
						m_Compilatori =
							CSerializer.Deserialize<List<CompilatoreQuest>>(value);
				}
            }

        }

		public bool Archiviato
		{
			get { return m_Archiviato; }
			set { m_Archiviato = value; }
		}

		public int? IdGruppoOmogeneo
		{
			get { return m_idGruppoOmogeneo; }
			set { m_idGruppoOmogeneo = value; }
		}
		public int Posizione
		{
			get { return m_posizione; }
			set { m_posizione = value; }
		}
        #endregion

        #region Gestione Risposte
        /// <summary>
        /// Creates a new SPISAL model and appends one CRispostaSpisal per question from general
        /// indicators, then context, then content, in that order. Each answer copies the question's
        /// position and links back here.
        /// </summary>
        protected virtual void InizializzaRisposte()
        {
            CQuestionarioModelloSpisal modello = new CQuestionarioModelloSpisal();
            CRispostaSpisal r; // _CUSTOM:
            foreach (CQuesito q in modello.ModelloIndGenerali.Quesiti)
            {
                r = new CRispostaSpisal();
                r.Quesito = q;
                r.Posizione = q.Posizione; //_CUSTOM
                Risposte.Add(r);
                r.Questionario = this;
            }
            foreach (CQuesito q in modello.ModelloContesto.Quesiti)
            {
                r = new CRispostaSpisal();
                r.Quesito = q;
                r.Posizione = q.Posizione; //_CUSTOM
                Risposte.Add(r);
                r.Questionario = this;
            }
            foreach (CQuesito q in modello.ModelloContenuto.Quesiti)
            {
                r = new CRispostaSpisal();
                r.Quesito = q;
                r.Posizione = q.Posizione; //_CUSTOM
                Risposte.Add(r);
                r.Questionario = this;
            }
        }
        #endregion
        #region Interfaccia Pubblica
        public override int GetHashCode()
        {
            return (GetType().FullName + "|" + ID).GetHashCode();
        }
        #endregion
    }
}
