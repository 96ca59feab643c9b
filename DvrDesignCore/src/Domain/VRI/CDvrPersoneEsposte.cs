/*
 * Defines a non-deletable RTF paragraph about people exposed to fire risk. The constructor that
 * takes only a title fills in a fixed default text by calling the same handler offered in the
 * autocomplete menu as "Testo predefinito". Inspection replaces the base behaviour and adds one
 * alert when the paragraph is empty.
 */
using System;
using System.Text;
using System.Collections.Generic;

using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain.VRI
{
    public class CDvrPersoneEsposte : CDvrParRtf
    {
        public CDvrPersoneEsposte()
        { 
        }
        public CDvrPersoneEsposte(string titolo)
            : base(titolo)
        { 
            StringBuilder testo;
            ETestiPredefiniti testoPredef;
            // Calls the menu handler directly, with this node as sender and no context, to get the
            // same default text the menu would insert. The ETestiPredefiniti value it returns is
            // not used.
            OnTestoPredefinito(this, null, out testo, out testoPredef);
            this.RtfData = testo;
        }
        public CDvrPersoneEsposte(string titolo, StringBuilder testo) : base(titolo, testo)
        { 
        }

        public override List<AutoCompileMenu> AutoCompleteMenu
        {
            get
            {
                // The base entries are kept and the default-text entry is appended last.
                List<AutoCompileMenu> menu = base.AutoCompleteMenu;
                menu.Add(new AutoCompileMenu("Testo predefinito", new AutoCompleteMenuHandler(OnTestoPredefinito)));
                return menu;
            }
        }


        private void OnTestoPredefinito(object sender, object context, out StringBuilder testo, out ETestiPredefiniti testoPredef)
        {
            testoPredef = ETestiPredefiniti._undef;
            testo = new StringBuilder("I danni maggiori provocati da un incendio sono la perdita di vite umane ed eventuali lesioni riportate dai sopravvissuti. " +
                    "L’individuazione dei lavoratori e delle persone presenti sul luogo di lavoro, al fine di garantire loro un’adeguata sicurezza antincendio, ricopre perciò un’importanza piuttosto rilevante.");
        }
        public override bool CanDelete
        {
            get
            {
                return false;
            }
        }

        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            // Does not call the base inspection. The only check is for empty text, and
            // alertOnFolder is always false.
            alertOnFolder = false;
            StringBuilder parData = this.RtfData;
            if (RtfIsEmpty(parData))
                alerts.Add(new CAlert(EAlertCodes._DocContents_, "Paragrafo [" + this.Titolo + "] vuoto.",
                                this, "Il paragrafo di introduzione [" + this.Titolo + "] risulta non inserito." +
                                Environment.NewLine + "Verificare se effettivamente non si vuole inserire alcun testo introduttivo."));

        }
    }
}
