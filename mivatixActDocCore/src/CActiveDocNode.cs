using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace mivatix.ActDoc.Core
{
    /// <summary>
    /// Node of an active document: a title, the child nodes and the rules on which children it
    /// takes and how it is inspected.
    /// </summary>
    [Serializable]
    public class CActiveDocNode
    {
        private static IImageProvider m_imageProvider;

        private int m_id;
        private string m_titolo = "";
        private string m_descrizioneNodo = "";
        private CActiveDocNode m_parent;
        private IList<CActiveDocNode> m_nodi = new List<CActiveDocNode>();
        private IList<CDvrNodeBinItem> m_binItems = new List<CDvrNodeBinItem>();

        #region costruttori
        public CActiveDocNode()
        {
        }

        public CActiveDocNode(string titolo)
        {
            m_titolo = titolo;
        }

        public CActiveDocNode(string titolo, string descrizione)
            : this(titolo)
        {
            m_descrizioneNodo = descrizione;
        }
        #endregion

        #region proprietà
        public int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        public virtual string Titolo
        {
            get { return m_titolo; }
            set { m_titolo = value; }
        }

        public string DescrizioneNodo
        {
            get { return m_descrizioneNodo; }
            set { m_descrizioneNodo = value; }
        }

        public IList<CActiveDocNode> Nodi
        {
            get { return m_nodi; }
            protected set { m_nodi = value; }
        }

        public CActiveDocNode Parent
        {
            get { return m_parent; }
            set { m_parent = value; }
        }

        /// <summary>
        /// The topmost ancestor (the node itself when it has no parent).
        /// </summary>
        public CActiveDocNode Root
        {
            get
            {
                CActiveDocNode n = this;
                while (n.Parent != null)
                    n = n.Parent;
                return n;
            }
        }

        /// <summary>
        /// Index among the parent's children; 0 without a parent.
        /// </summary>
        public int Posizione
        {
            get { return m_parent == null ? 0 : m_parent.Nodi.IndexOf(this); }
        }

        /// <summary>
        /// True when the node or one of its ancestors is read-only.
        /// </summary>
        public bool IsLocked
        {
            get
            {
                for (CActiveDocNode n = this; n != null; n = n.Parent)
                    if (n.IsReadOnly) return true;
                return false;
            }
        }

        public IList<CDvrNodeBinItem> BinItems
        {
            get { return m_binItems; }
            set { m_binItems = value; }
        }

        public virtual Image Image16
        {
            get { return GetImage(GetType(), EImageFormat.img16); }
        }
        #endregion

        #region regole del nodo
        public virtual bool IsReadOnly
        {
            get { return false; }
        }

        public virtual bool CanMove
        {
            get { return true; }
        }

        public virtual bool CanDelete
        {
            get { return true; }
        }

        /// <summary>
        /// True for a node whose inspection covers itself and its whole subtree.
        /// </summary>
        public virtual bool Inspectable
        {
            get { return false; }
        }

        public virtual bool SupportRefNodes
        {
            get { return false; }
        }

        /// <summary>
        /// Types of the children the user may add: the registered paragraph types for an
        /// IParContainer, none otherwise. A new list on each call, which overrides extend.
        /// </summary>
        public virtual List<Type> TipiNodiFiglioAmissibili
        {
            get
            {
                if (this is IParContainer)
                    return NodiParagrafiBase.Tipi;
                return new List<Type>();
            }
        }

        protected virtual bool IncrementTitleLevel
        {
            get { return true; }
        }

        /// <summary>
        /// Adds to alerts what is wrong in this node; alertOnFolder tells to mark the node itself
        /// in the tree.
        /// </summary>
        protected internal virtual void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            alertOnFolder = false;
        }

        /// <summary>
        /// Called on a node just added to parent.
        /// </summary>
        protected virtual void OnAddedToNode(CActiveDocNode parent)
        {
        }

        /// <summary>
        /// Called on the parent after n has been added to it.
        /// </summary>
        public virtual void OnNewNodeAdded(CActiveDocNode n)
        {
        }

        /// <summary>
        /// Whether a node read from the catalogue database may be dropped on this node.
        /// </summary>
        public virtual bool AcceptFromDb(CActiveDocNode dbNodo)
        {
            return false;
        }

        protected virtual bool _CanPasteFromClipboard(CActiveDocNode nodeOnClipboard)
        {
            return TipoNodoAmmesso(nodeOnClipboard.GetType());
        }

        public bool CanPasteFromClipboard(CActiveDocNode nodeOnClipboard)
        {
            return nodeOnClipboard != null && _CanPasteFromClipboard(nodeOnClipboard);
        }
        #endregion

        #region figli
        /// <summary>
        /// Appends n to the children. The type is not checked against TipiNodiFiglioAmissibili,
        /// which is what the user is offered: the default subtrees add other types too. In a
        /// document, n and its subtree get IDs not used elsewhere in it; a free ID stays.
        /// </summary>
        public void AddNode(CActiveDocNode n)
        {
            n.Parent = this;
            Nodi.Add(n);
            if (Root is CActiveDocument)
                n.AssegnaID(Root.IdUsati(n));
            n.OnAddedToNode(this);
            OnNewNodeAdded(n);
        }

        /// <summary>
        /// The IDs of this subtree, except those of the subtree escluso, and 0 (no ID).
        /// </summary>
        private HashSet<int> IdUsati(CActiveDocNode escluso)
        {
            HashSet<int> ids = new HashSet<int>() { 0 };
            if (this == escluso) return ids;
            ids.Add(m_id);
            foreach (CActiveDocNode n in Nodi)
                ids.UnionWith(n.IdUsati(escluso));
            return ids;
        }

        /// <summary>
        /// Gives each node of this subtree whose ID is 0 or in usati an ID above those in usati.
        /// </summary>
        private void AssegnaID(HashSet<int> usati)
        {
            if (!usati.Add(m_id))
            {
                m_id = usati.Max() + 1;
                usati.Add(m_id);
            }
            foreach (CActiveDocNode n in Nodi)
                n.AssegnaID(usati);
        }

        /// <summary>
        /// True when a child is exactly of type tipoNodo.
        /// </summary>
        public bool ContieneTipoNodo(Type tipoNodo)
        {
            foreach (CActiveDocNode n in Nodi)
                if (n.GetType() == tipoNodo) return true;
            return false;
        }

        public bool TipoNodoAmmesso(Type tipoNodo)
        {
            return TipiNodiFiglioAmissibili.Contains(tipoNodo);
        }
        #endregion

        #region immagini
        /// <summary>
        /// Registered by the program at start-up.
        /// </summary>
        public static IImageProvider ImageProvider
        {
            get { return m_imageProvider; }
            set { m_imageProvider = value; }
        }

        /// <summary>
        /// The image of the node type, or of its nearest base type that has one; null without a
        /// provider or image.
        /// </summary>
        public static Image GetImage(Type nodeType, EImageFormat imgFormat)
        {
            if (m_imageProvider == null) return null;
            for (Type t = nodeType; t != null && t != typeof(object); t = t.BaseType)
            {
                Image img = m_imageProvider.GetImage(t.Name, imgFormat);
                if (img != null) return img;
            }
            return null;
        }
        #endregion
    }
}
