/*
 * Turns a zone type into a display name and a conventional yearly duration text, decoded once when
 * the object is constructed.
 */
namespace DvrDesign.Core.Domain.VRE
{
    /// <summary>
    /// Classe Zona.
    /// </summary>
    public class CZona
    {
        /// <summary>
        /// Zona.
        /// </summary>
        private ETipoZona m_Tipo;

        /// <summary>
        /// Nome.
        /// </summary>
        private string m_Nome;

        /// <summary>
        /// ToolTip.
        /// </summary>
        private string m_ToolTip;
        
        /// <summary>
        /// DurataConvenzionale.
        /// </summary>
        private string m_DurataConvenzionale;

        /// <summary>
        /// Initializes a new instance of the CZona class.
        /// </summary>
        /// <param name="zona">Zona.</param>
        public CZona(ETipoZona zona)
        {
            m_Tipo = zona;
            // Fills Nome, DurataConvenzionale and ToolTip from the zone passed in. Decoding
            // happens only here.
            DecodificaZona(m_Tipo);
        }

        /// <summary>
        /// Gets or sets Nome.
        /// </summary>
        public string Nome
        {
            get
            {
                return m_Nome;
            }

            set
            {
                m_Nome = value;
            }
        }
        
        /// <summary>
        /// Gets or sets ToolTip.
        /// </summary>
        public string ToolTip
        {
            get
            {
                return m_ToolTip;
            }

            set
            {
                m_ToolTip = value;
            }
        }  

        /// <summary>
        /// Gets or sets Tipo.
        /// </summary>
        public ETipoZona Tipo
        {
            get
            {
                return m_Tipo;
            }

            set
            {
                // Setting Tipo does not decode again, so Nome and DurataConvenzionale keep
                // describing the zone given to the constructor.
                m_Tipo = value;
            }
        }

        /// <summary>
        /// Gets DurataConvenzionale.
        /// </summary>
        public string DurataConvenzionale
        {
            get
            {
                // Read-only, so its value can come only from DecodificaZona.
                return m_DurataConvenzionale;
            }
        }

        /// <summary>
        /// Decodifica la zona.
        /// </summary>
        /// <param name="zona">Zona.</param>
        private void  DecodificaZona(ETipoZona zona)
        {
            // Zones 0 and 20, 1 and 21, and 2 and 22 get the same duration text. A value not
            // listed leaves Nome and DurataConvenzionale null.
            switch (zona)
            {
                case ETipoZona.indefinita:
                    m_Nome = "Indefinita";
                    m_DurataConvenzionale = "non definita";
                    break;

                case ETipoZona.Zona_0:
                    m_Nome = "Zona 0";
                    m_DurataConvenzionale = "oltre 1000 ore l'anno";
                    break;

                case ETipoZona.Zona_1:
                    m_Nome = "Zona 1";
                    m_DurataConvenzionale = "da 10 fino a 1000 ore l'anno";
                    break;

                case ETipoZona.Zona_2:
                    m_Nome = "Zona 2";
                    m_DurataConvenzionale = "da 0,1 fino a 10 ore l'anno";
                    break;

                case ETipoZona.Zona_20:
                    m_Nome = "Zona 20";
                    m_DurataConvenzionale = "oltre 1000 ore l'anno";
                    break;

                case ETipoZona.Zona_21:
                    m_Nome = "Zona 21";
                    m_DurataConvenzionale = "da 10 fino a 1000 ore l'anno";
                    break;

                case ETipoZona.Zona_22:
                    m_Nome = "Zona 22";
                    m_DurataConvenzionale = "da 0,1 fino a 10 ore l'anno";
                    break;
               
            }

            // Assigned after the switch, so every zone, listed or not, gets the same tooltip text.
            m_ToolTip = "Da implementare";
        }
    }
}
