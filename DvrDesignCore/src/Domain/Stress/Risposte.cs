/*
 * Models answers to questionnaire questions. CRispostaBase keeps either a raw value or an index
 * into the question's range and resolves the effective value from them. CRisposta holds its
 * question directly and takes its code from it, while CRispostaSpisal stores only the code and
 * looks the question up in a shared static model on each read; CRispostaIspesl uses the Ispesl
 * model instead.
 */
using System;
using ProjectBase.Utils;
namespace DvrDesign.Core.Domain.Stress
{   
    /// <summary>
    /// Classe che rappresenta la risposta a un quesito
    /// </summary>
    /// <remarks></remarks>
    public abstract class CRispostaBase : DomainObject<Int32>
	{

		private int? m_Valore;

		private CQuestionarioBase m_Questionario;

		private int m_posizione;

        private string m_Notes;
        private int? m_Indice;

		public abstract string Codice { get; protected set; }

		public abstract CQuesito Quesito { get; set; }

		/// <summary>
		/// With no Indice the stored raw value is returned. With a nonzero Indice the value is read
		/// from Quesito.Range at that position, and Indice 0 yields null. Example: Indice 3 on the
		/// GeneraRange scale gives 3.
		/// </summary>
		public int? Valore
		{
			get
			{
				if (!m_Indice.HasValue)
				{
					return m_Valore;
				}
				else if (m_Indice != 0 || ! m_Indice.HasValue)
				{
					return Quesito.Range[m_Indice.Value].Valore;
				}
				else
				{
					return null;
				}
			}
			set
			{
				m_Valore = value;
			}
		}

		public int? Indice
		{
			get
			{
				return m_Indice;
			}
			set
			{
				m_Indice = value;
			}
		}

		public CQuestionarioBase Questionario
		{
			get
			{
				return m_Questionario;
			}
			set
			{
				m_Questionario = value;
			}
		}

		public int Posizione
		{
			get
			{
				return m_posizione;
			}
			set
			{
				m_posizione = value;
			}
		}
        public string Notes
        {
            get { return m_Notes; }
            set { m_Notes = value; }
        }    

		public void SetValore(int valore)
		{
			Valore = valore;
		}

		/// <summary>
		/// Also copies the range value into the raw field. The getter ignores that field while
		/// Indice is set, but it remains if Indice is later cleared.
		/// </summary>
		public void SetIndice(int indice)
		{
			Indice = indice;
			Valore =  Quesito.Range[indice].Valore;
		}

		/// <summary>
		/// Hash uses only the runtime type and ID.
		/// </summary>
		public override int GetHashCode()
		{
			return (GetType().FullName + "|" + ID).GetHashCode();
		}

    }

    /// <summary>
    /// Risposta a un quesito
    /// </summary>
    /// <remarks></remarks>
    public class CRisposta : CRispostaBase
    {
       
        #region Campi
        private CQuesito m_Quesito;
        #endregion

        #region proprieta'
        /// <summary>
        /// Riferimento al Quesito
        /// </summary>
        /// <value></value>
        /// <returns></returns>
        /// <remarks></remarks>
        public override CQuesito Quesito
        {
            get
            {
                return m_Quesito;
            }
            set
            {
                m_Quesito = value;
            }
        }
        #endregion
        #region codice della risposta
        /// <summary>
        /// Codice del quesito a cui appartiene la risposta
        /// </summary>
        /// <remarks></remarks>
        public override string Codice
        {
            // Reads Quesito.Codice, so a null Quesito throws; the setter discards values.
            get
            {
                return Quesito.Codice;
            }
            protected set
            {
            }
        }
        #endregion


    }

    /// <summary>
    /// Rappresenta la risposta a un quesito di SPISAL
    /// </summary>
    /// <remarks></remarks>
    public class CRispostaSpisal : CRispostaBase
	{
		#region Campi
		/// <summary>
		/// One model is shared by all instances, and Quesito resolves against it on every read.
		/// </summary>
		private static CQuestionarioModelloSpisal m_modello = new CQuestionarioModelloSpisal();
		private string m_codice;
		#endregion

		#region proprieta'

		/// <summary>
		/// Codice univoco del quesito (campo Testo)
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public override string Codice
		{
			get
			{
				return m_codice;
			}
			protected set
			{
				m_codice = value;
			}
		}
		#endregion

		#region codice della risposta
		/// <summary>
		/// Codice del quesito
		/// </summary>
		/// <value></value>
		/// <returns></returns>
		/// <remarks></remarks>
		public override CQuesito Quesito
		{
			get
			{
				return m_modello.GetQuesitoByCodice(Codice);
			}
			// Only the code is kept. Assigning a question from another model stores its code, and
			// a later read returns this model's question with that code; a null value throws.
			set
			{
				m_codice = value.Codice;
			}
		}     

		#endregion
	}

    public class CRispostaIspesl : CRispostaSpisal
    {
        /// <summary>
        /// Declared as the Spisal model type but holds an Ispesl model, which derives from it.
        /// </summary>
        private static CQuestionarioModelloSpisal m_modelloIspesl = new CQuestionarioModelloIspesl();
        public override CQuesito Quesito
        {
            get
            {
                return m_modelloIspesl.GetQuesitoByCodice(Codice);
            }
            set
            {
                Codice = value.Codice;
            }
        }      
    }

}
