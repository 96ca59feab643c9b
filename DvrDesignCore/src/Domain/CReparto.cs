/*
 * A department record with a name, description and position, linked to the CSitoProd sites that
 * use it. The link list is left out of XML serialization. Utilizzato is true when any site refers
 * to the department, and CompareTo orders departments by name without regard to case.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

using ProjectBase.Utils;
using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain
{
    public class CReparto : DomainObject<int>, IComparable
    {
        public string Nome
        {
            get;
            set;
        }

        public string Descrizione
        {
            get;
            set;
        }

        public int Posizione
        {
            get;
            set;
        }

        /// <summary>  indica se il reparto risulta utilizzato in almeno un sito produttivo </summary>
        public bool Utilizzato { get { return SitiProduttivi.Count > 0; } }


        /// <summary>
        /// Removes this department from each linked site's Reparti but leaves its own
        /// SitiProduttivi list unchanged.
        /// </summary>
        public void Detach( )
        {
            foreach (CSitoProd sp in SitiProduttivi)
                sp.Reparti.Remove(this);
        }

        IList<CSitoProd> m_sitiProduttivi = new List<CSitoProd>();
        [XmlIgnore]
        public IList<CSitoProd> SitiProduttivi
        {
            get { return m_sitiProduttivi; }
            set { m_sitiProduttivi = value; }
        }

        public override int GetHashCode()
        {
            return (this.GetType().FullName + "|" + this.Nome + "|" + this.ID).GetHashCode();
        }

        public int CompareTo(object obj)
        {
            CReparto rep2=obj as CReparto;
            return string.Compare(this.Nome, rep2.Nome, true);
        }

    }

}
