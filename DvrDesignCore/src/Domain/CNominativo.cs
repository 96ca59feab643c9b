/*
 * Holds a surname and a given name. Sorting compares surname and then name, ignoring case, while
 * Equals and GetHashCode compare both fields exactly, so two values can sort as equal yet be
 * unequal.
 */
using System;

namespace DvrDesign.Core.Domain {
	[Serializable]
	public class CNominativo : IComparable {
		private String m_nome, m_cognome;

		public CNominativo() { }
		public CNominativo(String cognome, String nome) {
			m_cognome = cognome; m_nome = nome;
		}

		public String Nome { get { return m_nome; } set { m_nome = value; } }
		public String Cognome { get { return m_cognome; } set { m_cognome = value; } }
		/// <summary>
		/// Trim drops the joining space when either part is empty or null, e.g. surname "X" with a
		/// null name gives "X".
		/// </summary>
		public String Nominativo { get { return (Cognome + " " + Nome).Trim(); } }

		#region IComparable Members

		public int CompareTo(object obj) {
			if (obj is CNominativo) {
				CNominativo p = (CNominativo)obj;
				int c = String.Compare(Cognome, p.Cognome, true);
				if (c == 0)
					c = String.Compare(Nome, p.Nome, true);
				return c;
			}
			else
				throw new ArgumentException(String.Format(
					"Cannot compare a CNominativo to an {0}", obj.GetType()));
		}

		#endregion

		public bool Equals(CNominativo other) {
			if (ReferenceEquals(null, other)) return false;
			if (ReferenceEquals(this, other)) return true;
			return Equals(other.m_nome, m_nome) && Equals(other.m_cognome, m_cognome);
		}

		public override bool Equals(object obj) {
			if (ReferenceEquals(null, obj)) return false;
			if (ReferenceEquals(this, obj)) return true;
			// Requires the exact type, so a subclass instance is never equal to a CNominativo.
			if (obj.GetType() != typeof(CNominativo)) return false;
			return Equals((CNominativo)obj);
		}

		public override int GetHashCode() {
			unchecked {
				// Null fields contribute 0, so objects that Equals treats as equal get the same
				// hash.
				return ((m_nome != null ? m_nome.GetHashCode() : 0) * 397) ^ (m_cognome != null ? m_cognome.GetHashCode() : 0);
			}
		}
	}
}
