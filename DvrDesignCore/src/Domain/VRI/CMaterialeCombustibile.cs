/*
 * A combustible material entry with a description, quantity and prevention and protection
 * measures, all free text, linked to one CAmbienteIncendio. Quantita is a string, so no number or
 * unit is checked here.
 */
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain.VRI
{
    public class CMaterialeCombustibile : DomainObject<int>
    {
        
        private string m_descrizione;
        public string Descrizione
        {
            get { return m_descrizione; }
            set { m_descrizione = value; }
        }

        private string m_quantita;
        public string Quantita
        {
            get { return m_quantita; }
            set { m_quantita = value; }
        }

        private string m_misurePrevProt;
        public string MisurePrevProt
        {
            get
            {
                return m_misurePrevProt;
            }
            set
            {
                m_misurePrevProt = value;
            }
        }

        private CAmbienteIncendio m_ambiente;
        public CAmbienteIncendio Ambiente
        {
            get
            {
                return m_ambiente;
            }
            set
            {
                m_ambiente = value;
            }
        }

        /// <summary>
        /// The hash joins the type name, the description and the ID with no separator between the
        /// last two, so it changes whenever Descrizione is edited.
        /// </summary>
        public override int GetHashCode()
        {
            return (this.GetType().FullName + "|" + Descrizione + this.ID).GetHashCode();
        }
    }
}
