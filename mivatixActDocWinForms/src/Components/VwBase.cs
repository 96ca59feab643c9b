using System;
using System.Windows.Forms;
using mivatix.ActDoc.Core;
using mivatix.ActDoc.WinForms;

namespace mivatix.ActDoc.Core.Components
{
    /// <summary>
    /// Base of the node views hosted by NavigationManager.
    /// </summary>
    public class VwBase : UserControl, INodeManager
    {
        private IMainForm m_parentMainForm;
        private CActiveDocNode m_nodo;

        public IMainForm ParentMainForm
        {
            get { return m_parentMainForm; }
            set { m_parentMainForm = value; }
        }

        public CActiveDocNode Nodo
        {
            get { return m_nodo; }
        }

        public virtual void Initialize(CActiveDocNode nodo, IDaoManProvider daoManProv)
        {
            m_nodo = nodo;
        }

        /// <summary>
        /// Called before another node is selected; false keeps this one selected.
        /// </summary>
        public virtual bool SafeBeforeUnselect()
        {
            return true;
        }

        /// <summary>
        /// Called just before the view is taken out of its host.
        /// </summary>
        public virtual void OnRemove()
        {
        }
    }
}
