/*
 * Commands that edit the open document: adding, deleting, moving, copying and pasting nodes,
 * regenerating the indexes, a section's revision cycle, inspection alerts and attachments. Node
 * changes reach the tree through OnAddNode, OnRemoveNode or ReloadSubTree. Copy and paste go
 * through a serialized snapshot in m_clipboard. A rejected request throws ExcActDocInvalidData or
 * ExcActDocDeleteError with a message for the user.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.Serialization;
using System.Windows.Forms;
using DvrDesign.Core.Domain;
using DvrDesign.Core.Domain.Allegati;
using DvrDesign.Core.DomainDB;
using mivatix.ActDoc.Core;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign
{
    public partial class MainForm
    {
        /// <summary>
        /// Holds the serialized subtree, not a node. Later edits to the source do not reach it, and
        /// each paste deserializes a fresh, independent node. It is null until the first copy.
        /// </summary>
        private byte[] m_clipboard;

        public void NuovoDocumento()
        {
            ApriDocumento(NewDocument.Create(m_binMan));
        }

        /// <summary>
        /// Aggiunge sotto il nodo un figlio di un tipo che il nodo ammette.
        /// </summary>
        public CActiveDocNode AggiungiNodo(CActiveDocNode parent, Type tipo)
        {
            // Only types listed in the parent's TipiNodiFiglioAmissibili are accepted.
            if (!parent.TipiNodiFiglioAmissibili.Contains(tipo))
                throw new ExcActDocInvalidData("Il nodo \"" + parent.Titolo + "\" non ammette figli di tipo " + DescrizioneTipo(tipo) + ".");

            // NuovoNodo is tried first. Failing that, a constructor taking a string receives the
            // type description with a capital first letter, so "reparto" becomes "Reparto".
            // Otherwise the parameterless constructor is used.
            CActiveDocNode nodo = NuovoNodo(parent, tipo);
            if (nodo == null && tipo.GetConstructor(new Type[] { typeof(string) }) != null)
                nodo = (CActiveDocNode)Activator.CreateInstance(tipo, PrimaMaiuscola(DescrizioneTipo(tipo)));
            else if (nodo == null)
                nodo = (CActiveDocNode)Activator.CreateInstance(tipo);
            // The node joins the parent before a section builds its default subtree.
            parent.AddNode(nodo);
            if (nodo is CDvrSezione)
                (nodo as CDvrSezione).CreateDefaultSubTree(parent, m_binMan);
            OnAddNode(nodo);
            return nodo;
        }

        public static string DescrizioneTipo(Type tipo)
        {
            // FlattenHierarchy also finds a public static ClassDescr declared on a base class. A
            // missing, empty or non-string value falls back to the type name without a leading
            // "CDvr"; for example, CDvrAllegato gives "Allegato".
            PropertyInfo pi = tipo.GetProperty("ClassDescr", BindingFlags.Public | BindingFlags.Static | BindingFlags.FlattenHierarchy);
            string descr = pi == null ? null : pi.GetValue(null, null) as string;
            if (string.IsNullOrEmpty(descr))
                descr = tipo.Name.StartsWith("CDvr") ? tipo.Name.Substring(4) : tipo.Name;
            return descr;
        }

        private static string PrimaMaiuscola(string s)
        {
            return s.Substring(0, 1).ToUpper() + s.Substring(1);
        }

        public void EliminaNodo(CActiveDocNode nodo)
        {
            // The root, which has no parent, and nodes with CanDelete false are refused.
            if (nodo.Parent == null || !nodo.CanDelete)
                throw new ExcActDocDeleteError("Il nodo \"" + nodo.Titolo + "\" non può essere eliminato.");
            nodo.Parent.Nodi.Remove(nodo);
            OnRemoveNode(nodo);
        }

        private void SpostaNodo(CActiveDocNode nodo, int verso)
        {
            CActiveDocNode parent = nodo.Parent;
            if (parent == null || !nodo.CanMove)
                throw new ExcActDocInvalidData("Il nodo \"" + nodo.Titolo + "\" non può essere spostato.");
            // verso is added to the position. A target outside the list, or one held by a sibling
            // that cannot move, leaves everything unchanged.
            int idx = parent.Nodi.IndexOf(nodo);
            int nuovo = idx + verso;
            if (nuovo < 0 || nuovo >= parent.Nodi.Count || !parent.Nodi[nuovo].CanMove)
                return;
            // The node is removed, then inserted: with [A, B, C], moving B (index 1) by 1 leaves
            // [A, C], then inserts B at index 2, giving [A, C, B].
            parent.Nodi.RemoveAt(idx);
            parent.Nodi.Insert(nuovo, nodo);
            // The parent's whole subtree is rebuilt, so the node has to be selected again
            // afterwards.
            ReloadSubTree(parent);
            SelectNode(nodo);
        }

        /// <summary>
        /// Copia il nodo (con il suo sottoalbero) attraverso la sua serializzazione.
        /// </summary>
        public void CopiaNodo(CActiveDocNode nodo)
        {
            // Solo i nodi con la coppia GetObjectData / costruttore di deserializzazione.
            if (!(nodo is ISerializable))
                throw new ExcActDocInvalidData("Il nodo \"" + nodo.Titolo + "\" non può essere copiato.");
            m_clipboard = SerializationWriter.ObjectToBytes(nodo);
        }

        /// <summary>
        /// Incolla sotto il nodo di destinazione una nuova copia del nodo copiato, se la
        /// destinazione la accetta.
        /// </summary>
        public CActiveDocNode IncollaNodo(CActiveDocNode dest)
        {
            if (m_clipboard == null)
                throw new ExcActDocInvalidData("Nessun nodo copiato.");
            CActiveDocNode nodo = (CActiveDocNode)SerializationReader.BytesToObject(m_clipboard);
            // The check runs on the freshly deserialized copy.
            if (!dest.CanPasteFromClipboard(nodo))
                throw new ExcActDocInvalidData("Il nodo \"" + nodo.Titolo + "\" non può essere incollato in \"" + dest.Titolo + "\".");
            PasteNodo(nodo, dest, false);
            return nodo;
        }

        /// <summary>
        /// Rigenera l'indice generale e l'elenco delle sezioni e delle revisioni.
        /// </summary>
        public void RigeneraIndici()
        {
            // Only the document's top-level children are checked, and each matching node gets its
            // own freshly computed index.
            foreach (CActiveDocNode n in m_dvr.Nodi)
            {
                if (n is CDvrIndiceGenerale)
                    (n as CDvrIndiceGenerale).IndiceSezioni = m_dvr.CalcolaIndiceGenerale();
                else if (n is CDvrElencoSezioniRev)
                    (n as CDvrElencoSezioniRev).IndiceSezioni = m_dvr.CalcolaIndiceGenerale();
            }
        }

        public void ChiudiRevisione(CDvrSezione sez)
        {
            sez.ChiudiRevisione();
            AggiornaSezione(sez);
        }

        public void RiapriRevisione(CDvrSezione sez)
        {
            sez.RiapriRevisione();
            AggiornaSezione(sez);
        }

        /// <summary>
        /// Archivia la revisione corrente, che deve essere chiusa, e apre la successiva.
        /// </summary>
        public void NuovaRevisione(CDvrSezione sez)
        {
            // The section's revision must be closed. The current revision is archived before the
            // next one, numbered by RevisioneSuccessiva, is opened.
            if (!sez.RevisioneChiusa)
                throw new ExcActDocInvalidData("La revisione della sezione \"" + sez.Titolo + "\" non è chiusa.");
            CRevisioneSezStoriche archiviata;
            sez.ArchiveRevisione(out archiviata);
            sez.NuovaRevisione(sez.RevisioneSuccessiva());
            AggiornaSezione(sez);
        }

        private void AggiornaSezione(CDvrSezione sez)
        {
            // Rebuilds the section's subtree, reopens its view if it is the selected node so that
            // the revision state shows, and refreshes the title.
            ReloadSubTree(sez);
            if (NodoSelezionato == sez)
                m_nav.SelezionaNodo(sez, m_factory, m_daoManProv);
            RefreshTitle();
        }

        /// <summary>
        /// Ispeziona il documento ed elenca gli avvisi.
        /// </summary>
        public CAlertCollection Ispeziona()
        {
            // The list is replaced on every inspection, and each item's Tag keeps its alert for
            // SelezionaAvviso.
            CAlertCollection alerts = new CInspector().Inspect(m_dvr);
            m_alerts.BeginUpdate();
            m_alerts.Items.Clear();
            foreach (CAlert a in alerts)
            {
                ListViewItem item = new ListViewItem(new string[] { a.Titolo, a.Nodo == null ? "" : a.Nodo.Titolo, a.Descrizione });
                item.Tag = a;
                m_alerts.Items.Add(item);
            }
            m_alerts.EndUpdate();
            return alerts;
        }

        /// <summary>
        /// Seleziona nell'albero il nodo dell'avviso scelto.
        /// </summary>
        public void SelezionaAvviso(int indice)
        {
            // An out-of-range index, such as -1 when nothing is chosen, is ignored, and so is an
            // alert with no node.
            if (indice < 0 || indice >= m_alerts.Items.Count)
                return;
            CAlert a = (CAlert)m_alerts.Items[indice].Tag;
            if (a.Nodo != null)
                SelectNode(a.Nodo);
        }

        public CDvrSezAllegati SezioneAllegati
        {
            get
            {
                // Null when no tree node matches, which AllegaFile turns into an error.
                TreeNode tn = TrovaTreeNode(m_tree.Nodes, n => n is CDvrSezAllegati);
                return tn == null ? null : (CDvrSezAllegati)tn.Tag;
            }
        }

        /// <summary>
        /// Allega il file alla sezione allegati (compresso).
        /// </summary>
        public CDvrAllegato AllegaFile(string fullFileName)
        {
            CDvrSezAllegati sez = SezioneAllegati;
            if (sez == null)
                throw new ExcActDocInvalidData("Il documento non ha una sezione allegati.");
            if (!sez.TipiNodiFiglioAmissibili.Contains(typeof(CDvrAllegato)))
                throw new ExcActDocInvalidData("La sezione \"" + sez.Titolo + "\" non ammette allegati.");
            CDvrAllegato allegato = new CDvrAllegato();
            // The file goes into the item store m_bism before the node joins the section, so if
            // SetByFile throws, the section is left unchanged.
            allegato.SetByFile(m_bism, fullFileName, true);
            sez.AddNode(allegato);
            OnAddNode(allegato);
            return allegato;
        }

        public void SalvaAllegato(CDvrAllegato allegato, string fullFileName)
        {
            // Reads the content back from the same store, m_bism, that AllegaFile saved it to.
            allegato.UnzipToFile(fullFileName, m_bism);
        }
    }
}
