/*
 * Extends the paragraph with image support and defines two node types built on images.
 * CDvrParRtfAndImages adds an image list and a print column count to CDvrParRtf.
 * CDvrLocaliTecnologici is a serializable variant that stores only title, text and images.
 * CDvrNodeImageList is an image-list node that passes deserialization to its base and can be
 * deleted only while unlocked.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Diagnostics;
using DMSoft.ObjectRepository.Interf;
using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain
{
	#region CDvrParRtfAndImages
	/// <summary>
	/// rappresenta il paragrafo
	/// </summary>
	public class CDvrParRtfAndImages : CDvrParRtf
	{
		#region constructors ---------------------------------
		/// <summary>
		/// serialization support
		/// </summary>
		public CDvrParRtfAndImages() : base("") {}
		public CDvrParRtfAndImages(string titolo) : base(titolo) {}
		#endregion


		#region public properties
		/// <summary>
		/// Starts empty; the setter replaces the whole list rather than copying into it.
		/// </summary>
		IList<CImgData> m_immagini = new List<CImgData>();
		public IList<CImgData> Immagini
		{
			get { return m_immagini; }
			set { m_immagini = value; }
		}
		/// <summary>
		/// Defaults to one column; no code in this file checks the value against a range.
		/// </summary>
		int m_numColonneInStampa = 1;
		public int NumColonneInStampa
		{
			get { return m_numColonneInStampa; }
			set { m_numColonneInStampa = value; }
		}
		#endregion
	}
	#endregion

	#region CDvrLocaliTecnologici
	[Serializable()]
		public class CDvrLocaliTecnologici : CDvrParRtfAndImages
	{
		#region constructors ---------------------------------
		/// <summary>
		/// serialization support
		/// </summary>
		public CDvrLocaliTecnologici() : base() {}
		public CDvrLocaliTecnologici(string titolo) : base(titolo) {}
		#endregion

		#region costruttore per la deserializzazione
		/// <summary>
		/// Costruttore per la de-serializzazione
		/// </summary>
		/// <param name="info">informazioni serializzate</param>
		/// <param name="ctxt">contesto</param>
		public CDvrLocaliTecnologici(SerializationInfo info, StreamingContext ctxt) : base("")
		{ 
			// Reads only title, text and images, so NuovaPagina stays false and NumColonneInStampa
			// stays 1 after loading.
			int version;
			SerializationReader reader = SerializationReader.GetReader(info, this, out version);
			
			switch (version)
			{
				case 1:
					Titolo = reader.ReadString();
					RtfData = reader.ReadObject() as StringBuilder;
					Immagini = reader.ReadList<CImgData>();
					return;
				default:
					Debug.Assert(false);
					break;
			}
		}
		#endregion

		#region interfaccia IStoreableObject
		/// <summary>
		/// Regole di serializzazione
		/// </summary>
		/// <param name="info">informazioni</param>
		/// <param name="context">contesto</param>
		public override void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Writes title, text and images in the order the constructor above reads them;
			// page-break flag and children are not part of this format.
			SerializationWriter writer = SerializationWriter.GetWriter(this);
			
			// Write fields
			writer.Write(Titolo);
			writer.WriteObject( RtfData );
			writer.Write(Immagini);
			
			writer.AddToInfo(info);
		}
		/// <summary>
		/// Must match the case handled in the deserializing constructor.
		/// </summary>
		public override int Version
		{
			get { return 1; }
		}
		public override string DefaultName
		{
			get
			{
				return Titolo;
			}
		}
		#endregion

		#region public definitions
		public static Image SmallImage { get { return CActiveDocNode.GetImage(typeof(CDvrLocaliTecnologici), EImageFormat.img16); } }
		public static string ClassDescr { get { return "locali tecnologici"; } }
		#endregion
	}
	#endregion

	#region CDvrNodeImageList
	[Serializable()]
	public class CDvrNodeImageList : CActiveDocNodeImagelist
	{
		#region constructors ---------------------------------

		/// <summary>
		/// serialization support
		/// </summary>
		public CDvrNodeImageList() : base() {}
		public CDvrNodeImageList(string titolo) : base(titolo) {}
		#endregion

		#region costruttore per la deserializzazione
		/// <summary>
		/// Costruttore per la de-serializzazione
		/// </summary>
		/// <param name="info">informazioni serializzate</param>
		/// <param name="ctxt">contesto</param>
		public CDvrNodeImageList(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }
		#endregion

		#region public properties
		/// <summary>
		/// Il nodo può essere cancellato dall'utente solo se non è bloccato
		/// </summary>
		public override bool CanDelete
		{
			// Locking a node stops the user from deleting it.
			get { return !IsLocked; }
		}
		#endregion

		#region public definitions
		public static Image SmallImage { get { return CActiveDocNode.GetImage(typeof(CDvrNodeImageList), EImageFormat.img16); } }
		public static string ClassDescr { get { return "immagini"; } }
		#endregion
	}
	#endregion

}
