/*
 * A rich-text paragraph that also carries a list of predefined-text menu entries. ListaData turns
 * that list into a string and back with FastSimpleStringSerialization. AutoCompleteMenu adds one
 * entry per list item to the base menu, tagging each with its ETestiPredefiniti value. Each entry
 * is wired to OnCompila, which returns no text and hands back that tag as the chosen predefined
 * text.
 */
using System.Text;
using System.Collections.Generic;
using System.Diagnostics;
using System.Xml.Schema;
using DMSoft.ObjectRepository.Interf;
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain
{
	public class CDvrParRtfPrecomp : CDvrParRtf
	{
		/// <summary>
		/// Starts as an empty list, so the constructors that take no list still give
		/// AutoCompleteMenu something to iterate.
		/// </summary>
		private List<CMenuTestoPredef> m_lista = new List<CMenuTestoPredef>();

		//-------------------------------------------------------------------------
		public CDvrParRtfPrecomp()
		{ }

		public CDvrParRtfPrecomp( string titolo )
			: base( titolo )
		{ }

		public CDvrParRtfPrecomp( string titolo, StringBuilder testo )
			: base( titolo, testo )
		{ }

		public CDvrParRtfPrecomp( string titolo, StringBuilder testo, List<CMenuTestoPredef> listaTestiPredef )
			: base( titolo, testo )
		{
			// Keeps the caller's list reference rather than a copy, so later changes to that list
			// show up in the menu.
			m_lista = listaTestiPredef;
		}

		/// <summary>
		/// The base gets an empty StringBuilder so it loads no stock text of its own; RtfData is
		/// set here only when a bin manager is given and a text other than ETestiPredefiniti._undef is requested.
		/// </summary>
		public CDvrParRtfPrecomp(string titolo, IBinManager binMan, ETestiPredefiniti testoDaCaricare, params CMenuTestoPredef[] listaTestiPredef)
			: base (titolo, new StringBuilder("")) //in questo modo non carica il testo predef
		{
			if (binMan != null && testoDaCaricare != ETestiPredefiniti._undef)
				RtfData = GetTestoPredefinito(binMan, testoDaCaricare);
			
			// Calling with no trailing arguments gives an empty params array, which leaves an
			// empty list.
			m_lista = new List<CMenuTestoPredef>();
			foreach( CMenuTestoPredef tp in listaTestiPredef )
			{
				m_lista.Add( tp );
			}
		}

		//-------------------------------------------------------------------------
		protected string ListaData
		{
			get
			{
				FastSimpleStringSerialization formatter = new FastSimpleStringSerialization();
				return formatter.Serialize( m_lista );
			}
			set
			{
				// A null, empty or unsupported string leaves the current list unchanged.
				if (!string.IsNullOrEmpty(value))
				{
					FastSimpleStringSerialization formatter = new FastSimpleStringSerialization();
					if (formatter.SupportedFormat(value))
						m_lista = formatter.DeSerialize<CMenuTestoPredef>(value);
				}
			}
		}

		//-----------------------------------------------------------------------------
		public override List<AutoCompileMenu> AutoCompleteMenu
		{
			get
			{
				List<AutoCompileMenu> lacm = base.AutoCompleteMenu;
				foreach (CMenuTestoPredef ctp in m_lista)
				{
					// The entry's tag is the predefined-text value, which OnCompila reads back
					// when the entry is chosen.
					lacm.Add(new AutoCompileMenu(ctp.MenuText, new AutoCompleteMenuHandler(OnCompila), ctp.TestoPredef));
				}
				return lacm;
			}
		}

		private void OnCompila(object sender, object context, out StringBuilder testo, out ETestiPredefiniti testoPredef)
		{
			Trace.Assert(sender is AutoCompileMenu);
			// No text is built here; the caller receives only the predefined-text value taken from
			// the menu entry's tag.
			testo = null;
			testoPredef = (ETestiPredefiniti)((AutoCompileMenu)sender).Tag;
		}

	}
}
