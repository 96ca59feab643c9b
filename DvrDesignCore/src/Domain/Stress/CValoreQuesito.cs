/*
 * Represents one selectable answer in a question's range: its score, label, position, display
 * colour and owning question. Totale is a runtime counter that the totals model raises by one for
 * each answer that picked this entry.
 */
using System;
using ProjectBase.Utils;
using System.Drawing;
namespace DvrDesign.Core.Domain.Stress
{
    public class CValoreQuesito:DomainObject<Int32>
    {
        #region campi
        private int m_valore;
        private string m_descrizione;
        private int m_posizione;
        private Color m_colore;
        private CQuesito m_Quesito;
        private int m_Totale;
        #endregion
        #region proprieta'
        public int Valore
        {
            get { return m_valore; }
            set { m_valore = value; }
        }
        public string Descrizione
        {
            get { return m_descrizione; }
            set { m_descrizione = value; }
        }
        public int Posizione
        {
            get { return m_posizione; }
            set { m_posizione = value; }
        }   
        public Color Colore
        {
            get { return m_colore; }
            set { m_colore = value; }
        }

        public CQuesito Quesito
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
        #region proprieta' non mappate

        /// <summary>
        /// Totale delle risposte che hanno ricevuto questo valore
        /// </summary>
        public int Totale
        {
            get { return m_Totale; }
            set { m_Totale = value; }
        }

        #endregion
        /// <summary>
        /// Hash depends only on the runtime type and ID, unlike CQuesito, which also includes
        /// Codice, so two entries with the same ID share a hash.
        /// </summary>
        public override int GetHashCode()
        {
            return (GetType().FullName + "|" + ID).GetHashCode();
        }
    }
}
