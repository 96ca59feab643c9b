/*
 * Pairs a permitted score with its description, and checks a given score against a list of such
 * pairs, throwing an OcraException that names the section and category when no entry matches.
 */
using System;
using System.Collections.Generic;

namespace DvrDesign.Core.Domain
{
    /// <summary>
    /// Pairs a permitted score with its description.
    /// </summary>
    [Serializable]
    public class CDescrValoreOcra
    {
        private string m_descrizione = null;
        private decimal m_valore = 0.0M;

        internal CDescrValoreOcra()
        {
        }
        internal CDescrValoreOcra(decimal v, string descr)
        {
            m_valore = v;
            m_descrizione = descr;
        }

        // proprietà
        internal string Descrizione { get { return m_descrizione; } set { m_descrizione = value; } }
        internal decimal Valore { get { return m_valore; } set { m_valore = value; } }

        /// <summary>
        /// Yields the description rather than the type name, and null for an instance built with
        /// the parameterless constructor.
        /// </summary>
        public override string ToString() { return m_descrizione; }

        // Validate
        internal static void Validate(string nomeSezione, string nomeCategoria, List<CDescrValoreOcra> valoriAmmissibili, decimal v)
        {
            // Compares decimals exactly, so 2.0M matches an entry of 2M but 2.5M matches neither 2
            // nor 3, and an empty list always throws.
            foreach (CDescrValoreOcra cat in valoriAmmissibili)
            {
                if (cat.Valore == v)
                    return;
            }
            throw new OcraException(nomeSezione + ": valore di " + nomeCategoria + " non valido.");
        }
    }
}
