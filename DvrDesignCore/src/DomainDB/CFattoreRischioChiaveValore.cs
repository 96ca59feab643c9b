/*
 * Key-value entry from CChiaveValore that also holds a reference to a risk factor.
 */
namespace DvrDesign.Core.DomainDB
{
    public class CFattoreRischioChiaveValore : CChiaveValore
    {
        private CFattoreRischio m_fattoreRischio;

        public CFattoreRischio FattoreRischio
        {
            get { return m_fattoreRischio; }
            set { m_fattoreRischio = value; }
        }
    }
}
