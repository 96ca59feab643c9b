/*
 * Defines a database record for a generic prevention and protection measure with a description and
 * a category. Its hash depends only on type and ID.
 */
using ProjectBase.Utils;
using ProjectBase.Data;

namespace DvrDesign.Core.DomainDB
{
    public class CMisurePrevProtGeneriche: ProjectBase.Utils.DomainObject<int>
    {
        public CMisurePrevProtGeneriche() { }

        public CMisurePrevProtGeneriche(string descrizione)
        {
            this.Descrizione = descrizione;
        }

        private string m_descrizione;

        public string Descrizione
        {
            get { return m_descrizione; }
            set { m_descrizione = value; }
        }

        private EMppGenCategoria m_categoria;

        public EMppGenCategoria Categoria
        {
            get { return m_categoria; }
            set{ m_categoria = value;}
        }

        public override int GetHashCode()
        {
            // Description and category are ignored by the hash. For example, ID 5 hashes the
            // string "DvrDesign.Core.DomainDB.CMisurePrevProtGeneriche|5".
            return string.Concat(this.GetType().FullName, "|", ID ).GetHashCode();
        }
    }
}
