/*
 * Models a prevention/protection measure tied to a CRischio, with a description, a primary flag, a
 * periodicity, a thumbnail and two child lists of images and surveillance/measurement links. Each
 * child in those lists points back to this measure. The copy constructor and the serialization
 * constructor both fill the lists and then rebuild those back-references. AddSorvMis prevents
 * duplicate links by comparing the target's ID. GetObjectData writes fields in a fixed order that
 * the reading constructor replays only for file version 1, matching Version.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using DMSoft.ObjectRepository.Interf;
using ProjectBase.Utils;

namespace DvrDesign.Core.DomainDB
{
	[Serializable]
	public class CMisurePrevProt : DomainObject<int>, IStoreableObject
	{
		private CRischio m_rischio;
		private string m_descrizione;
		private bool m_primario;
		private System.Drawing.Image m_imagesThumbnail;
		/// <summary>
		/// The lists and the periodicity start non-null, so the copy constructor and AddSorvMis can
		/// add to them directly.
		/// </summary>
		private IList<CSorvMisurazioneMPP> m_sorvMisurazioni = new List<CSorvMisurazioneMPP>();
		private CPeriodicita m_periodicita = new CPeriodicita();
		private IList<CImmagineMPP> m_immagini = new List<CImmagineMPP>();

		// ================================================================= constructors
		public CMisurePrevProt()
		{
		}
		/// <summary>
		/// Copies the description, the flag and the periodicity values into this instance's own
		/// CPeriodicita instead of sharing the source's. Each child is copied through its own copy
		/// constructor and re-pointed at this instance. Rischio, ImagesThumbnail and ID are not
		/// copied.
		/// </summary>
		public CMisurePrevProt(CMisurePrevProt mpp)
		{
			this.Descrizione = mpp.Descrizione;
			this.Primario = mpp.Primario;
			this.Periodicita.UM = mpp.Periodicita.UM;
			this.Periodicita.Num = mpp.Periodicita.Num;
			foreach (CImmagineMPP imm in mpp.Immagini)
			{
				CImmagineMPP myImm = new CImmagineMPP(imm);
				myImm.MisPrevProt = this;
				this.Immagini.Add(myImm);
			}
			foreach (CSorvMisurazioneMPP xsmm in mpp.SorvMisurazioni)
			{
				CSorvMisurazioneMPP myXsmm = new CSorvMisurazioneMPP(xsmm);
				myXsmm.MisuraPrevProt = this;
				this.SorvMisurazioni.Add(myXsmm);
			}
		} // new
		// ================================================================= properties
		public CPeriodicita Periodicita
		{
			get
			{
				return m_periodicita;
			} // get
			set
			{
				m_periodicita = value;
			} // set
		} // Periodicita
		public string PeriodicitaAsString
		{
			get
			{
				return Periodicita.GetAsString();
			}
		} // PeriodicitaAsString
		public IList<CSorvMisurazioneMPP> SorvMisurazioni
		{
			get
			{
				return m_sorvMisurazioni;
			} // get
			set
			{
				m_sorvMisurazioni = value;
			} // set
		} // SorvMisurazioni
		public string GetSorvMisurazioniCodici(string separator)
		{
			string s = string.Empty;
			// Puts the separator before every code except while s is still empty. With codes "A"
			// and "B" and separator "; ", the result is "A; B". A leading empty code leaves no
			// separator behind it.
			foreach (CSorvMisurazioneMPP sm in m_sorvMisurazioni)
			{
				if (! string.IsNullOrEmpty(s))
					s += separator;
				s += sm.SorvMis.Codice_;
			} // foreach
			return s;
		} // GetSorvMisurazioniCodici
		public string SorvMisurazioniCodici
		{
			get
			{
				return GetSorvMisurazioniCodici("; ");
			} // get
		} // SorvMisurazioniCodici
		public bool Primario
		{
			get
			{
				return m_primario;
			} // get
			set
			{
				m_primario = value;
			} // set
		} // Primario
		public string Descrizione
		{
			get
			{
				return m_descrizione;
			} // get
			set
			{
				// Null or empty assignments are ignored and keep the previous value, so the copy
				// constructor and the reader cannot blank an existing description.
				if (!string.IsNullOrEmpty(value))
				{
					m_descrizione = value;
				} // if
			} // set
		} // Descrizione
		public string DescrizioneTruncated
		{
			get
			{
				string desc = Descrizione;
				const int MAX_LEN = 400;
				// Text of up to 400 characters is returned whole. Longer text keeps its first 400
				// characters plus a 13-character marker, so 450 characters become 413.
				if (desc.Length <= MAX_LEN)
					return desc;
				string truncated = desc.Substring(0, MAX_LEN) + "...[CONTINUA]";
				// This only matters for texts of 401 to 412 characters. For example, a
				// 405-character text would grow to 413, so the full text is returned instead.
				if (truncated.Length > desc.Length)
					truncated = desc;
				return truncated;
			} // get
		} // DescrizioneTruncated
		public CRischio Rischio
		{
			get
			{
				return m_rischio;
			} // get
			set
			{
				m_rischio = value;
			} // set
		} // Rischio
		public System.Drawing.Image ImagesThumbnail
		{
			get
			{
				return m_imagesThumbnail;
			} // get
			set
			{
				m_imagesThumbnail = value;
			} // set
		} // ImagesThumbnail
		public IList<CImmagineMPP> Immagini
		{
			get
			{
				return m_immagini;
			} // get
			set
			{
				m_immagini = value;
			} // set
		} // Immagini
		public string ImmaginiRiepilogo
		{
			get
			{
				// The wording depends on the count: 0, 1 or many, where 3 gives "3 immagini.".
				int num = Immagini.Count;
				if (num == 0)
					return "nessuna immagine.";
				else if (num == 1)
					return "Una immagine.";
				else
					return num.ToString() + " immagini.";
			}
		} // ImmaginiRiepilogo
		// ================================================================= methods
		public override int GetHashCode()
		{
			// Only the type name and ID are hashed, so instances with the same ID hash alike
			// whatever their content.
			return (this.GetType().FullName + "|" + ID.ToString()).GetHashCode();
		} // GetHashCode
		/// <summary>
		/// Returns the existing link when one already targets the same ID. Otherwise it creates a
		/// link, sets its back-reference and appends it, so calling twice with the same item leaves
		/// one entry.
		/// </summary>
		public CSorvMisurazioneMPP AddSorvMis(CSorveglianzaMisurazione sm)
		{
			CSorvMisurazioneMPP sorvMis = FindSorvMis(sm);
			if (sorvMis == null)
			{
				sorvMis = new CSorvMisurazioneMPP(sm);
				sorvMis.MisuraPrevProt = this;
				this.SorvMisurazioni.Add(sorvMis);
			}
			return sorvMis;
		} // AddSorvMis
		private CSorvMisurazioneMPP FindSorvMis(CSorveglianzaMisurazione sm)
		{
			// Returns null if not found.
			foreach (CSorvMisurazioneMPP sorvMis in m_sorvMisurazioni)
			{
				// Matches on ID rather than on reference, so two distinct objects with the same ID
				// count as the same link.
				if (sorvMis.SorvMis.ID == sm.ID)
				{
					return sorvMis;
				} // if
			} // foreach
			return null;
		} // FindSorvMis
		// ================================================================= serialization stuff
		public CMisurePrevProt(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
		{
			int fileVersion;
			// GetReader reports the stored version. Only version 1 is read, and any other version
			// leaves the field initializers, which are empty lists and a fresh periodicity.
			SerializationReader reader = SerializationReader.GetReader(info, this, out fileVersion);

			if (fileVersion == 1)
			{
				this.Descrizione = reader.ReadString();
				this.Primario = reader.ReadBoolean();
				this.Periodicita = reader.ReadObject() as CPeriodicita;
				this.ImagesThumbnail = reader.ReadObject() as System.Drawing.Image;
				this.Immagini = reader.ReadList<CImmagineMPP>();
				// GetObjectData does not write back-references, so they are set again after each
				// list is read.
				foreach (CImmagineMPP imm in this.Immagini)
				{
					imm.MisPrevProt = this;
				} // foreach
				this.SorvMisurazioni = reader.ReadList<CSorvMisurazioneMPP>();
				foreach (CSorvMisurazioneMPP xsmm in this.SorvMisurazioni)
				{
					xsmm.MisuraPrevProt = this;
				} // foreach
			} // version
		} // CMisurePrevProt
		/// <summary>
		/// The write order must mirror the reading constructor: description, flag, periodicity,
		/// thumbnail, images, then links. Rischio is not written.
		/// </summary>
		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			SerializationWriter data = SerializationWriter.GetWriter(this);
			data.Write(this.Descrizione);
			data.Write(this.Primario);
			data.WriteObject(this.Periodicita);
			data.WriteObject(this.ImagesThumbnail);
			data.Write(this.Immagini);
			data.Write(this.SorvMisurazioni);
			data.AddToInfo(info);
		} // GetObjectData
		public string DefaultName
		{
			get
			{
				return this.Descrizione;
			}
		} // DefaultName
		public int Version
		{
			get
			{
				// Must stay equal to the version branch in the reading constructor.
				return 1;
			}
		} // Version
	} // CMisurePrevProt
} // namespace DvrDesign.Core.DomainDB
