/*
 * Holds one explosion-risk evaluation as an integer ID plus a list of elements, which starts empty
 * and can be replaced only from inside the class.
 */
using System.Collections;
using System.Collections.Generic;

using DvrDesign.Core.Domain;


namespace DvrDesign.Core.Domain.VRE
{
	/// <summary>
	/// Rappresenta la valutazione del rischio di esplosione
	/// </summary>
	public class CValRischioEsplosione
	{
		int m_id;
		public CValRischioEsplosione()
		{
			
		}


		public int ID
		{
			get
			{
				return m_id;
			}
			set
			{
				m_id=value;
			}
		}
		IList<CElementoEsplosione> m_elementi = new List<CElementoEsplosione>();
		public IList<CElementoEsplosione> Elementi
		{
			get { return m_elementi; }
			private set { m_elementi = value; }
		}	
		/// <summary>
		/// Hashes the full type name joined to the ID by a bar, so ID 7 hashes text ending in "|7";
		/// changing ID changes the hash.
		/// </summary>
		public override int GetHashCode()
		{
			
			return (this.GetType().FullName + "|" + ID).GetHashCode();
		}
	}
}
