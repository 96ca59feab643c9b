/*
 * Tree node with a fixed title heading the per-activity factors, drawn with the activity icon.
 */
using System.Drawing;
using DvrDesign.Core.Domain;

namespace DvrDesign.Core.DomainDB
{
    public class DbPerAttivita : DbNodoBase 
    {
        public DbPerAttivita() 
        {
            Titolo = "Fattori per attività";
        }
        public override Image Image16
        {
            get { return new CDvrAttivita("", 0, 0).Image16; }
        }
    }
}
