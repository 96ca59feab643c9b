/*
 * Persistent link between a sector and a risk, with a position value. The two-argument constructor
 * leaves Posizione at zero. The hash code joins the type name with the text forms of Settore and
 * Rischio.
 */
using ProjectBase.Utils;

namespace DvrDesign.Core.DomainDB
{
    public class CRischioLink : DomainObject<int>
    {
        private CSettore m_settore;
        private CRischioBase m_rischio;
        private int m_posizione;

        public CRischioLink() { }
        public CRischioLink(CSettore settore, CRischioBase rischio) 
        {
            m_settore = settore;
            m_rischio = rischio;
        }

        public CSettore Settore
        {
            get { return m_settore; }
            set { m_settore = value; }
        }

        public CRischioBase Rischio
        {
            get { return m_rischio; }
            set { m_rischio = value; }
        }

        public int Posizione
        {
            get { return m_posizione; }
            set { m_posizione = value; }
        }

        public override int GetHashCode()
        {
            return (this.GetType().FullName + "|" + Settore + "|" + Rischio).GetHashCode();
        }
    }
}
