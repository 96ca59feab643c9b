/*
 * Abstract base for a risk entry. It holds a title, a description, its CFattoreRischio, an
 * ESorveglianzaSanitaria setting, lists of DPI and training entries, an assessment type that
 * defaults to PxD, ordering fields and links to CSettore through CRischioLink. Derived types
 * supply GetValutazione. The read-only properties build sorted, "; "-joined lists of DPI types and
 * sector names, and PosizioneInSettore looks up the risk's position within a sector.
 */
namespace DvrDesign.Core.DomainDB
{
    using DvrDesign.Core.Domain;
    using NHibernate.Linq;
    using ProjectBase.Data;
    using ProjectBase.Utils;
    using System;
    using System.Collections.Generic;

    public abstract class CRischioBase : DomainObject<Int32>
    {
        public abstract CValRischioBase GetValutazione();

        private String m_titolo;
        public virtual String Titolo
        {
            get { return m_titolo; }
            // Empty titles are ignored, so the previous title stays. A null value throws
            // NullReferenceException at value.Length.
            set
            {
                if (value.Length > 0)
                {
                    this.m_titolo = value;
                }
            }
        }

        public String NomeFattoreRischio
        {
            // Needs FattoreRischio to be set. NomeFattore below reads the title of the factor's
            // ItsDvrNode instead.
            get { return this.FattoreRischio.Titolo; }
        }

        private String m_descrizione;
        public String Descrizione
        {
            get { return m_descrizione; }
            set { m_descrizione = value; }
        }
        private Boolean m_primario;
        public Boolean Primario
        {
            get { return m_primario; }
            set { m_primario = value; }
        }

        private CFattoreRischio m_fattoreRischio;
        public CFattoreRischio FattoreRischio
        {
            get { return this.m_fattoreRischio; }
            set { this.m_fattoreRischio = value; }
        }

        private ESorveglianzaSanitaria m_sorveglianzaSanitaria;
        public ESorveglianzaSanitaria SorveglianzaSanitaria
        {
            get { return m_sorveglianzaSanitaria; }
            set { m_sorveglianzaSanitaria = value; }
        }

        private IList<CDpiRischio> m_dpi = new List<CDpiRischio>();
        public IList<CDpiRischio> DPIList
        {
            get { return m_dpi; }
            set { m_dpi = value; }
        }

        private IList<CFormazioneRischio> m_formazione = new List<CFormazioneRischio>();
        public IList<CFormazioneRischio> Formazioni
        {
            get { return m_formazione; }
            set { m_formazione = value; }
        }

        private Boolean m_isLocked;
        public Boolean IsLocked
        {
            get { return m_isLocked; }
            set { m_isLocked = value; }
        }

        /// <summary>
        /// A locked risk counts as validated whatever its factor says. Otherwise the result follows
        /// FattoreRischio.Validato, which needs a factor to be set.
        /// </summary>
        public bool Validato
        {
            get
            {
                if (IsLocked)
                    return true;
                return FattoreRischio.Validato ? true : false;
            }
        }

        public string NomeFattore
        {
            get
            {
                return FattoreRischio.ItsDvrNode.Titolo;
            }
        }

        private ETipoValutazioneRischio m_tipoValutazione = ETipoValutazioneRischio.PxD;
        public ETipoValutazioneRischio TipoValutazione
        {
            get { return m_tipoValutazione; }
            set { m_tipoValutazione = value; }
        }

        private int m_posizione;
        public int Posizione
        {
            get { return m_posizione; }
            set { m_posizione = value; }
        }
        
        public IList<CRischioLink> SettoriLink
        {
            get { return m_settoriLink; }
            set { m_settoriLink = value; }
        }

        private IList<CRischioLink> m_settoriLink = new List<CRischioLink>();

        /// <summary>
        /// Builds a new list on each call, in SettoriLink order, so adding to or removing from it
        /// doesn't change the links.
        /// </summary>
        public List<CSettore> Settori
        {
            get
            {
                List<CSettore> result = new List<CSettore>();
                foreach (CRischioLink link in SettoriLink)
                {
                    result.Add(link.Settore);
                }
                return result;
            }
        }

        /// <summary>
        /// The types are sorted with the default culture-aware string comparison and joined with ";
        /// ". Example: "Guanti", "Casco" give "Casco; Guanti". An empty DPIList gives "".
        /// </summary>
        public string ElencoDPI
        {
            get
            {
                List<string> lista = new List<string>();
                foreach (CDpiRischio dpi in DPIList) {
                    lista.Add(dpi.DpiTipologia);
                }
                lista.Sort();
                var res = "";
                foreach (string s in lista)
                {
                    if (res.Length > 0)
                    {
                        res += "; ";
                    }
                    res += s;
                }
                return res;
            }
        }

        /// <summary>
        /// Sector names are sorted and joined the same way as ElencoDPI. Each link must have its
        /// Settore set.
        /// </summary>
        public string SettoriAsString
        {
            get
            {
                List<string> lista = new List<string>();
                foreach (CRischioLink link in SettoriLink)
                {
                    lista.Add(link.Settore.Nome);
                }
                lista.Sort();
                var res = "";
                foreach (string s in lista)
                {
                    if (res.Length > 0)
                    {
                        res += "; ";
                    }
                    res += s;
                }
                return res;
            }
        }

        private Int32 m_posizioneTemp;
        public Int32 PosizioneTemp
        {
            get { return m_posizioneTemp; }
            set { m_posizioneTemp = value; }
        }

        private Int32 m_version;
        /// <summary>
        /// Versione del rischio.
        /// </summary>
        public Int32 Versione
        {
            get { return m_version; }
            set { m_version = value; }
        }

        public Boolean IsLinkedToSettore(CSettore settore)
        {
            return IsLinkedToSettore(settore.ID);
        }

        public Boolean IsLinkedToSettore(Int32 idSettore)
        {
            foreach (CRischioLink link in this.SettoriLink)
            {
                if (link.Settore.ID == idSettore) return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the position stored on the first link to that sector, or the risk's general
        /// Posizione when no link matches. Example: with one link for sector 4 at position 2,
        /// sector 4 gives 2 and sector 7 gives Posizione.
        /// </summary>
        public Int32 PosizioneInSettore(int idSettore)
        {
            foreach (CRischioLink link in this.SettoriLink)
            {
                if (link.Settore.ID == idSettore) return link.Posizione;
            }
            return this.Posizione;
        }

    }
}
