/*
 * A revision bound to a document node, made by copying the fields of an existing revision.
 */
using mivatix.ActDoc.Core;
using ProjectBase.Utils;
using NHibernate.Criterion;

namespace DvrDesign.Core.Domain
{
	public class CRevisioneSezStoriche : CRevisioneSez
	{		
        #region Costruttori
        public CRevisioneSezStoriche()
        {

        }

        /// <summary>
        /// Copies number, date, state and content from r (not its ID) and attaches the given node.
        /// </summary>
        public CRevisioneSezStoriche(CActiveDocNode nodo, CRevisioneSez r)
        {
            CopyFrom(r);
            m_nodo = nodo;
        }
        #endregion

        #region PROPRIETA'
        #region Campi Persistenti
        private CActiveDocNode m_nodo;
        #endregion
		public CActiveDocNode Nodo
		{
			get { return m_nodo; }
			set { m_nodo = value; }
		}
        #endregion

    }

}
