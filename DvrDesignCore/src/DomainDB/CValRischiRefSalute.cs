namespace DvrDesign.Core.DomainDB
{
    /// <summary>
    /// La classe CValRischiRefSalute implementa il tipo di valutazione del rischio con riferimento al documento sanitario.
    /// </summary>
    public class CValRischiRefSalute : CValRischioBase
    {
        /// <summary>
        /// This kind of rating is never a draft, since the text only points to the health document.
        /// </summary>
        public override string GetAsString()
        {
            return "vedi rischi per la salute";
        }

        public override bool NonDefinita
        {
            get { return false; }
        }

    }

}
