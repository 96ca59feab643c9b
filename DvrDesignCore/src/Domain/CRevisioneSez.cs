/*
 * Holds one revision of a section: number, date, state and text. It formats the revision for
 * display, copies and clones it, and hashes and compares it field by field.
 */
using System;
using mivatix.ActDoc.Core;
using ProjectBase.Utils;
using NHibernate.Criterion;

namespace DvrDesign.Core.Domain
{
	public class CRevisioneSez : DomainObject<int>
	{
		#region Campi persistenti
		DateTime m_data;
		int m_revNumber;
		EStatoRevisione m_stato;
		string m_contenuto;
		#endregion

		#region Costruttori
		public CRevisioneSez()
		{

		}

		public CRevisioneSez(int revNum, DateTime data)
		{
			Data = data;
			RevNumber = revNum;
		}
		#endregion

		#region Proprietà aggiuntiva
		public string RevNumAsString
		{
			// The "00" format pads to two digits: revision 3 becomes "03", revision 12 stays "12".
			get { return RevNumber.ToString("00"); }
		}

		public string DateAsString
		{
			// MMM gives the month abbreviation of the current culture, so the text depends on the
			// locale.
			get { return Data.ToString("dd/MMM/yyyy"); }
		}

		/// <summary>
		/// Revision 3 yields "03 del " followed by the formatted date.
		/// </summary>
		public string GetAsString()
		{
			return RevNumAsString + " del " + DateAsString;
		}
		#endregion

		#region Proprietà principali

		public DateTime Data
		{
			get { return m_data; }
			set { m_data = value; }
		}

		public EStatoRevisione Stato
		{
			get { return m_stato; }
			set { m_stato = value; }
		}

		public int RevNumber
		{
			get { return m_revNumber; }
			set { m_revNumber = value; }
		}

		public string Contenuto
		{
			get { return m_contenuto; }
			set { m_contenuto = value; }
		}
		#endregion

		/// <summary>
		/// The constructor sets number and date, then CopyFrom also copies state and content; the
		/// ID is not carried over to the clone.
		/// </summary>
		public CRevisioneSez Clone()
		{
			CRevisioneSez obj = new CRevisioneSez(RevNumber, Data);
			obj.CopyFrom(this);
			return obj;
		}

		public void CopyFrom(CRevisioneSez aSample)
		{
			RevNumber = aSample.RevNumber;
			Data = aSample.Data;
			Stato = aSample.Stato;
			Contenuto = aSample.Contenuto;
		}

		/// <summary>
		/// Mixes ID, date, number and state with multiplier 29; Contenuto does not take part, and
		/// changing any of the four fields changes the hash.
		/// </summary>
		public override int GetHashCode()
		{
			int result = ID.GetHashCode();
			result = 29 * result + m_data.GetHashCode();
			result = 29 * result + m_revNumber;
			result = 29 * result + m_stato.GetHashCode();
			return result;
		}

		/// <summary>
		/// Compares number, date, state and content by value; the ID is ignored, so two revisions
		/// with different IDs and equal fields are not different.
		/// </summary>
		public bool IsDifferent(CRevisioneSez r)
		{
			return
				RevNumber != r.RevNumber ||
				Data != r.Data ||
				Stato != r.Stato ||
				Contenuto != r.Contenuto ;
		}
	}
}
