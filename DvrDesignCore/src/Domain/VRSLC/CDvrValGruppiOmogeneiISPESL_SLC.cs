using mivatix.ActDoc.Core;

using DvrDesign.Core.DomainDB;

namespace DvrDesign.Core.Domain.VRSLC
{
    /// <summary>
    /// Contenitore dei gruppi omogenei
    /// </summary>
    public class CDvrValGruppiOmogeneiISPESL_SLC : CDvrValGruppiOmogeneiSLC
    {
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="titolo"></param>
        public CDvrValGruppiOmogeneiISPESL_SLC(string titolo)
            : base(titolo)
        {
        }
        /// <summary>
        /// This is the parameterless constructor, used for serialization.
        /// </summary>
        public CDvrValGruppiOmogeneiISPESL_SLC()
        {
        }
        /// <summary>
        /// Indica se l'azienda contiene un numero di lavoratori minore o uguale a 10
        /// </summary>
        public bool Fino10Lavoratori { get; set; }



         /// <summary>
        /// Aggiunge un nuovo gruppo omogeneo e restituisce il CDvrValGruppoOmogeneoSLC creato.
        /// </summary>
        /// <param name="nomeGruppoOmogeneo"></param>
        public override CDvrValGruppoOmogeneoSLC AddGruppoOmogeneo(string nomeGruppoOmogeneo)
        {
            // This creates the Ispesl variant of the group, with the Ispesl checklist. The other
            // two sections are the same as in the base class.
            CDvrValGruppoOmogeneoSLCIspesl gruppoOmogeneo = new CDvrValGruppoOmogeneoSLCIspesl(nomeGruppoOmogeneo);
            this.AddNode(gruppoOmogeneo);
            gruppoOmogeneo.AddNode(new CDvrGruppoOmogeneoCheckListIspesl("Valutazione indicatori oggettivi"));
            gruppoOmogeneo.AddNode(new CDvrGruppoOmogeneoConsiderazioni("Considerazioni"));
            gruppoOmogeneo.AddNode(new CDvrGruppoOmogeneoMPP("Misure di prev. e protezione"));

            return gruppoOmogeneo;
        }

    }
}
