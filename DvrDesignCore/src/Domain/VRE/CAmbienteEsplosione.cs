/*
 * A named explosion-risk environment stored as a domain object with an int ID. Its hash joins the
 * type name, the name and the ID, with no separator between the name and the ID.
 */
using ProjectBase.Utils;
using System.Xml.Serialization;

namespace DvrDesign.Core.Domain.VRE
{
    public class CAmbienteEsplosione : DomainObject<int>
    {
        private string m_Nome;
        
        public CAmbienteEsplosione()
        { }

        public CAmbienteEsplosione(string nome)
        {
            m_Nome = nome;
        }

        #region proprietà di dominio

        public string Nome
        {
            get { return m_Nome; }
            set { m_Nome = value; }
        }
        #endregion

        public override int GetHashCode()
        {
            return (this.GetType().FullName + "|" + m_Nome + this.ID).GetHashCode();
        }
    }
}
