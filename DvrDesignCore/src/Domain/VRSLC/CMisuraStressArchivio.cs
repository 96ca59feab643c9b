/*
 * Stores a stress-related measure: a description, an opportunity index, and question codes kept as
 * one semicolon-separated string. The index is mapped to a low, medium or high band, and the band
 * to a star image at 16 or 24 pixels. The area flags search the raw code string for a letter.
 */
using System;
using System.Collections.Generic;
using NHibernate.Criterion;
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain.VRSLC
{
	public class CMisuraStressArchivio : DomainObject<int>
	{

		#region Campi Persistenti
		private const char CODICI_SEP_CHAR = ';';
		private string m_descrizione;
		private int? m_indiceOpportunita;
		private string m_codiciQuestitoData;
		#endregion

		#region Campi e Costanti non persistenti
		private int m_Posizione;
		private ETipoAreaIndicatoriSpisal m_idArea;
		private CDvrGruppoOmogeneoMPP m_GruppoOmogeneo;
		#endregion
		
		#region Proprietà
		public string Descrizione
		{
			get { return m_descrizione; }
			set { m_descrizione = value; }
		}

		/// <summary>
		/// Getter splits the stored string on ';' and trims each piece: "a1; b2 ;c3" gives a1, b2,
		/// c3, and "a;;b" keeps an empty middle entry. A null or empty string gives an empty list.
		/// </summary>
		public List<string> CodiciQuesiti
		{
			get
			{
				List<string> lista = new List<string>();
				if (!string.IsNullOrEmpty(CodiciQuestitoData))
				{
					string[] codici = CodiciQuestitoData.Split(CODICI_SEP_CHAR);
					for (int i = 0; i < codici.Length; i++)
						codici[i] = codici[i].Trim();
					lista.AddRange(codici);
				}
				return lista;
			}
			// Joins with ';' without trimming. The separator is skipped while the text so far is
			// empty, so leading empty entries vanish: "", "x" is stored as "x".
			set
			{
				string str = "";
				foreach (string s in value)
				{
					if (!string.IsNullOrEmpty(str))
						str += CODICI_SEP_CHAR;
					str += s;
				}
				m_codiciQuestitoData = str;
			}
		}

		protected string CodiciQuestitoData
		{
			get { return m_codiciQuestitoData; }
			set { m_codiciQuestitoData = value; }
		}

		public int? IndiceOpportunita
		{
			get { return m_indiceOpportunita; }
			set { m_indiceOpportunita = value; }
		}
		
		/// <summary>
		/// Recomputed from IndiceOpportunita on every read.
		/// </summary>
		public EFasciaOpportunita FasciaOpportunita
		{
			get { return IndiceToFasciaOpportunita(IndiceOpportunita); }
		}

		/// <summary>
		/// The undefined band gets a new transparent 24x24 bitmap on each call; the other bands
		/// return shared library images.
		/// </summary>
		public static System.Drawing.Image FasciaOpportunitaToImage24(EFasciaOpportunita f)
		{
			switch (f)
			{
				case EFasciaOpportunita._undef:	return EmptyImage(24, 24);
				case EFasciaOpportunita.bassa: return ImgLib.star_gray_24;
				case EFasciaOpportunita.media: return ImgLib.star_yellow_24;
				case EFasciaOpportunita.alta: return ImgLib.star_red_24;
			}
			return null;
		}

		public enum EFasciaOpportunita { _undef = 0, bassa, media, alta }
		/// <summary>
		/// Null gives _undef, up to 33 gives low, 34 to 67 gives medium, and above gives high: 50
		/// is medium, 68 high, and negatives low.
		/// </summary>
		private static EFasciaOpportunita IndiceToFasciaOpportunita(int? indice)
		{
			if (!indice.HasValue) return EFasciaOpportunita._undef;
			if (indice <= 33) return EFasciaOpportunita.bassa;
			if (indice <= 67) return EFasciaOpportunita.media;
			return EFasciaOpportunita.alta;
		}
		/// <summary>
		/// 16-pixel counterpart of FasciaOpportunitaToImage24, again with a fresh transparent
		/// bitmap for _undef.
		/// </summary>
		public System.Drawing.Image IndiceOpportunitaImg16
		{
			get
			{
				switch (FasciaOpportunita)
				{
					case EFasciaOpportunita._undef: return EmptyImage(16, 16);
					case EFasciaOpportunita.bassa: return ImgLib.star_gray_16;
					case EFasciaOpportunita.media: return ImgLib.star_yellow_16;
					case EFasciaOpportunita.alta: return ImgLib.star_red_16;
				}
				return null;
			}
		}
		public System.Drawing.Image IndiceOpportunitaImg24
		{
			get { return FasciaOpportunitaToImage24(FasciaOpportunita); }
		}

		/// <summary>
		/// Makes a 32-bit ARGB bitmap filled with fully transparent white; the caller receives a
		/// new bitmap each time.
		/// </summary>
		private static System.Drawing.Image EmptyImage(int w, int h)
		{
			System.Drawing.Bitmap bmp = new System.Drawing.Bitmap(w, h, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
			using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmp))
			{
				g.FillRectangle(new System.Drawing.SolidBrush(System.Drawing.Color.FromArgb(0, System.Drawing.Color.White)), 0, 0, w, h);
			}
			return bmp;
		}

		public int Posizione
		{
			get { return m_Posizione; }
			set { m_Posizione = value; }
		}

		public ETipoAreaIndicatoriSpisal IdArea
		{
			get { return m_idArea; }
			set { m_idArea = value; }
		}

		public CDvrGruppoOmogeneoMPP GruppoOmogeneo
		{
			get { return m_GruppoOmogeneo; }
			set { m_GruppoOmogeneo = value; }
		}

		/// <summary>
		/// True if the raw code string contains a lowercase "a" anywhere, so "a1;b2" makes both
		/// Is_area_a and Is_area_b true.
		/// </summary>
		public bool Is_area_a
		{
			get 
			{
				if (string.IsNullOrEmpty(this.m_codiciQuestitoData))
					return false;

				if (this.m_codiciQuestitoData.IndexOf("a") >= 0)
					return true;

				return false;				
			}		
		}


		/// <summary>
		/// Same substring test for "b".
		/// </summary>
		public bool Is_area_b
		{
			get
			{
				if (string.IsNullOrEmpty(this.m_codiciQuestitoData))
					return false;

				if (this.m_codiciQuestitoData.IndexOf("b") >= 0)
					return true;

				return false;
			}
		}

		/// <summary>
		/// Same substring test for "c".
		/// </summary>
		public bool Is_area_c
		{
			get
			{
				if (string.IsNullOrEmpty(this.m_codiciQuestitoData))
					return false;

				if (this.m_codiciQuestitoData.IndexOf("c") >= 0)
					return true;

				return false;
			}
		}

		#endregion

		#region Interfaccia Pubblica
		/// <summary>
		/// Hash of type name and ID, matching the pattern of the other domain classes.
		/// </summary>
		public override int GetHashCode()
		{ return string.Concat(GetType().FullName, "|", ID).GetHashCode(); }
		#endregion
	}


}
