/*
 * Holds one name string, set through the constructor or the Nome property.
 */
namespace DvrDesign.Core.Domain
{
	public class CAttivitaLavoratore
	{
		private string m_nome;

		public CAttivitaLavoratore()
		{
		}		

		public CAttivitaLavoratore(string nome)
		{
			m_nome = nome;
		}

		public string Nome
		{
			get { return m_nome; }
			set { m_nome = value; }
		}
	}
}
