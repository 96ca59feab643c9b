/*
 * A production site that holds the roles allocated to it, as CMansioneSito links, and its
 * departments (CReparto). SetMansioni and SetReparti bring each list into line with a target set,
 * matching by ID, and hand back what they removed and added. SetReparti also keeps
 * CReparto.SitiProduttivi in step, while new role links are created with SitoProd pointing at this
 * site. XmlSerializer skips both lists and the sorted view. Utilizzato reports whether either list
 * has entries, and Unlink empties both.
 */
namespace DvrDesign.Core.Domain
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml.Serialization;

    public class CSitoProd : ProjectBase.Utils.DomainObject<Int32>
    {
        public CSitoProd()
        {
        }

        public CSitoProd(string nome, string descrizione)
        {
            Nome = nome;
            Descrizione = descrizione;
        }

        public string Nome { get; set; }
        public string Descrizione { get; set; }
        public Int32 Posizione { get; set; }
        public bool Predefinito { get; set; }

        public bool Utilizzato
        {
            get
            {
                return (MansioniAllocate.Count > 0) || (Reparti.Count > 0);
            }
        }

        /// <summary>
        /// This clears only this site's two lists. Unlike SetReparti, it doesn't remove the site
        /// from CReparto.SitiProduttivi.
        /// </summary>
        public void Unlink()
        {
            MansioniAllocate.Clear();
            Reparti.Clear();
        }

        private IList<Domain.CMansioneSito> m_mansioniAllocate = new List<Domain.CMansioneSito>();

        [XmlIgnore]
        public IList<Domain.CMansioneSito> MansioniAllocate
        {
            get
            {
                return m_mansioniAllocate;
            }
            set
            {
                m_mansioniAllocate = value;
            }
        }

        [XmlIgnore]
        public IList<Domain.CMansioneSito> MansioniAllocateSorted
        {
            get
            {
                // The links are copied into a new list, so sorting doesn't reorder
                // MansioniAllocate. The order comes from CMansioneSito.CompareTo, which compares
                // role names with case ignored.
                List<CMansioneSito> list = new List<CMansioneSito>(MansioniAllocate);
                list.Sort();
                return list;
            }
        }

        public void NormalizeReparti()
        {
            // ArrayList.Adapter wraps Reparti without copying, so Sort reorders Reparti itself.
            // The sort uses the default comparer, which needs CReparto to be IComparable.
            ArrayList lista = ArrayList.Adapter((IList)Reparti);
            lista.Sort();

            CReparto prec = null;
            // After sorting, equal entries sit next to each other. The backward scan removes an
            // entry when it is == to the one after it, and removing from the back keeps unvisited
            // indices stable. Example: [R1, R1, R2] becomes [R1, R2].
            for (Int32 i = lista.Count - 1; i >= 0; i--)
            {
                var current = lista[i] as CReparto;
                if (prec == current)
                    Reparti.RemoveAt(i);
                prec = current;
            }
        }

        private IList<Domain.CReparto> m_reparti = new List<Domain.CReparto>();

        [XmlIgnore]
        public IList<Domain.CReparto> Reparti
        {
            get
            {
                return m_reparti;
            }
            set
            {
                m_reparti = value;
            }
        }

        public string RepartiAsString(string separator)
        {
            string result = "";
            foreach (Domain.CReparto r in Reparti)
            {
                if (!string.IsNullOrEmpty(result))
                {
                    result += separator;
                }
                result += r.Nome;
            }
            return result;
        }

        /// <summary>
        /// Links are matched with == on the CMansione, not by ID as SetMansioni does, and only the
        /// first matching link is removed. The break is required because continuing the foreach
        /// after Remove would throw.
        /// </summary>
        public void RemoveMansione(Domain.CMansione m)
        {
            foreach (CMansioneSito ms in MansioniAllocate)
            {
                if (ms.Mansione == m)
                {
                    MansioniAllocate.Remove(ms);
                    break;
                }
            }
        }

        /// <summary>
        /// Links whose role ID is not in the target are collected, then removed. Each target role
        /// with no link yet gets a new CMansioneSito for this site. Example: allocated role IDs {1,
        /// 2} and target {2, 3} remove the link for 1 and create one for 3. The out lists let the
        /// caller act on the changes.
        /// </summary>
        public void SetMansioni(IList<Domain.CMansione> mansioniDaImpostare, out List<CMansioneSito> mansioniToRemove, out List<CMansioneSito> mansioneToAdd)
        {
            mansioniToRemove = new List<CMansioneSito>();
            mansioneToAdd = new List<CMansioneSito>();
            CMansioneSito ms;
            foreach (Domain.CMansioneSito item in MansioniAllocate)
            {
                if (!ContieneMansione(item.Mansione, mansioniDaImpostare))
                {
                    mansioniToRemove.Add(item);
                }
            }
            foreach (CMansioneSito mm in mansioniToRemove)
            {
                MansioniAllocate.Remove(mm);
            }

            foreach (CMansione item in mansioniDaImpostare)
            {
                if (!ContieneMansione(item, MansioniAllocate))
                {
                    ms = new CMansioneSito { Mansione = item, SitoProd = this };
                    MansioniAllocate.Add(ms);
                    mansioneToAdd.Add(ms);
                }
            }
        }

        /// <summary>
        /// Compares the IDs of the linked roles. The overload below compares plain roles.
        /// </summary>
        private Boolean ContieneMansione(CMansione mansione, IList<CMansioneSito> mansioniAllocate)
        {
            foreach (CMansioneSito item in mansioniAllocate)
            {
                if (item.Mansione.ID == mansione.ID)
                {
                    return true;
                }
            }
            return false;
        }

        private Boolean ContieneMansione(CMansione mansione, IList<CMansione> mansioni)
        {
            foreach (CMansione item in mansioni)
            {
                if (mansione.ID == item.ID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// The same pattern as SetMansioni, but the CReparto instances from the target are shared
        /// rather than wrapped. Both sides of the relation are updated, here on removal and in
        /// AddReparto on addition.
        /// </summary>
        public void SetReparti(IList<CReparto> repartiDaImpostare, out List<CReparto> repToRemove, out List<CReparto> repToAdd)
        {
            repToRemove = new List<CReparto>();
            repToAdd = new List<CReparto>();
            foreach (CReparto item in this.Reparti)
            {
                if (!ContieneReparto(item, repartiDaImpostare))
                {
                    repToRemove.Add(item);
                }
            }
            foreach (CReparto item in repToRemove)
            {
                item.SitiProduttivi.Remove(this);
                this.Reparti.Remove(item);
            }

            foreach (CReparto item in repartiDaImpostare)
            {
                if (AddReparto(item))
                {
                    repToAdd.Add(item);
                }
            }
        }

        private Boolean AddReparto(CReparto r)
        {
            if (!this.ContieneReparto(r))
            {
                r.SitiProduttivi.Add(this);
                this.Reparti.Add(r);
                return true;
            }
            return false;
        }

        private static bool ContieneReparto(CReparto rep, IEnumerable<CReparto> listaReparti)
        {
            foreach (CReparto item in listaReparti)
            {
                if (item.ID == rep.ID)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Checks this site's own Reparti by ID.
        /// </summary>
        private bool ContieneReparto(CReparto rep)
        {
            return CSitoProd.ContieneReparto(rep, this.Reparti);
        }

        /// <summary>
        /// The hash includes Nome, so renaming a site changes its hash.
        /// </summary>
        public override Int32 GetHashCode()
        {
            String key = GetType().FullName + "|" + this.Nome + "|" + this.ID;
            return key.GetHashCode();
        }
    }
}
