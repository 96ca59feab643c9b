/*
 * Links a role (CMansione) to a production site (CSitoProd) and holds the work activities assigned
 * to that role at that site. SetAttLav brings the activity list into line with a target set,
 * matching activities by ID, and reports what it removed and what it added. CompareTo orders links
 * by role name with case ignored, and CSitoProd.MansioniAllocateSorted relies on it through
 * List.Sort.
 */
namespace DvrDesign.Core.Domain
{
    using ProjectBase.Utils;
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public class CMansioneSito : DomainObject<System.Int32>, IComparable
    {
        private IList<Domain.CAttivitaLav> m_attivitaLavorative = new List<Domain.CAttivitaLav>();

        public CMansioneSito()
        {
        }

        public Domain.CSitoProd SitoProd { get; set; }

        public Domain.CMansione Mansione { get; set; }

        public IList<Domain.CAttivitaLav> AttivitaLavorative
        {
            get
            {
                return m_attivitaLavorative;
            }
            set
            {
                m_attivitaLavorative = value;
            }
        }

        /// <summary>
        /// A separator is added only once the result is non-empty, so an empty list gives "" and a
        /// leading empty name adds no separator. Example: names "", "B" give "B".
        /// </summary>
        public string AttivitaLavorativeAsString(string separator)
        {
            string result = "";
            foreach (CAttivitaLav a in AttivitaLavorative)
            {
                if (!string.IsNullOrEmpty(result))
                {
                    result += separator;
                }
                result += a.Nome;
            }
            return result;
        }

        /// <summary>
        /// Both SitoProd and Mansione must be set before hashing, otherwise this throws
        /// NullReferenceException.
        /// </summary>
        public override System.Int32 GetHashCode()
        {
            String key = GetType().FullName + "|" + SitoProd.GetHashCode() + "|" + Mansione.GetHashCode() + "|" + this.ID;
            return key.GetHashCode();
        }

        /// <summary>
        /// Activities to drop are collected first and removed afterwards, because removing inside
        /// the foreach would break the enumeration. Additions go through AddAttLav, which checks
        /// the current list by ID, so duplicates in the target are added once. Example: current IDs
        /// {1, 2} and target {2, 3} give attivitaToRemove [1], attivitaToAdd [3] and a final list
        /// of {2, 3}.
        /// </summary>
        public void SetAttLav(IList<CAttivitaLav> attivitaDaImpostare, out List<CAttivitaLav> attivitaToRemove, out List<CAttivitaLav> attivitaToAdd)
        {
            attivitaToRemove = new List<CAttivitaLav>();
            attivitaToAdd = new List<CAttivitaLav>();
            foreach (CAttivitaLav item in this.AttivitaLavorative)
            {
                if (!ContieneAttivitaLav(item, attivitaDaImpostare))
                {
                    attivitaToRemove.Add(item);
                }
            }
            foreach (CAttivitaLav item in attivitaToRemove)
            {
                this.AttivitaLavorative.Remove(item);
            }

            foreach (CAttivitaLav item in attivitaDaImpostare)
            {
                if (AddAttLav(item))
                {
                    attivitaToAdd.Add(item);
                }
            }
        }

        private Boolean AddAttLav(CAttivitaLav attLav)
        {
            if (!ContieneAttivitaLav(attLav, AttivitaLavorative))
            {
                AttivitaLavorative.Add(attLav);
                return true;
            }
            return false;
        }

        private static bool ContieneAttivitaLav(CAttivitaLav attLav, IEnumerable<CAttivitaLav> listaAttivitaLav)
        {
            foreach (CAttivitaLav item in listaAttivitaLav)
            {
                if (item.ID == attLav.ID)
                    return true;
            }
            return false;
        }

        public bool ContainsAttivita(CAttivitaLav al)
        {
            foreach (CAttivitaLav item in this.AttivitaLavorative)
            {
                if (item.ID == al.ID) return true;
            }
            return false;
        }

        public int CompareTo(object obj)
        {
            // obj must be a CMansioneSito whose Mansione is set, otherwise ms or its Mansione is
            // null and the call throws.
            CMansioneSito ms = obj as CMansioneSito;
            return string.Compare(this.Mansione.Nome, ms.Mansione.Nome, true);
        }
    }
}
