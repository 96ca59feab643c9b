using ProjectBase.Utils;

namespace DvrDesign.Core.DomainDB 
{
	/// <summary>
	/// Rappresenta la chiave di ricerca ... utilizzata ad esempio per 
	/// selezionare una tabella tra la lista delle tabelle disponibili.
	/// 
	/// Utilizzata anche dalla CChiaveValore 
	/// </summary>
	public class CChiaveRicerca : DomainObject<int> 
	{
		private string m_nome;

		public string Nome 
		{
			get { return m_nome; }
			set { m_nome = value; }
		}

		public override int GetHashCode() 
		{
			// The name is concatenated twice; the hash depends only on the runtime type and Nome,
			// so objects with equal names share a hash.
			return (this.GetType().FullName + "|" + this.Nome + "|" + this.Nome).GetHashCode();
		}
	}
}
