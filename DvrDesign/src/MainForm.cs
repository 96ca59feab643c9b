/*
 * Hosts the document editor: a TreeView mirrors the CDvr node hierarchy, with each TreeNode's Tag
 * holding its CActiveDocNode. Selecting a tree node asks NavigationManager to show that node's
 * view in the right-hand panel. The IMainForm members keep the tree in step after the domain
 * changes, covering added, removed, moved, pasted and reloaded nodes as well as title refreshes.
 * The tree is the only record of the selection, so NodoSelezionato reads it, and node lookups go
 * through TrovaTreeNode's depth-first search.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DvrDesign.Core;
using DvrDesign.Core.Domain;
using mivatix.ActDoc.Core;
using mivatix.ActDoc.Core.Components;
using mivatix.ActDoc.WinForms;
using UIWindowsControls;

namespace DvrDesign
{
    /// <summary>
    /// Finestra principale: albero del documento a sinistra, vista del nodo a destra, avvisi
    /// dell'ispezione in basso.
    /// </summary>
    public partial class MainForm : Form, IMainForm
    {
        private readonly IBinManager m_binMan;
        private readonly IBinItemStoreManager m_bism;
        private readonly CViewFactory m_factory;
        /// <summary>
        /// Passed to each SelezionaNodo call and disposed together with the form.
        /// </summary>
        private readonly CDaoManProvider m_daoManProv = new CDaoManProvider();
        /// <summary>
        /// Owns the view shown in m_viewHost and decides, through OnUnselectNode, whether that view
        /// may be left.
        /// </summary>
        private readonly NavigationManager m_nav = new NavigationManager();

        /// <summary>
        /// Replaced by ApriDocumento; the Vai alla sezione submenu reads its sections from here.
        /// </summary>
        private CDvr m_dvr;

        private readonly TreeView m_tree = new TreeView();
        /// <summary>
        /// Images are keyed by the node's full type name and added on first use, so all nodes of
        /// one type share one image.
        /// </summary>
        private readonly ImageList m_images = new ImageList();
        private readonly Panel m_viewHost = new Panel();
        private readonly ListView m_alerts = new ListView();

        public MainForm(CDvr dvr, IBinManager binMan, IBinItemStoreManager bism)
        {
            m_binMan = binMan;
            m_bism = bism;
            m_factory = new CViewFactory(binMan);

            Text = "DvrDesign";
            Size = new Size(1100, 750);

            m_images.ImageSize = new Size(16, 16);
            m_images.ColorDepth = ColorDepth.Depth32Bit;
            m_tree.ImageList = m_images;
            m_tree.HideSelection = false;
            m_tree.Dock = DockStyle.Fill;
            m_tree.BeforeSelect += Tree_BeforeSelect;
            m_tree.AfterSelect += Tree_AfterSelect;
            // A right click first selects the clicked node so that the context menu acts on it. A
            // left click on the node that is already selected raises no AfterSelect, so that case
            // reopens the node through ApriNodo, but only when the current view agrees to be left.
            m_tree.NodeMouseClick += (s, e) =>
            {
                if (e.Button == MouseButtons.Right)
                    m_tree.SelectedNode = e.Node;
                else if (e.Node == m_tree.SelectedNode && !m_nav.OnUnselectNode())
                    ApriNodo(NodoSelezionato);
            };
            m_tree.ContextMenuStrip = CreaMenuContestuale();

            m_viewHost.Dock = DockStyle.Fill;

            m_alerts.Dock = DockStyle.Bottom;
            m_alerts.Height = 150;
            m_alerts.View = View.Details;
            m_alerts.FullRowSelect = true;
            m_alerts.MultiSelect = false;
            m_alerts.Columns.Add("Avviso", 260);
            m_alerts.Columns.Add("Nodo", 260);
            m_alerts.Columns.Add("Descrizione", 520);
            // Passes the index of the first selected row, or -1 when no row is selected.
            m_alerts.ItemActivate += (s, e) => Esegui(() => SelezionaAvviso(m_alerts.SelectedIndices.Count > 0 ? m_alerts.SelectedIndices[0] : -1));

            SplitContainer split = new SplitContainer();
            split.Size = ClientSize;
            split.SplitterDistance = 380;
            split.Dock = DockStyle.Fill;
            split.Panel1.Controls.Add(CreaPannelloAlberi());
            split.Panel2.Controls.Add(m_viewHost);

            MenuStrip menu = CreaMenuPrincipale();
            // The Fill split is added before the bottom-docked list and the top-docked menu, so
            // docking places those edge controls and the split takes the remaining space.
            Controls.Add(split);
            Controls.Add(m_alerts);
            Controls.Add(menu);
            MainMenuStrip = menu;

            // m_nav is initialized before ApriDocumento, because ApriDocumento selects the root
            // and selection goes through m_nav.SelezionaNodo.
            m_nav.Initialize(this, m_viewHost, null);
            ApriDocumento(dvr);
            Shown += (s, e) => MostraCatalogo();
            Disposed += (s, e) => m_daoManProv.Dispose();
        }

        public CDvr Documento
        {
            get { return m_dvr; }
        }

        public TreeView Albero
        {
            get { return m_tree; }
        }

        public ListView Avvisi
        {
            get { return m_alerts; }
        }

        public NavigationManager Navigazione
        {
            get { return m_nav; }
        }

        public CActiveDocNode NodoSelezionato
        {
            // Null when no tree node is selected; otherwise the Tag set by AggiornaTreeNode.
            get { return m_tree.SelectedNode == null ? null : (CActiveDocNode)m_tree.SelectedNode.Tag; }
        }

        /// <summary>
        /// Clears the alerts and rebuilds the whole tree for the new document inside
        /// BeginUpdate/EndUpdate, then expands the root and selects it.
        /// </summary>
        public void ApriDocumento(CDvr dvr)
        {
            m_dvr = dvr;
            m_alerts.Items.Clear();
            m_tree.BeginUpdate();
            m_tree.Nodes.Clear();
            m_tree.Nodes.Add(CreaTreeNode(dvr));
            m_tree.Nodes[0].Expand();
            m_tree.EndUpdate();
            m_tree.SelectedNode = m_tree.Nodes[0];
        }

        #region Albero

        /// <summary>
        /// Recursive: it mirrors the node and all its descendants at once, in the order of Nodi.
        /// </summary>
        private TreeNode CreaTreeNode(CActiveDocNode nodo)
        {
            TreeNode tn = new TreeNode();
            AggiornaTreeNode(tn, nodo);
            foreach (CActiveDocNode figlio in nodo.Nodi)
                tn.Nodes.Add(CreaTreeNode(figlio));
            return tn;
        }

        private void AggiornaTreeNode(TreeNode tn, CActiveDocNode nodo)
        {
            tn.Tag = nodo;
            tn.Text = nodo.Titolo;
            string key = nodo.GetType().FullName;
            if (!m_images.Images.ContainsKey(key))
            {
                Image img = CActiveDocNode.GetImage(nodo.GetType(), EImageFormat.img16);
                if (img != null)
                    m_images.Images.Add(key, img);
            }
            // When the domain has no 16-pixel image for the type, the key is never registered and
            // the node gets the empty key.
            tn.ImageKey = tn.SelectedImageKey = m_images.Images.ContainsKey(key) ? key : "";
        }

        public TreeNode TrovaTreeNode(CActiveDocNode nodo)
        {
            return TrovaTreeNode(m_tree.Nodes, n => n == nodo);
        }

        /// <summary>
        /// Pre-order depth-first search: each node is tested before its children, so the first
        /// match in tree order wins.
        /// </summary>
        private static TreeNode TrovaTreeNode(TreeNodeCollection nodes, Predicate<CActiveDocNode> match)
        {
            foreach (TreeNode tn in nodes)
            {
                if (match((CActiveDocNode)tn.Tag))
                    return tn;
                TreeNode found = TrovaTreeNode(tn.Nodes, match);
                if (found != null)
                    return found;
            }
            return null;
        }

        private void Tree_BeforeSelect(object sender, TreeViewCancelEventArgs e)
        {
            // La vista corrente che rifiuta di essere lasciata tiene la selezione.
            if (m_tree.SelectedNode != null && m_nav.OnUnselectNode())
                e.Cancel = true;
        }

        private void Tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            Esegui(() =>
            {
                // Builds the view for the new selection, then updates the window title to match
                // the selected node's title.
                m_nav.SelezionaNodo(NodoSelezionato, m_factory, m_daoManProv);
                RefreshTitle();
            });
        }

        #endregion

        #region IMainForm

        public void RefreshTitle()
        {
            RefreshTitle(NodoSelezionato);
        }

        public void RefreshTitle(CActiveDocNode nodo)
        {
            // For example, a node titled "Rumore" gives the window title "DvrDesign - Rumore"; the
            // tree text is also reset so that a renamed node shows its new title.
            Text = nodo == null ? "DvrDesign" : "DvrDesign - " + nodo.Titolo;
            TreeNode tn = nodo == null ? null : TrovaTreeNode(nodo);
            if (tn != null)
                tn.Text = nodo.Titolo;
        }

        public void OnAddNode(CActiveDocNode nodo)
        {
            // The node must already be attached to its parent in the domain, because its index in
            // Parent.Nodi becomes the insertion index; a node at index 2 goes in as the third
            // child, keeping tree and domain in the same order.
            TreeNode parentTn = TrovaTreeNode(nodo.Parent);
            parentTn.Nodes.Insert(nodo.Parent.Nodi.IndexOf(nodo), CreaTreeNode(nodo));
            SelectNode(nodo);
        }

        /// <summary>
        /// Searches only below the root, by ID; an ID with no matching node leaves the tree
        /// unchanged.
        /// </summary>
        public void OnRemoveNode(int idNodo)
        {
            // La radice (il documento) non si rimuove.
            TreeNode tn = m_tree.Nodes.Count == 0 ? null : TrovaTreeNode(m_tree.Nodes[0].Nodes, n => n.ID == idNodo);
            if (tn != null)
                RimuoviTreeNode(tn);
        }

        public void OnRemoveNode(CActiveDocNode nodo)
        {
            TreeNode tn = TrovaTreeNode(nodo);
            if (tn != null)
                RimuoviTreeNode(tn);
        }

        /// <summary>
        /// After removal the parent becomes the selection, so the view moves to it; a top-level
        /// node has no parent, and then the selection is left alone.
        /// </summary>
        private void RimuoviTreeNode(TreeNode tn)
        {
            TreeNode parentTn = tn.Parent;
            tn.Remove();
            if (parentTn != null)
                m_tree.SelectedNode = parentTn;
        }

        public void SelectNode(CActiveDocNode nodo)
        {
            TreeNode tn = TrovaTreeNode(nodo);
            if (tn != null)
            {
                // EnsureVisible expands the ancestors and scrolls the tree so that the node is on
                // screen before it is selected.
                tn.EnsureVisible();
                m_tree.SelectedNode = tn;
            }
        }

        /// <summary>
        /// vwContext is ignored, so this behaves like plain SelectNode.
        /// </summary>
        public void SelectNode(CActiveDocNode nodo, IVwContext vwContext)
        {
            SelectNode(nodo);
        }

        public void MoveNodeUp(CActiveDocNode nodo)
        {
            SpostaNodo(nodo, -1);
        }

        public void MoveNodeDown(CActiveDocNode nodo)
        {
            SpostaNodo(nodo, +1);
        }

        public void SelectSezNodeByTitolo(string titolo)
        {
            // Searches the whole tree, root included, for an exact title match on a section.
            TreeNode tn = TrovaTreeNode(m_tree.Nodes, n => n is CDvrSezione && n.Titolo == titolo);
            if (tn == null)
                throw new ExcActDocInvalidData("Sezione \"" + titolo + "\" non trovata.");
            SelectNode((CActiveDocNode)tn.Tag);
        }

        /// <summary>
        /// Rebuilds the children from the domain's current Nodi and also refreshes the node's own
        /// title and image, keeping it expanded if it was; a node not found in the tree is skipped.
        /// </summary>
        public void ReloadSubTree(CActiveDocNode nodo)
        {
            TreeNode tn = TrovaTreeNode(nodo);
            if (tn == null)
                return;
            bool expanded = tn.IsExpanded;
            m_tree.BeginUpdate();
            AggiornaTreeNode(tn, nodo);
            tn.Nodes.Clear();
            foreach (CActiveDocNode figlio in nodo.Nodi)
                tn.Nodes.Add(CreaTreeNode(figlio));
            if (expanded)
                tn.Expand();
            m_tree.EndUpdate();
        }

        public void PasteNodo(CActiveDocNode nuovoNodo, CActiveDocNode parentDestNode, bool skipRefreshNodo)
        {
            // The node is attached in the domain first, since OnAddNode reads its position from
            // the parent's list; with skipRefreshNodo the tree is not updated here.
            parentDestNode.AddNode(nuovoNodo);
            if (!skipRefreshNodo)
                OnAddNode(nuovoNodo);
        }

        #endregion

        /// <summary>
        /// Esegue un comando mostrando gli errori all'utente.
        /// </summary>
        private void Esegui(Action comando)
        {
            try
            {
                comando();
            }
            catch (Exception ex)
            {
                // The message is shown as the main text with the full exception text as details;
                // the command stops there and the form keeps running.
                DialogBox.DisplayError(this, ex.Message, ex.ToString(), "DvrDesign");
            }
        }
    }
}
