/*
 * Persistent link between a sector and a risk factor, with a position value. The two-argument
 * constructor leaves Posizione at zero. The hash code joins the type name with the text forms of
 * Settore and Fattore.
 */
using ProjectBase.Utils;

namespace DvrDesign.Core.DomainDB
{
    public class CFattoreRischioLink: DomainObject<int>
    {
        private CSettore m_settore;
        private CFattoreRischio m_fattore;
        private int m_posizione;

        public CFattoreRischioLink() { }
        public CFattoreRischioLink(CSettore settore, CFattoreRischio fattore) 
        {
            m_settore = settore;
            m_fattore = fattore;
        }

        public CSettore Settore
        {
            get { return m_settore; }
            set { m_settore = value; }
        }

        public CFattoreRischio Fattore
        {
            get { return m_fattore; }
            set { m_fattore = value; }
        }

        public int Posizione
        {
            get { return m_posizione; }
            set { m_posizione = value; }
        }

        public override int GetHashCode()
        {
            // Settore and Fattore are converted with their ToString, so the hash follows whatever
            // those return.
            return (this.GetType().FullName + "|" + Settore + "|" + Fattore).GetHashCode();
        }
    }
}
