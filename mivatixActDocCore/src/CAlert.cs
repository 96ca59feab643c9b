/*
 * Immutable remark produced by a node's inspection: an error code, a title, the node it concerns
 * and a description, all fixed in the constructor and exposed read-only. CAlertCollection is the
 * plain list that OnInspect implementations add to.
 */
using System;
using System.Collections.Generic;

namespace mivatix.ActDoc.Core
{
    /// <summary>
    /// A remark found by the inspection of a node.
    /// </summary>
    public class CAlert
    {
        private EAlertCodes m_codice;
        private string m_titolo;
        private CActiveDocNode m_nodo;
        private string m_descrizione;

        /// <summary>
        /// No argument is checked, so any of them may be null.
        /// </summary>
        public CAlert(EAlertCodes codice, string titolo, CActiveDocNode nodo, string descrizione)
        {
            m_codice = codice;
            m_titolo = titolo;
            m_nodo = nodo;
            m_descrizione = descrizione;
        }

        public EAlertCodes Codice
        {
            get { return m_codice; }
        }

        public string Titolo
        {
            get { return m_titolo; }
        }

        public CActiveDocNode Nodo
        {
            get { return m_nodo; }
        }

        public string Descrizione
        {
            get { return m_descrizione; }
        }
    }

    public class CAlertCollection : List<CAlert>
    {
    }
}
