/*
 * Base node type for database-side document trees, and a root node that must be built with a
 * title.
 */
using mivatix.ActDoc.Core;

namespace DvrDesign.Core.DomainDB
{
    public class DbNodoBase : CActiveDocNode
    {
        public DbNodoBase()
        {
        }

        public DbNodoBase(string titolo)
            : base(titolo)
        {
        }
    }

    public class DbRoot : DbNodoBase
    {
        public DbRoot(string titolo)
            : base(titolo)
        {
        }
    }
}
