/*
 * Describes a named text block that may be limited to a CSettore and tied to a CContesto. It
 * carries search key/value entries, each of which points back to the text block it belongs to.
 * Entries are meant to be added through AddChiaveRicerca, which sets that back reference.
 */
using ProjectBase.Utils;
using System;
using System.Collections.Generic;

namespace DvrDesign.Core.DomainDB
{
    public class CTextualDataChiaveValore : CChiaveValore
    {
        private CTextualData m_textualData;

        public CTextualData ItsTextualData { get { return m_textualData; } set { m_textualData = value; } }
    }

    public class CTextualData : DomainObject<int>
    {
        private string m_nome;
        private CSettore m_settore;
        private CContesto m_contesto;
        private string m_textdata;
        private string m_note;

        /// <summary>
        /// A null Settore means the text applies to every sector.
        /// </summary>
        public Boolean IsForAllSettori { get { return (Settore == null); } }
        public string Nome { get { return m_nome; } set { m_nome = value; } }
        public CSettore Settore { get { return m_settore; } set { m_settore = value; } }
        public CContesto Contesto { get { return m_contesto; } set { m_contesto = value; } }
        public string Note { get { return m_note; } set { m_note = value; } }
        public string Textdata { get { return m_textdata; } set { m_textdata = value; } }

        public override int GetHashCode()
        {
            // Only the type name and Nome go into the hash, so texts with the same name hash alike
            // whatever their ID.
            return (this.GetType().FullName + "|" + this.Nome + "|" + this.Nome).GetHashCode();
        }

        private IList<CTextualDataChiaveValore> m_chiaviRicerca = new List<CTextualDataChiaveValore>();

        /// <summary>
        /// The setter is protected, so outside code changes entries through the list or
        /// AddChiaveRicerca.
        /// </summary>
        public IList<CTextualDataChiaveValore> ChiaviRicerca { get { return m_chiaviRicerca; } protected set { m_chiaviRicerca = value; } }

        /// <summary>
        /// Builds an entry, points it back at this text, and appends it. Nothing checks for
        /// duplicates, so adding the same key twice leaves two entries.
        /// </summary>
        public void AddChiaveRicerca(CChiaveRicerca chiave, string valore)
        {
            var c = new CTextualDataChiaveValore();
            c.Chiave = chiave;
            c.Valore = valore;
            c.ItsTextualData = this;
            this.ChiaviRicerca.Add(c);
        }
    }
}
