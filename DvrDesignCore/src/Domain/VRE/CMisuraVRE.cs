/*
 * Measure text linked to one CElementoEsplosione and stored as a domain object with an int ID. The
 * hash joins the type name, the ID and the text with "|".
 */
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain.VRE
{
    public class CMisuraVRE : DomainObject<int>
    {
        private string m_Misura;

        public string Misura
        {
            get { return m_Misura; }
            set { m_Misura = value; }
        }

        private CElementoEsplosione m_ElementoEsplosione;

        public CElementoEsplosione ElementoEsplosione
        {
            get { return m_ElementoEsplosione; }
            set { m_ElementoEsplosione = value; }
        }

        public override int GetHashCode()
        {
            return (this.GetType().FullName + "|" + ID + "|" + Misura).GetHashCode();
        }
    }
}
