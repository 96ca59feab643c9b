/*
 * Extends a person record with a list of CIncarico assignments, a node id and a position, and
 * builds display text from the person's Nominativo and each assignment's Incarico value. CopyFrom
 * and Clone carry the assignments over along with the base data. The assignment list is excluded
 * from XML serialization.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.Domain
{
    [Serializable()]
    public class CPersona : CPersonaBase
    {
        /// <summary>
        /// Starts as an empty list so the loops below work on a new instance.
        /// </summary>
        private IList<CIncarico> m_incarichi = new List<CIncarico>();
        private int m_nodoId;
        private int m_posizione;

        #region Constructors

        public CPersona()
            : base()
        {
        }

        public CPersona(string cognome, string nome)
            : base(cognome, nome)
        {
        }

        #endregion

        [XmlIgnore]
        public IList<CIncarico> Incarichi
        {
            get { return m_incarichi; }
            set { m_incarichi = value; }
        }

        public string NominativoIncarichi
        {
            get
            {
                string incarichi = ElencoIncarichi;
                string res = Nominativo;
                // Example: with Nominativo "X" and assignments "A" and "B", the result is "X - [A;
                // B]"; with no assignments it is just "X".
                if (!String.IsNullOrEmpty(incarichi))
                {
                    res += " - [" + incarichi + "]";
                }
                return res;
            }
        }

        public string ElencoIncarichi
        {
            get
            {
                StringBuilder res = new StringBuilder();
                foreach (CIncarico inc in Incarichi)
                {
                    // The separator goes only before the second and later items, so there is no
                    // leading "; ".
                    if (res.Length > 0) res.Append("; ");
                    res.Append(inc.Incarico);
                }
                return res.ToString();
            }
        }

        public int NodoId
        {
            get { return m_nodoId; }
            set { m_nodoId = value; }
        }

        public int Posizione
        {
            get { return m_posizione; }
            set { m_posizione = value; }
        }

        #region Member functions

        public CPersona Clone()
        {
            CPersona clone = new CPersona();
            clone.CopyFrom(this);
            return clone;
        }

        public override void CopyFrom(CPersonaBase sample)
        {
            base.CopyFrom(sample);
            if (sample is CPersona)
            {
                // Clearing first keeps repeated copies from piling up entries; a sample that is
                // only a CPersonaBase leaves the list unchanged.
                Incarichi.Clear();
                foreach (CIncarico oldinc in (sample as CPersona).Incarichi)
                {
                    // The same CIncarico objects are added, so source and copy share them.
                    Incarichi.Add(oldinc);
                }
            }
        }

        #endregion

        public override int GetHashCode()
        {
            // NodoId, Posizione and the assignments do not affect the hash.
            return (GetType().FullName + "|" + base.ID + Cognome + Nome).GetHashCode();
        }

        public CPersona(SerializationInfo info, StreamingContext ctxt)
            :
            base(info, ctxt)
        { }

    }
}
