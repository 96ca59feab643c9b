/*
 * Represents an element assessed for explosion risk, with name, department, environment, risk
 * evaluation, and lists of cases and measures. It offers a shallow clone, a hash built from type,
 * name and ID, and a comparer that orders elements by department.
 */
using System;
using System.Collections.Generic;
using NHibernate.Criterion;
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain.VRE
{
    public class CElementoEsplosione : DomainObject<int>
    {
        #region Costruttori
        public CElementoEsplosione()
        {
        }

        /// <summary>
        /// Only the name is set; the case and measure lists start empty from their initializers.
        /// </summary>
        public CElementoEsplosione(string nome)
        {
            m_Nome = nome;
        }
        #endregion

        #region Campi Persistenti
        private string m_Nome;
        private CValRischioEsplosione m_rischioEsplosione;
        private string m_Reparto;
        private CAmbienteEsplosione m_Ambiente;
        private IList<CCasoEsplosioneVRE> m_Casi = new List<CCasoEsplosioneVRE>();
        private IList<CMisuraVRE> m_Misure = new List<CMisuraVRE>();
        #endregion

        #region Campi e Costanti non persistenti
        #endregion

        #region Proprietà
        public string Nome
        {
            get { return m_Nome; }
            set { m_Nome = value; }
        }

        public CAmbienteEsplosione Ambiente
        {
            get { return m_Ambiente; }
            set { m_Ambiente = value; }
        }

        /// <summary>
        /// Private setter: outside code can change the list's contents but not swap the list.
        /// </summary>
        public IList<CCasoEsplosioneVRE> Casi
        {
            get { return m_Casi; }
            private set { m_Casi = value; }
        }



        public CValRischioEsplosione RischioEsplosione
        {
            get { return m_rischioEsplosione; }
            set { m_rischioEsplosione = value; }
        }

        public string Reparto
        {
            get { return m_Reparto; }
            set { m_Reparto = value; }
        }

        public IList<CMisuraVRE> Misure
        {
            get { return m_Misure; }
            set { m_Misure = value; }
        }

        #endregion

        #region Interfaccia Pubblica

        /// <summary>
        /// MemberwiseClone is shallow: the copy keeps the same ID and shares the Casi and Misure
        /// lists and all referenced objects with the original.
        /// </summary>
        public CElementoEsplosione Clone()
        {
            return (CElementoEsplosione)MemberwiseClone();
        }
        public override int GetHashCode()
        {
            // Name and ID are concatenated with no separator: name "Zona1" with ID 4 gives
            // "...CElementoEsplosione|Zona14".
            return (GetType().FullName + "|" + Nome + ID).GetHashCode();
        }
        public class ElementoCompare : IComparer<CElementoEsplosione>
        {
            #region IComparer<CElementoEsplosione> Members

            /// <summary>
            /// Orders by Reparto only with culture-sensitive string comparison; equal departments
            /// compare as 0. A null Reparto on x throws, while a null on y sorts y first.
            /// </summary>
            public int Compare(CElementoEsplosione x, CElementoEsplosione y)
            {
                return x.Reparto.CompareTo(y.Reparto);
            }
            #endregion
        }
        #endregion
    }

}
