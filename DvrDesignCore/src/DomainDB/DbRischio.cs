/*
 * Tree node wrapping a risk and the sector it belongs to; its icon and title both come from the
 * wrapped risk.
 */
using System.Drawing;
using DvrDesign.Core.Domain;

namespace DvrDesign.Core.DomainDB
{
    public class DbRischio : DbNodoBase 
    {
        private CRischio m_rischio;
        private CSettore m_settore;

        public DbRischio(CSettore settore, CRischio r)
            : base("")
        {
            Settore = settore;
            Rischio = r;
        }
        
        public override Image Image16
        {
            get
            {
                return Rischio.Image16;
            }
        }
        public CRischio Rischio
        {
            get { return m_rischio; }
            set { m_rischio = value; }
        }
        public CSettore Settore
        {
            get { return m_settore; }
            set { m_settore = value; }
        }
        public override string Titolo
        {
            get
            {
                return Rischio.Titolo;
            }
            // Assignments are ignored.
            set
            {
            }
        }
        public override bool CanDelete
        {
            get { return true; }
        }
        public override int GetHashCode()
        {
            // Places the sector ID before the risk title, giving for example "<type>|3|Rumore|12";
            // an absent sector leaves that part empty.
            return (this.GetType().FullName + "|" +
                (Settore == null ? "" : Settore.ID.ToString()) + "|" +
                Rischio.Titolo + "|" + 
                Rischio.ID).GetHashCode();
        }
    }
}
