/*
 * Persistent list entry with a category, a name and a position. The copy constructor copies those
 * three values but not the ID. The hash code combines the type name, the category, the name and
 * the ID.
 */
using ProjectBase.Utils;

namespace DvrDesign.Core.DomainDB
{
    public class CElencoValutazioni: DomainObject<int>
    {
        private string m_categoria;
        private string m_nome;
        private int m_posizione;

        public CElencoValutazioni() { }
        public CElencoValutazioni(string categoria, string nome, int posizione) 
        {
            m_categoria = categoria;
            m_nome = nome;
            m_posizione = posizione;
        }

        public CElencoValutazioni(CElencoValutazioni v)
        {
            m_categoria = v.Categoria;
            m_nome = v.Nome;
            m_posizione = v.Posizione;
        }

        public string Nome
        {
            get { return m_nome; }
            set { m_nome = value; }
        }

        public string Categoria
        {
            get { return m_categoria; }
            set { m_categoria = value; }
        }

        public int Posizione
        {
            get { return m_posizione; }
            set { m_posizione = value; }
        }

        public override int GetHashCode()
        {
            // Null Categoria or Nome concatenate as empty text, so the hash is still computed.
            return (this.GetType().FullName + "|" + Categoria + "|" + Nome + "|" + ID).GetHashCode();
        }
    }
}
