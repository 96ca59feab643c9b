/*
 * Builds the main menu bar and the tree's context menu, wiring each command through Voce so that a
 * click runs it inside Esegui, which shows any exception as an error dialog. CreaVociNodo is
 * called once for each of the two menus, so the Modifica menu and the context menu get separate
 * item instances that run the same commands. Submenus whose contents depend on the document or on
 * the selection are filled when they open, not when the menu is built. Commands that act on the
 * selection read NodoSelezionato at click time.
 */
using System;
using System.Windows.Forms;
using DvrDesign.Core.Domain;
using DvrDesign.Core.Domain.Allegati;
using mivatix.ActDoc.Core;
using UIWindowsControls;

namespace DvrDesign
{
    public partial class MainForm
    {
        private MenuStrip CreaMenuPrincipale()
        {
            MenuStrip menu = new MenuStrip();

            ToolStripMenuItem file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add(Voce("&Nuovo documento", () =>
            {
                if (DialogBox.DisplayQuestion(this, "Creare un nuovo documento? Il documento corrente verrà chiuso.", null, "Nuovo documento") == DialogResult.Yes)
                    NuovoDocumento();
            }));
            file.DropDownItems.Add(new ToolStripSeparator());
            file.DropDownItems.Add(Voce("&Esci", Close));

            ToolStripMenuItem modifica = new ToolStripMenuItem("&Modifica");
            // Fresh items are built here because a ToolStripItem belongs to one collection at a
            // time, and adding the same items to the context menu would take them out of this
            // menu.
            modifica.DropDownItems.AddRange(CreaVociNodo());

            ToolStripMenuItem documento = new ToolStripMenuItem("&Documento");
            ToolStripMenuItem vai = new ToolStripMenuItem("&Vai alla sezione");
            // The empty placeholder makes the item show as a submenu that can open; it is cleared
            // before the real list is added.
            vai.DropDownItems.Add("");
            vai.DropDownOpening += (s, e) =>
            {
                vai.DropDownItems.Clear();
                // The list is rebuilt at each opening, so it reflects sections added, removed or
                // renamed since the menu was last shown.
                foreach (CDvrSezione sez in m_dvr.GetSezioni(2))
                {
                    // The command finds the section again by title, so if two sections share a
                    // title, SelectSezNodeByTitolo selects the first one in tree order.
                    string titolo = sez.Titolo;
                    vai.DropDownItems.Add(Voce(sez.Number + " " + titolo, () => SelectSezNodeByTitolo(titolo)));
                }
            };
            documento.DropDownItems.Add(vai);
            documento.DropDownItems.Add(Voce("&Rigenera indice ed elenco revisioni", RigeneraIndici));
            documento.DropDownItems.Add(Voce("&Ispeziona documento", () => Ispeziona()));

            ToolStripMenuItem allegati = new ToolStripMenuItem("&Allegati");
            allegati.DropDownItems.Add(Voce("&Allega file...", () =>
            {
                // The dialog is disposed when the using block ends; on Cancel nothing is attached.
                using (OpenFileDialog dlg = new OpenFileDialog())
                {
                    dlg.Title = "Allega file";
                    if (dlg.ShowDialog(this) == DialogResult.OK)
                        AllegaFile(dlg.FileName);
                }
            }));

            menu.Items.AddRange(new ToolStripItem[] { file, modifica, documento, allegati });
            return menu;
        }

        private ContextMenuStrip CreaMenuContestuale()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.AddRange(CreaVociNodo());
            return menu;
        }

        /// <summary>
        /// Voci che agiscono sul nodo selezionato: sono le stesse nel menu Modifica e nel menu
        /// contestuale dell'albero.
        /// </summary>
        private ToolStripItem[] CreaVociNodo()
        {
            ToolStripMenuItem aggiungi = new ToolStripMenuItem("&Aggiungi");
            aggiungi.DropDownItems.Add("");
            // The list is built from the node selected when the submenu opens, and that node is
            // captured, so every added item creates its node under that parent.
            aggiungi.DropDownOpening += (s, e) =>
            {
                aggiungi.DropDownItems.Clear();
                CActiveDocNode parent = NodoSelezionato;
                if (parent != null)
                {
                    foreach (Type t in parent.TipiNodiFiglioAmissibili)
                    {
                        aggiungi.DropDownItems.Add(Voce(DescrizioneTipo(t), () => AggiungiNodo(parent, t)));
                    }
                    AggiungiVociValutazioni(aggiungi.DropDownItems, parent);
                }
                // With no selection and no allowed types, a disabled item fills the otherwise
                // empty submenu.
                if (aggiungi.DropDownItems.Count == 0)
                    aggiungi.DropDownItems.Add(new ToolStripMenuItem("(nessun tipo ammesso)") { Enabled = false });
            };

            return new ToolStripItem[] {
                aggiungi,
                Voce("&Elimina", () =>
                {
                    // The question shows the node's title, and only Yes deletes the node.
                    CActiveDocNode nodo = NodoSelezionato;
                    if (DialogBox.DisplayQuestion(this, "Eliminare il nodo \"" + nodo.Titolo + "\" e tutto il suo contenuto?", null, "Elimina") == DialogResult.Yes)
                        EliminaNodo(nodo);
                }),
                Voce("Sposta &su", () => MoveNodeUp(NodoSelezionato)),
                Voce("Sposta &giù", () => MoveNodeDown(NodoSelezionato)),
                new ToolStripSeparator(),
                Voce("&Copia", () => CopiaNodo(NodoSelezionato)),
                Voce("&Incolla", () => IncollaNodo(NodoSelezionato)),
                new ToolStripSeparator(),
                Voce("C&hiudi revisione", () => ChiudiRevisione(SezioneSelezionata())),
                Voce("&Riapri revisione", () => RiapriRevisione(SezioneSelezionata())),
                Voce("&Nuova revisione", () => NuovaRevisione(SezioneSelezionata())),
                new ToolStripSeparator(),
                Voce("Salva allegato su &disco...", () =>
                {
                    // Commands that need a particular node type raise ExcActDocInvalidData, and
                    // Esegui shows its message instead of running the command.
                    CDvrAllegato allegato = NodoSelezionato as CDvrAllegato;
                    if (allegato == null)
                        throw new ExcActDocInvalidData("Selezionare un allegato.");
                    using (SaveFileDialog dlg = new SaveFileDialog())
                    {
                        dlg.Title = "Salva allegato";
                        dlg.FileName = allegato.NomeFile;
                        if (dlg.ShowDialog(this) == DialogResult.OK)
                            SalvaAllegato(allegato, dlg.FileName);
                    }
                }),
            };
        }

        /// <summary>
        /// Throws when the selection is not a section, so the three revision commands stop with a
        /// message.
        /// </summary>
        private CDvrSezione SezioneSelezionata()
        {
            CDvrSezione sez = NodoSelezionato as CDvrSezione;
            if (sez == null)
                throw new ExcActDocInvalidData("Selezionare una sezione.");
            return sez;
        }

        /// <summary>
        /// Every menu command passes through here, and the click handler runs it inside Esegui, so
        /// an exception from any command shows as an error dialog.
        /// </summary>
        private ToolStripMenuItem Voce(string testo, Action comando)
        {
            ToolStripMenuItem voce = new ToolStripMenuItem(testo);
            voce.Click += (s, e) => Esegui(comando);
            return voce;
        }
    }
}
