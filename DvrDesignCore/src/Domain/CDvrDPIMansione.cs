using System.Collections.Generic;

namespace DvrDesign.Core.Domain
{
    /// <summary> viene posto a livello delle mansioni per essere ereditato dalle attività mappate alla mansione </summary>
    public class CDvrDPIMansione : CDvrParRtf
    {
        /// <summary>
        /// Sets a fixed title; the attached activity list starts empty.
        /// </summary>
        public CDvrDPIMansione():base()
        {
            Titolo = "Dispositivi di Protezione Individuale";
        }

        List<CDvrAttivita> m_listaDvrAttivita = new List<CDvrAttivita>();
        public List<CDvrAttivita> ListaDvrAttivita
        {
            get { return m_listaDvrAttivita; }
            set { m_listaDvrAttivita = value; }
        }
    }
}
