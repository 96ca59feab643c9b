/*
 * Defines a document section that holds department nodes. It accepts CDvrReparto children unless
 * it is read-only, lists them by filtering its nodes, and looks them up by title without regard to
 * case.
 */
using System;
using System.Collections.Generic;
using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain
{
    public class CDvrSezReparti : CDvrSezione
	{
		public CDvrSezReparti()
		{
		}

		public CDvrSezReparti(string titolo, int majorNum) 
            : base(titolo, majorNum)
		{
		}

        public List<CDvrReparto> Reparti
        {
            get
            {
                // A new list is built from Nodi on each read, so adding to or removing from the
                // returned list leaves the section unchanged.
                List<CDvrReparto> ls = new List<CDvrReparto>();
                foreach (CActiveDocNode nodo in Nodi)
                    if (nodo is CDvrReparto)
                        ls.Add(nodo as CDvrReparto);
                return ls;
            }
        }

        public override List<Type> TipiNodiFiglioAmissibili
        {
            get
            {
                // A read-only section offers no child types at all, not even the base ones.
                if (IsReadOnly)
                    return new List<Type>();

                List<Type> ls = base.TipiNodiFiglioAmissibili;
                ls.Add(typeof(CDvrReparto));
                return ls;
            }
        }

        public bool ContieneReparto(string nome)
        {
            foreach (CDvrReparto reparto in Reparti)
            {
                // The comparison ignores case, so a department titled "Area A" matches the name
                // "area a".
                if (string.Compare(reparto.Titolo, nome, true) == 0)
                    return true;
            }
            return false;
        }

        public override void CreateDefaultSubTree(CActiveDocNode parentNode, IBinManager binMan)
        {
            // Only the title is set; no department nodes are added by default.
            Titolo = "Valutazione per reparti";
        }

    }
}
