namespace DvrDesign.Core.Domain.VRI
{
    using System.Collections.Generic;
    using System.Windows.Forms;
    using ProjectBase.Utils;

    /// <summary>
    /// Controllo di adeguatezza.
    /// </summary>
    public class CDvrVerificaAdeguatezza : CDvrParRtf
    {
        /// <summary>
        /// Initializes a new instance of the CDvrVerificaAdeguatezza class.
        /// </summary>
        public CDvrVerificaAdeguatezza()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CDvrVerificaAdeguatezza"/> class.
        /// </summary>
        /// <param name="titolo">Titolo.</param>
        public CDvrVerificaAdeguatezza(string titolo) : base(titolo)
        {
        }

        /// <summary>
        /// Può essere cancellato?
        /// </summary>
        public override bool CanDelete
        {
            // This chapter is fixed in the document and cannot be removed by the user.
            get
            {
                return false;
            }
        }

        /// <summary>
        /// Ritorna i nodi ammissibili.
        /// </summary>
// ReSharper disable once InconsistentNaming
        public override List<System.Type> TipiNodiFiglioAmissibili
        {
            get
            {
                // Starts from the base list and adds each fire-safety sub-section only when
                // ContieneTipoNodo reports it absent. This way each sub-section can be added at
                // most once.
                List<System.Type> elenco = base.TipiNodiFiglioAmissibili;
                if (!ContieneTipoNodo(typeof(CDvrUsciteEmergenza)))
                {
                    elenco.Add(typeof(CDvrUsciteEmergenza));
                }

                if (!ContieneTipoNodo(typeof(CDvrSegnalazioneIncendio)))
                {
                    elenco.Add(typeof(CDvrSegnalazioneIncendio));
                }

                if (!ContieneTipoNodo(typeof(CDvrSistemiSpegnimento)))
                {
                    elenco.Add(typeof(CDvrSistemiSpegnimento));
                }

                if (!ContieneTipoNodo(typeof(CDvrSorvControlloManutenz)))
                {
                    elenco.Add(typeof(CDvrSorvControlloManutenz));
                }

                if (!ContieneTipoNodo(typeof(CDvrFormazione)))
                {
                    elenco.Add(typeof(CDvrFormazione));
                }

                return elenco;
            }
        }
    }
}
