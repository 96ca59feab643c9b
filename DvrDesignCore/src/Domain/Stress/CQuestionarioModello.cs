/*
 * Holds a questionnaire model: a name and its list of questions, with lookup by question code. The
 * area subclass selects questions, or a SPISAL questionnaire's answers, by dimension.
 */
using System.Collections.Generic;
using ProjectBase.Utils;
using System.Diagnostics;
using NHibernate.Criterion;

namespace DvrDesign.Core.Domain.Stress
{
    public class CQuestionarioModello : DomainObject<int>
    {
        private string m_Nome;
        #region Proprietà
        public string Nome
        {
            get { return m_Nome; }
            set { m_Nome = value; }
        }

        /// <summary>
        /// The setter replaces the list; by default it is an empty list, never null.
        /// </summary>
        public IList<CQuesito> Quesiti
        {
            get { return m_Quesiti; }
            set { m_Quesiti = value; }
        }

        #endregion
        #region Campi
        /// <summary>
        /// campo NON PERSISTENTE, riservato a subclassing 
        /// </summary>
        private IList<CQuesito> m_Quesiti = new List<CQuesito>();	
        #endregion

        #region Interfaccia Pubblica
        /// <summary>
        /// Returns the first question whose Codice equals the given code, or null when none
        /// matches.
        /// </summary>
        public virtual CQuesito GetQuesitoByCodice(string codice)
        {
            foreach (CQuesito q in Quesiti)
            {
                if (q.Codice == codice)
                    return q;
            }
            return null;
        }

        /// <summary>
        /// Hash of type name and ID, so models of different subclasses with the same ID differ.
        /// </summary>
        public override int GetHashCode()
        {
            return (GetType().FullName + "|" + ID).GetHashCode();
        }
        #endregion
    }

    public class CQuestionarioModelloArea : CQuestionarioModello
    {
        /// <summary>
        /// Builds a new list of this model's questions whose Dimensione equals the indicator, in
        /// model order; empty when none match.
        /// </summary>
        public IList<CQuesito> GetQuesitiIndicatore(EQuesTipoDimensione indicatore)
        {
            IList<CQuesito> lista = new List<CQuesito>();
            foreach (CQuesito q in Quesiti)
            {
                if (q.Dimensione == indicatore)
                    lista.Add(q);
            }
            return lista;
        }

        /// <summary>
        /// Scans the given questionnaire's answers, not this model's questions, and keeps those
        /// whose question has the indicator dimension. Trace.Assert checks each answer is a
        /// CRispostaSpisal.
        /// </summary>
        public IList<CRispostaSpisal> GetRisposteIndicatore(EQuesTipoDimensione indicatore, CQuestionarioSpisal quest)
        {
            IList<CRispostaSpisal> lista = new List<CRispostaSpisal>();
            foreach (CRispostaBase r in quest.Risposte)
            {
                Trace.Assert(r is CRispostaSpisal);
                if (r.Quesito.Dimensione == indicatore)
                    lista.Add(r as CRispostaSpisal);
            }
            return lista;
        }
    } // fine di CQuestionarioModelloArea
}
