using System;
using mivatix.ActDoc.Core;

namespace mivatix.ActDoc.Core.Components
{
    /// <summary>
    /// A view that shows and edits one node.
    /// </summary>
    public interface INodeManager
    {
        void Initialize(CActiveDocNode nodo, IDaoManProvider daoManProv);
    }

    /// <summary>
    /// Gives the views access to the program's data access objects.
    /// </summary>
    public interface IDaoManProvider
    {
    }

    /// <summary>
    /// What a view should show when its node is selected (passed through IMainForm.SelectNode).
    /// </summary>
    public interface IVwContext
    {
    }

    /// <summary>
    /// Finds the view of a node type; the base knows none, so every node opens in VwGeneric.
    /// </summary>
    public class CFactoryBase<T> where T : class
    {
        public virtual INodeManager GetNodeManager(Type nodeType)
        {
            return null;
        }
    }
}
