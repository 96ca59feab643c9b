/*
 * Pairs an ETestiPredefiniti value with the label shown for it in an auto-complete menu.
 */
namespace DvrDesign.Core.Domain
{
	public class CMenuTestoPredef
	{
		private ETestiPredefiniti m_testoPredef;
		private string m_menuText;

		//-----------------------------------------------------------------
		public CMenuTestoPredef( ETestiPredefiniti testoPredef, string menuText )
		{
			TestoPredef = testoPredef;
			MenuText = menuText;
		}

		/// <summary>
		/// Leaves TestoPredef at the enum's default and MenuText null until they are set.
		/// </summary>
		public CMenuTestoPredef()
		{
		}

		//-----------------------------------------------------------------
		public ETestiPredefiniti TestoPredef
		{
			get { return m_testoPredef; }
			set { m_testoPredef = value; }
		}

		public string MenuText
		{
			get { return m_menuText; }
			set { m_menuText = value; }
		}

	}

}
