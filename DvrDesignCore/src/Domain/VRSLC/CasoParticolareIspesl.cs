/*
 * Pairs a special case's bit ID with its description, as listed in ElencoCasiParticolari.
 */
namespace DvrDesign.Core.Domain.VRSLC
{
    public class CasoParticolareIspesl
    {

        public CasoParticolareIspesl(int id, string descrizione)
        {
            ID = id;
            Descrizione = descrizione;
        }

        public int ID { get; set; }
        public string Descrizione { get; set; }

    }
}
