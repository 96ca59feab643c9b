/*
 * Holds the health surveillance section of a job role: it inherits its content behaviour from
 * CDvrParRtf, fixes its title when it is built, and keeps an editable list of CDvrAttivita that
 * starts empty.
 */
using System.Collections.Generic;

namespace DvrDesign.Core.Domain
{
    /// <summary> class virtuale da far corrispondere alla cartella Sorveglianza sanitaria </summary>
    public class CDvrAttivitaSorvSanitariaMansione : CDvrParRtf
    {
        public CDvrAttivitaSorvSanitariaMansione()
            : base()
        {
            Titolo = "Sorveglianza sanitaria";
        }

        List<CDvrAttivita> m_listaDvrAttivita = new List<CDvrAttivita>();
        public List<CDvrAttivita> ListaDvrAttivita
        {
            get { return m_listaDvrAttivita; }
            set { m_listaDvrAttivita = value; }
        }
    }
}
