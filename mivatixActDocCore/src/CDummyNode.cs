using System;

namespace mivatix.ActDoc.Core
{
    /// <summary>
    /// Stands in the tree for a node of a class that cannot be built; Classe is that class's name.
    /// </summary>
    [Serializable]
    public class CDummyNode : CActiveDocNode
    {
        private string m_classe;

        public CDummyNode()
        {
        }

        public CDummyNode(string titolo, string classe)
            : base(titolo)
        {
            m_classe = classe;
        }

        public string Classe
        {
            get { return m_classe; }
            set { m_classe = value; }
        }
    }
}
