namespace DvrDesign.Core.Domain {
	using System;

	using ProjectBase.Utils;

	/// <summary>
	/// Open flag and status text for an archive, identified by ID.
	/// </summary>
	public class CArchiveStato : DomainObject<int> {
		private Boolean m_isOpened;
		private String m_stato;

		public Boolean IsOpened {
			get { return m_isOpened; }
			set { m_isOpened = value; }
		}

		public String Stato {
			get { return m_stato; }
			set { m_stato = value; }
		}

		/// <summary>
		/// Restituisce gli hash code dell'oggetto.
		/// Usato per poter gestire gli oggetti in liste smart.
		/// </summary>
		public override int GetHashCode() {
			// Hash depends only on type and ID.
			return (GetType().FullName + "|" + ID).GetHashCode();
		}
	}
}
