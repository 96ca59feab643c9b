/*
 * Tree node for a sector, titled "Settore: " plus the sector name and hashed on type, name and ID.
 */
using System.Drawing;
using DvrDesign.Core.Domain;

namespace DvrDesign.Core.DomainDB
{
    public class DbSettore : DbNodoBase 
    {
        private CSettore m_settore; 
        /// <summary>
        /// The base title is set once from the name, but the override below rebuilds it from the
        /// current sector on each read, so replacing Settore changes the title.
        /// </summary>
        public DbSettore(CSettore settore) : base("Settore: " + settore.Nome)
        {
            Settore = settore;
        }

        public override Image Image16
        {
            get
            {
                // Uses the static sector icon.
                return CSettore.Image16;
            }
        }
        public override string Titolo
        {
            get
            {
                return "Settore: " + m_settore.Nome;
            }
        }
        public CSettore Settore
        {
            get { return m_settore; }
            set { m_settore = value; }
        }
        public override int GetHashCode()
        {
            return (this.GetType().FullName + "|" +
                m_settore.Nome + "|" +
                m_settore.ID ).GetHashCode();
        }
    }
}
