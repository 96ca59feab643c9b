/*
 * A content node type derived from CDvrParRtf that adds no members of its own.
 */
namespace DvrDesign.Core.Domain.VRI
{
    public class CDvrDescrAttivitaVRI:CDvrParRtf
    {
        public CDvrDescrAttivitaVRI()
            :base()
        {
        }
    }
}
