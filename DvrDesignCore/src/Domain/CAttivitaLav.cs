/*
 * Describes a work activity with a name, description and ordering position; its hash joins type
 * name, Nome and ID, so renaming changes the hash.
 */
using ProjectBase.Utils;

using DvrDesign.Core.DomainDB;

namespace DvrDesign.Core.Domain
{
    public class CAttivitaLav : DomainObject<int>
    {
        public string Nome { get; set; }
        public string Descrizione { get; set; }
        public int Posizione { get; set; }

        public override int GetHashCode()
        {
            return (this.GetType().FullName + "|" + Nome + "|" + this.ID).GetHashCode();
        }
    }
}
