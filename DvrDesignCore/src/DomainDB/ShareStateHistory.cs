/*
 * Records one change of sharing state: when it happened, the user's ID and name, the new
 * EShareState, the revision and notes. It has no logic or validation.
 */
using System;

namespace DvrDesign.Core.DomainDB
{
    public class ShareStateHistory
    {
        public DateTime Data { get { return m_data; } set { m_data = value; } }
        public string Notes { get { return m_notes; } set { m_notes = value; } }
        public int UserId { get { return m_userId; } set { m_userId = value; } }
        public string Username { get { return m_username; } set { m_username = value; } }
        public EShareState Stato { get { return m_stato; } set { m_stato = value; } }
        public int Revisione { get { return m_revisione; } set { m_revisione = value; } }

        private int m_revisione;
        private EShareState m_stato;
        /// <summary>
        /// If never set, this stays DateTime.MinValue.
        /// </summary>
        private DateTime m_data;
        private string m_notes;
        private int m_userId;
        private string m_username;

    }
}
