/*
 * Tree node with a fixed title heading the per-department factors, drawn with the department icon.
 */
using System.Drawing;
using DvrDesign.Core.Domain;

namespace DvrDesign.Core.DomainDB
{
    public class DbPerReparti : DbNodoBase 
    {
        public DbPerReparti() 
        {
            Titolo = "Fattori per reparti";
        }

        public override Image Image16
        {
            get{ return  new CDvrReparto("", 0, 0).Image16; }
        }
    }
}
