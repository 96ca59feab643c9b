/*
 * Persistent entity for an ignition source in an explosion case. Valore turns its score level into
 * a numeric multiplier, and SorgenteCompare orders sources by group, then position. Hashing
 * combines the concrete type name, Nome and ID.
 */
using System;
using System.Collections.Generic;
using ProjectBase.Utils;
using System.Collections;

namespace DvrDesign.Core.Domain.VRE
{
    public class CSorgenteAccensioneVRE : DomainObject<int>
    {
        #region Private properties

        private string m_Nome;
        private ETipoPunteggioSorgenteVRE m_Punteggio;
        private string m_Codice;
        private bool m_SemprePresente;
        /// <summary>
        /// New sources start in the undefined group, which SorgenteCompare sorts by its enum value
        /// like any other group.
        /// </summary>
        private ETipoGruppoSorgente m_GruppoSorgente = ETipoGruppoSorgente.indefinito;
        private int m_Posizione;
        private CCasoEsplosioneVRE m_CasoEsplosione;
    
        #endregion
        #region Public properties

        public ETipoPunteggioSorgenteVRE Punteggio
        {
            get { return m_Punteggio; }
            set { m_Punteggio = value; }
        }
        public string Nome
        {
            get { return m_Nome; }
            set { m_Nome = value; }
        }
        public CCasoEsplosioneVRE CasoEsplosione
        {
            get { return m_CasoEsplosione; }
            set { m_CasoEsplosione = value; }
        }
        /// <summary>
        /// Maps the score level to a factor: v1 gives 1.0, v2 gives 1.25, v3 gives 1.5; undefined
        /// or any other value gives 0.
        /// </summary>
        public double Valore 
        {
            get 
            {
               switch(m_Punteggio)
                {
                    case ETipoPunteggioSorgenteVRE.indefinito:
                        return 0;
                    case ETipoPunteggioSorgenteVRE.v1:
                        return 1.0;
                    case ETipoPunteggioSorgenteVRE.v2:
                        return 1.25 ;
                    case ETipoPunteggioSorgenteVRE.v3:
                        return 1.50;
                    default: return 0;
                }
            }
        }
        public string Codice
        {
            get { return m_Codice; }
            set { m_Codice = value; }
        }
        public bool SemprePresente
        {
            get { return m_SemprePresente; }
            set { m_SemprePresente = value; }
        }
        public ETipoGruppoSorgente GruppoSorgente 
        {
            get { return m_GruppoSorgente; }
            set { m_GruppoSorgente = value; }
        }
        public int Posizione 
        {
            get { return m_Posizione; }
            set { m_Posizione = value; }
        }
        #endregion   	
        public override int GetHashCode()
        {
            // A source named "Fiamma" with ID 7 hashes the string "<full type name>|Fiamma7".
            return (this.GetType().FullName + "|" +
                Nome + ID).GetHashCode();
        }

        #region Helper

        /// <summary>
        /// Comparer x le sorgenti di accensione
        /// </summary>
        public class SorgenteCompare : IComparer<CSorgenteAccensioneVRE>
        {

            #region IComparer<SorgenteAccensione> Members

            /// <summary>
            /// Groups are compared first by enum order; ties are broken by Posizione, so sources
            /// sort by position number within each group.
            /// </summary>
            public int Compare(CSorgenteAccensioneVRE x, CSorgenteAccensioneVRE y)
            {
                int cmp = x.GruppoSorgente.CompareTo(y.GruppoSorgente);
                if (cmp != 0)
                    return cmp;
                return x.Posizione.CompareTo(y.Posizione);
            }
            #endregion
        }
        #endregion
    }
}
