/*
 * Replaces the node view hosted in a WinForms control whenever a document node is selected, and
 * remembers which view is current. Initialize must run first to supply the main form, the host
 * control and an optional callback. SelezionaNodo gets a view from a factory or falls back to a
 * generic one, then removes the existing VwBase children. It then docks the new view, raises the
 * callback and initializes the view with the node. OnUnselectNode asks the current view whether it
 * may be left.
 */
using mivatix.ActDoc.Core.Components;
using mivatix.ActDoc.Core;
using System.Windows.Forms;

namespace mivatix.ActDoc.WinForms
{
    public class NavigationManager
    {
        VwBase m_currentNodeView = null;

        public VwBase CurrentNodeView
        {
            get { return m_currentNodeView; }
        }

        IMainForm m_parentMainForm = null; //reference
        System.Windows.Forms.Control m_ownerControl = null; //reference

        public OnSetVistaEventHandler m_onSetVista = null;

        public void Initialize(IMainForm parentMainForm, System.Windows.Forms.Control ownerControl, OnSetVistaEventHandler onSetVista)
        {
            m_parentMainForm = parentMainForm;
            m_ownerControl = ownerControl;
            m_onSetVista = onSetVista;
        }

        /// <summary>
        /// Returns true when the current view blocks leaving, because SafeBeforeUnselect returned
        /// false, and returns false when no view is current.
        /// </summary>
        public bool OnUnselectNode()
        {
            bool ret = false;

            if (CurrentNodeView != null)
            {
                ret = !CurrentNodeView.SafeBeforeUnselect();
            }

            return ret;
        }

        public void SelezionaNodo<T>(CActiveDocNode nodo, CFactoryBase<T> f, IDaoManProvider daoManProv) where T : class
        {
            INodeManager view = null;

            if (nodo != null)
            {
                // The view is looked up by the node's runtime type; a null node leaves view null,
                // so the host is only cleared.
                view = f.GetNodeManager(nodo.GetType());
                if (view == null)
                {
                    view = new VwGeneric();
                }
            }

            if (view != null)
            {
                ((VwBase)view).ParentMainForm = m_parentMainForm;
            }

            m_ownerControl.SuspendLayout();
            try
            {
                // OnRemove is called on every old view in a separate pass, because removing
                // controls inside this foreach would alter the collection being enumerated.
                foreach (Control c in m_ownerControl.Controls)
                {
                    if (c is VwBase)
                    {
                        ((VwBase)c).OnRemove();
                    }
                }

                // Walking backwards keeps RemoveAt from shifting controls not yet visited;
                // children that are not VwBase stay in place.
                for (int i = m_ownerControl.Controls.Count - 1; i >= 0; i--)
                {
                    if (m_ownerControl.Controls[i] is VwBase)
                    {
                        m_ownerControl.Controls.RemoveAt(i);
                    }
                }

                if (view != null)
                {
                    ((UserControl)view).Dock = DockStyle.Fill;
                    m_ownerControl.Controls.Add((UserControl)view);
                }

                // The callback runs after the view is added but before its Initialize call, and it
                // receives null when no node was given.
                if (m_onSetVista != null)
                {
                    m_onSetVista(this, view);
                }

                if (view != null)
                {
                    view.Initialize(nodo, daoManProv);
                }
            }
            finally
            {
                // Placed in finally so layout is resumed even if removal, the callback or
                // Initialize throws.
                m_ownerControl.ResumeLayout(true);
            }

            // This is reached only when the try block completes, so an exception leaves the
            // previous view recorded.
            m_currentNodeView = view as VwBase;
        }

    }

    public interface IMainForm
    {
        void RefreshTitle(); //Aggiorna il titolo del mainform con il nodo selezionato
        void RefreshTitle(CActiveDocNode nodo); //Aggiorna il titolo del mainform con nodo specificato come parametro

        void OnAddNode(CActiveDocNode nodo); //chiamata il nodo viene aggiunto all'albero

        void OnRemoveNode(int idNodo); //Chiamata il nodo viene eliminato dall'albero (n.b. e' consigliato utilizzare questo metodo al posto dell'altro - OnRemoveNode(CActiveDocNode)).
        void OnRemoveNode(CActiveDocNode nodo); //chiamata il nodo viene eliminato dall'albero (deprecato - utilizzare metodo sovraccaricato).

        void SelectNode(CActiveDocNode nodo); //chiamata il nodo deve essere selezionato nel mainform
        void SelectNode(CActiveDocNode nodo, IVwContext vwContext); //chiamata il nodo deve essere selezionato nel mainform

        void MoveNodeUp(CActiveDocNode nodo); 
        void MoveNodeDown(CActiveDocNode nodo);

        void SelectSezNodeByTitolo(string titolo);

        void ReloadSubTree(CActiveDocNode nodo);

        void PasteNodo(CActiveDocNode nuovoNodo, CActiveDocNode parentDestNode, bool skipRefreshNodo);
    }

    public delegate void OnSetVistaEventHandler(object sender, INodeManager vista);
}
