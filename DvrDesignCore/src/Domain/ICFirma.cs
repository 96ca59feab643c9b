/*
 * Signature entry: an ID plus the Incarico and Nominativo of the signer.
 */
namespace DvrDesign.Core.Domain {
    public interface ICFirma {
        int ID { get; set; }
        string Incarico { get; set; }
        string Nominativo { get; set; }
    }
}
