


/*
 * Defines a subtype of CFirma that adds no members; it offers an empty constructor and one that
 * passes incarico and nominativo to the base.
 */
namespace DvrDesign.Core.Domain
{
    public class CFirmaRLS : CFirma
    {
        public CFirmaRLS()
        {
        }
        public CFirmaRLS(string incarico, string nominativo)
            : base(incarico, nominativo)
        {
        }
    }
}
