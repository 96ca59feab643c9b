/*
 * An undeletable document node that adds an autocomplete entry for inserting an activity table.
 * The text itself comes from whatever handler is assigned to OnTabellaAttivita.
 */
using System.Collections.Generic;
using System.Text;

namespace DvrDesign.Core.Domain.VRI
{
  public class CDvrOrarioLavoro : CDvrParRtfRichiamoSez
  {
    public AutoCompleteMenuHandler OnTabellaAttivita = null;

    public CDvrOrarioLavoro()
    {
    }

    public CDvrOrarioLavoro(string titolo) : base(titolo)
    {
    }

    public override List<AutoCompileMenu> AutoCompleteMenu
    {
      get
      {
        // The entry is appended to the list returned by the base getter, again on every read.
        List<AutoCompileMenu> list = base.AutoCompleteMenu;
        list.Add(new AutoCompileMenu("Tabella con attività lavorative", OnTabellaAttivitaMenu));
        return list;
      }
    }

    private void OnTabellaAttivitaMenu(object sender, object context, out StringBuilder testo, out ETestiPredefiniti testoPredef)
    {
      // Both outputs get defined defaults so the menu still has a result when no handler is
      // assigned.
      testoPredef = ETestiPredefiniti._undef;
      testo = null;

      if (OnTabellaAttivita != null)
      {
        OnTabellaAttivita(sender, context, out testo, out testoPredef);
      }
    }

    public override bool CanDelete
    {
      get { return false; }
    }

  }
}
