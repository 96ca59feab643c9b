/*
 * Pairs a string value with a CChiaveRicerca key, hashing type, key name and value.
 */
using ProjectBase.Utils;

namespace DvrDesign.Core.DomainDB 
{
	public class CChiaveValore : DomainObject<int> 
	{
		private CChiaveRicerca m_chiave;
		private string m_valore;

		public string Valore 
		{
			get { return m_valore; }
			set { m_valore = value; }
		}

		public CChiaveRicerca Chiave 
		{
			get { return m_chiave; }
			set { m_chiave = value; }
		}

		public override int GetHashCode() 
		{
			// A null m_chiave throws here.
			return (this.GetType().FullName + "|" + m_chiave.Nome + "|" + this.Valore).GetHashCode();
		}
	}
}
