/*
 * Describes option groups for display: each group has a title and an ordered list of options, each
 * with a name, a value and a checked flag. The collection reports the largest option count among
 * its groups. Each group exposes names and values as arrays in option order, gives the index of
 * the first checked option, and marks as checked the options whose value equals a given one.
 * DeterminazioneDescr pairs a title with separate arrays of names and nullable decimal values.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace DvrDesign.Core.DomainDB
{
    public class GruppiOpzioniDescr : List<GruppoOpzioniDescr>
    {
        public int GetMaxNum()
        {
            // Keeps the largest option count seen; groups with 2, 5 and 3 options give 5, and an
            // empty collection gives 0.
            int num = 0;
            foreach (GruppoOpzioniDescr g in this)
            {
                if (num < g.Opzioni.Count)
                {
                    num = g.Opzioni.Count;
                }
            }
            return num;
        }
    }
    public class GruppoOpzioniDescr
    {
        private string m_titolo;
        public string Titolo
        {
            get { return m_titolo; }
            set { m_titolo = value; }
        }

        private List<OpzioneDescr> m_opzioni = new List<OpzioneDescr>();
        public List<OpzioneDescr> Opzioni
        {
            get { return m_opzioni; }
            set { m_opzioni = value; }
        }

        public string[] OpzioniTesti
        {
            get 
            {
                // Positions follow Opzioni, so OpzioniTesti[i] and OpzioniValori[i] describe the
                // same option.
                string[] risu = new string[Opzioni.Count];
                int i = 0;
                foreach (OpzioneDescr o in Opzioni)
                {
                    risu[i] = o.Nome;
                    i += 1;
                }
                return risu;
            }
        }

        public object[] OpzioniValori
        {
            get
            {
                object[] risu = new object[Opzioni.Count];
                int i = 0;
                foreach (OpzioneDescr o in Opzioni)
                {
                    risu[i] = o.Value;
                    i += 1;
                }
                return risu;
            }
        }

        public int? FirstChecked
        {
            get
            {
                // Zero-based index of the first checked option; null when none is checked or the
                // group is empty.
                int i = 0;
                foreach (OpzioneDescr o in Opzioni)
                {
                    if (o.Checked) { return i; }
                    i += 1;
                }
                return null; // nessuno selezionato
            }
        }

        public void AddOpzione(string s, object v)
        {
            // New options start unchecked; see the OpzioneDescr constructor.
            m_opzioni.Add(new OpzioneDescr(s, v));
        }

        public void SetChecked(object v)
        {
            // Needs at least one option, since Opzioni[0] throws on an empty list, and a non-null
            // v; every option's value must share v's runtime type.
            Trace.Assert(v.GetType() == Opzioni[0].Value.GetType());
            foreach (OpzioneDescr o in m_opzioni)
            {
                Trace.Assert(v.GetType() == o.Value.GetType());
                // Only sets flags to true: all options equal to v are checked, earlier checks
                // stay, and FirstChecked then returns the lowest index among them.
                if (o.Value.Equals(v))
                {
                    o.Checked = true;
                }
            }
        }
    }
    public class OpzioneDescr
    {
        public OpzioneDescr(string nome, object aEnumValue)
        {
            Nome = nome;
            m_value = aEnumValue;
            // Options are created unchecked; SetChecked is the only code here that checks them.
            m_checked = false;
        }
        private string m_nome;
        public string Nome
        {
            get { return m_nome; }
            set { m_nome = value; }
        }
        private bool m_checked;
        public bool Checked
        {
            get { return m_checked; }
            set { m_checked = value; }
        }
        private object m_value;
        public object Value
        {
            get { return m_value; }
            set { m_value = value; }
        }
    }
    public class DeterminazioneDescr
    {
        public DeterminazioneDescr(string titolo)
        {
            m_titolo = titolo;
        }
        private string m_titolo;
        public string Titolo
        {
            get { return m_titolo; }
            set { m_titolo = value; }
        }
        private string[] m_nomi;
        public string[] Nomi
        {
            get { return m_nomi; }
            set { m_nomi = value; }
        }
        /// <summary>
        /// Nomi and Valori both stay null until assigned.
        /// </summary>
        private decimal?[] m_valori;
        public decimal?[] Valori
        {
            get { return m_valori; }
            set { m_valori = value; }
        }
    }
}
