/*
 * Implements the basic document paragraph: an RTF text plus child nodes. The text lives in the
 * first entry of a private list of CRtfData; RtfData recreates that entry if the list is empty,
 * hands out a copy on read and stores a string on write. Serialization writes title, text,
 * page-break flag and children, and loading reattaches each child to this node. Inspection flags
 * empty paragraphs and counts xxxx placeholders, using static helpers that tell plain text from
 * RTF and extract visible text; two more helpers read and write predefined texts through an
 * IBinManager.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Diagnostics;
using System.Text.RegularExpressions;
using DMSoft.ObjectRepository.Interf;
using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain
{
	#region CDvrParRtf
	[Serializable()]
	public class CDvrParRtf : CActiveDocNodeRtf, IRtfTextProvider, IStoreableObject, ISerializable, IParContainer, IMansioneLinkable
	{
		#region constructors --------------------
		/// <summary>
		/// serialization support
		/// </summary>
		public CDvrParRtf() : this("") {}
		public CDvrParRtf(string titolo) : base(titolo)
		{
			// Creates the one RTF slot that RtfData always addresses as Rtfs[0].
			m_rtfs = new List<CRtfData>(new CRtfData[1] { new CRtfData(this) });
		}
		public CDvrParRtf(string titolo, StringBuilder testo) : base(titolo) 
		{
			m_rtfs = new List<CRtfData>(new CRtfData[1] { new CRtfData(this) });
			// Must follow the slot creation above; testo must not be null, because the setter
			// calls ToString on it.
			RtfData = testo;
		}
		#region costruttore per la deserializzazione
		/// <summary>
		/// Costruttore per la de-serializzazione
		/// </summary>
		/// <param name="info">informazioni serializzate</param>
		/// <param name="ctxt">contesto</param>
		public CDvrParRtf(SerializationInfo info, StreamingContext ctxt) : base("")
		{ 
			int version;
			SerializationReader reader = SerializationReader.GetReader(info, this, out version);
			
			switch (version)
			{
				case 1:
					Titolo = reader.ReadString();
					// The stored object must be a StringBuilder; a null result here reaches the
					// setter's ToString call and throws.
					RtfData = reader.ReadObject() as StringBuilder;
					NuovaPagina = reader.ReadBoolean();
					Nodi = reader.ReadList<CActiveDocNode>();
					// ripristinavo i nodi figli
					foreach (CActiveDocNode n in Nodi)
					{
						// Reattaches each loaded child to this node, so upward walks such as
						// ItsSezione work after loading.
						n.Parent = this;
					}
					return;
				default:
					Debug.Assert(false);
					break;
			}
		}
		#endregion
		#endregion
		
		#region interfaccia IStoreableObject
		/// <summary>
		/// Regole di serializzazione
		/// </summary>
		/// <param name="info">informazioni</param>
		/// <param name="context">contesto</param>
		public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The write order must match the read order of the deserializing constructor.
			SerializationWriter writer = SerializationWriter.GetWriter(this);
			
			// Write fields
			writer.Write(Titolo);
			writer.WriteObject( RtfData );
			writer.Write(NuovaPagina);
			writer.Write(Nodi);
			
			writer.AddToInfo(info);
		}
		public virtual int Version
		{
			get { return 1; }
		}
		public virtual string DefaultName
		{
			get
			{
				return Titolo;
			}
		}
		#endregion

		#region private members
		/// <summary>
		/// Replaced by a one-entry list in every constructor; RtfData rebuilds it if it is ever
		/// empty.
		/// </summary>
		IList<CRtfData> m_rtfs = new List<CRtfData>();
		#endregion

		#region proprietà alternative per l'accesso al testo RTF

		public string RtfDataAsString
		{
			get { return ProjectBase.Utils.StringsHelper.StrBuilderToStr(RtfData); }
		}

		#region IRtfTextProvider Members

		public override StringBuilder RtfData
		{
			get
			{
				if (Rtfs.Count == 0)
					m_rtfs = new List<CRtfData>(new CRtfData[1] { new CRtfData(this) });
				// Returns a new builder each time, so editing the result does not change the
				// stored text; assign it back through the setter.
				return new StringBuilder(Rtfs[0].RtfData);
			}
			set
			{
				if (Rtfs.Count == 0)
					m_rtfs = new List<CRtfData>(new CRtfData[1] { new CRtfData(this) });
				Rtfs[0].RtfData = value.ToString();
			}
		}
		#endregion

		private IList<CRtfData> Rtfs
		{
			get { return m_rtfs; }
			set { m_rtfs = value; }
		}
		#endregion

		#region public properties
		public override bool SupportRefNodes
		{
			get	
			{
				// True only for the exact CDvrParRtf type, compared by simple name; every subclass
				// gets false.
				return (this.GetType().Name == typeof(CDvrParRtf).Name);	
			}
		}
		public override bool CanDelete
		{
      get { return !IsLocked; }
		}
		#endregion

		#region public definitions
		public string SubAttivita { get; set; } // bindata
		public int? IdDvrAttivita { get; set; } // bindata
		
		public static Image SmallImage { get { return CActiveDocNode.GetImage(typeof(CDvrParRtf), EImageFormat.img16); } }
		public static string ClassDescr { get { return "paragrafo"; } }

		private bool m_nuovaPagina = false;
		public bool NuovaPagina
		{
			get { return m_nuovaPagina; }
			set { m_nuovaPagina = value; }
		}

		private bool m_nonStampareTitolo = false;
		/// <summary>
		/// Se vero indica di non disegnare il titolo nell'output del documento anche se non c'e' stato prodotto alcun output utile per il paragrafo
		/// </summary>
		public bool NonStampareTitolo
		{
			get { return m_nonStampareTitolo; }
			set { m_nonStampareTitolo = value; }
		}
		/// <summary>
		/// A paragraph whose title is not printed does not raise the title level of its children.
		/// </summary>
		protected override bool IncrementTitleLevel { get { return !NonStampareTitolo; } }
		public bool IsRtfDataVolatile { get; set; }

		/// <summary>
		/// Suggerimenti automatici per la compilazione veloce dei contenuti
		/// </summary>
		public virtual List<AutoCompileMenu> AutoCompleteMenu 
		{ 
			get 
			{
				// Returns a new empty list on each call; subclasses override it to supply
				// suggestions.
				return new List<AutoCompileMenu>();
			} 
		}
		/// <summary>
		/// Si applica anche ai nodi contenuti
		/// </summary>
		/// <param name="inspector"></param>
		/// <param name="alerts"></param>
		protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
		{
			// alertOnFolder comes from the base only; alerts added below do not change it.
			base.OnInspect (inspector, alerts, out alertOnFolder);

			StringBuilder sb = RtfData;
			if (RtfIsEmpty(sb))
			{
        // The alert code depends on whether the paragraph has children: none gives
        // PARAGRAFO_VUOTO_SENZA_CONTENUTO, otherwise PARAGRAFO_VUOTO_CON_CONTENUTO.
        if (Nodi.Count == 0)
        {
          alerts.Add(new CAlert(EAlertCodes.PARAGRAFO_VUOTO_SENZA_CONTENUTO, "Paragrafo [" + Titolo + "] vuoto.", this, "Il paragrafo [" + Titolo + "] risulta non inserito." + Environment.NewLine + "Se non è intenzione inserirlo nel documento è conveniente rimuoverlo."));
        }
        else
        {
          alerts.Add(new CAlert(EAlertCodes.PARAGRAFO_VUOTO_CON_CONTENUTO, "Paragrafo [" + Titolo + "] vuoto.", this, "Il paragrafo [" + Titolo + "] risulta non inserito." + Environment.NewLine + "Anche se esso contiene sotto-paragrafi è conveniente verificare l'opportunità di inserire un testo descrittivo/introduttivo."));
        }
      // An empty paragraph skips the placeholder count.
      return;
      }

			String text = sb.ToString();
			// Searches the raw RTF string, markup included, for runs of four or more lowercase x:
			// "xxxx xxxxxx" counts 2, while "xxx" and "XXXX" count 0.
			Regex r = new Regex("xxxx+");
			MatchCollection m = r.Matches(text);
			int count = m.Count;
			if (count > 0)
			{
				alerts.Add(new CAlert(EAlertCodes.TESTO_DA_MODIFICARE, "Paragrafo [" + Titolo + "] contiene parole xxxx...", this, 
					"Il paragrafo [" + Titolo + "] contiene n." + count + " occorrenza(e) di parole del tipo xxxx... da compilare." + Environment.NewLine + 
					"Selezionare il paragrafo e con la funzione di ricerca individuare le parole xxxx.... e sostituirle opportunamente."));
			}
		}

		/// <summary>
		/// Null or zero-length gives true; text over 12000 characters is taken as non-empty without
		/// parsing; plain text is empty when only whitespace remains; RTF is parsed to get its
		/// visible text.
		/// </summary>
		public static bool RtfIsEmpty(StringBuilder rtfData)
		{
			if (rtfData == null) return true;
			if (rtfData.Length == 0) return true;
			if (rtfData.Length > 12000) return false;
			if (IsPlainText(rtfData))
				return string.IsNullOrEmpty(rtfData.ToString().Trim());
			
			// The RichTextBox is a WinForms control, so this path needs that library; using
			// disposes it after the text is read.
			using (RichTextBox textBox = new RichTextBox())
			{
				textBox.Rtf = rtfData.ToString();
				return string.IsNullOrEmpty(textBox.Text.Trim());
			}
		}

		public static bool IsPlainText(StringBuilder aText)
		{
			// Plain text means shorter than the six-character header, or not starting with it
			// ignoring case: "{\RTF1..." counts as RTF, while "hello" is plain.
			return aText.Length < RtfHeader.Length || aText.ToString(0, RtfHeader.Length).ToLower() != RtfHeader;
		}
		private const string RtfHeader = @"{\rtf1";
		#endregion

		/// <summary>
		/// Returns the nearest CDvrSezione ancestor, starting from Parent, or null when no ancestor
		/// is one.
		/// </summary>
		public virtual CDvrSezione ItsSezione
		{
			get
			{
				CActiveDocNode c = Parent;
				while (c != null)
				{
					if (c is CDvrSezione)
						return c as CDvrSezione;
					c = c.Parent;
				}
				return null;
			}
		}
		
		public static StringBuilder GetTestoPredefinito(IBinManager bm, ETestiPredefiniti testoPredef)
		{
			// Reads the "textdata" item of the predefined-texts data, keyed by the enum's int
			// value.
			return bm.GetStringData(ETipoBinData.testiPredefiniti, (int)testoPredef, "textdata");
		}
		public static bool SetTestoPredefinito(IBinManager bm, ETestiPredefiniti testoPredef, StringBuilder sdata)
		{
			// Returns the result reported by the bin manager's SetStringData.
			return bm.SetStringData(ETipoBinData.testiPredefiniti, (int)testoPredef, "textdata", sdata);
		}
	}
	#endregion
}
