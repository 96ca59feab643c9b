/*
 * Holds a company's record: business name, address parts and contact numbers as plain strings,
 * plus a link to a CDvr node. Two read-only properties build display text from these fields.
 * Localita joins postcode, town and province, and Riferimenti joins the contact fields; both trim
 * each part and skip blank ones. The hash code is built from the type name, business name, address
 * and ID.
 */
using System;
using DMSoft.ObjectRepository.Interf;
using ProjectBase.Utils;


namespace DvrDesign.Core.Domain
{
	public class CAzienda : DomainObject<int>
    {

        /// <summary>
        /// The setters store values exactly as given, with no trimming or checks. Trimming happens
        /// only when the Localita and Riferimenti text is built.
        /// </summary>
        private string m_ragioneSociale;
        private string m_indirizzo;

        public string RagioneSociale
        {
            get
            {
                return m_ragioneSociale;
            }
            set
            {
                m_ragioneSociale = value;
            }
        }

        public string Indirizzo
        {
            get
            {
                return m_indirizzo;
            }
            set
            {
                m_indirizzo = value;
            }
        }
        private string m_comune;
        public string Comune
        {
            get { return m_comune; }
            set { m_comune = value; }
        }
        private string m_cap;
        public string Cap
        {
            get { return m_cap; }
            set { m_cap = value; }
        }
        private string m_provincia;
        public string Provincia
        {
            get { return m_provincia; }
            set { m_provincia = value; }
        }
        /// <summary>
        /// Restituisce la stringa formattata: "cap comune (prov)"
        /// </summary>
        public string Localita
        {
            get
            {
                // Cap, Comune and Provincia may be null (unset); example: "00100",
                // "Roma", "rm" gives "00100 Roma (RM)".
                string loc = (Cap ?? "").Trim();
                // The outer check rules out a null Comune, so Comune.Trim() below cannot throw.
                // With Cap null and Comune "Roma", the result is "Roma" with no leading space.
                if (!String.IsNullOrEmpty((Comune ?? "").Trim()))
                {
                    if (!String.IsNullOrEmpty(loc)) loc += " ";
                    loc += Comune.Trim();
                }
                if (!String.IsNullOrEmpty((Provincia ?? "").Trim()))
                {
                    if (!String.IsNullOrEmpty(loc)) loc += " ";
                    // Only the province is upper-cased. With Cap and Comune blank and Provincia "
                    // mi ", the result is just "(MI)".
                    loc += "(" + Provincia.Trim().ToUpper() + ")";
                }
                return loc;
            }
        }
        /// <summary>
        /// Restituisce una stringa formattata contenente i dati dell'azienda.
        /// </summary>
        public string Riferimenti
        {
            get
            {
                // Example: Telefono "06 123", Fax "06 456" and Email null give "tel.: 06 123 -
                // fax: 06 456". If all three are blank, the result is an empty string.
                string riferimenti = "";
                // Empty or null parts are skipped and the rest are joined with " - ".
                if (!String.IsNullOrEmpty((Telefono ?? "").Trim()))
                {
                    if (!String.IsNullOrEmpty(riferimenti)) riferimenti += " - ";
                    riferimenti += "tel.: " + Telefono.Trim();
                }
                if (!String.IsNullOrEmpty((Fax ?? "").Trim()))
                {
                    if (!String.IsNullOrEmpty(riferimenti)) riferimenti += " - ";
                    riferimenti += "fax: " + Fax.Trim();
                }
                if (!String.IsNullOrEmpty((Email ?? "").Trim()))
                {
                    if (!String.IsNullOrEmpty(riferimenti)) riferimenti += " - ";
                    riferimenti += "e-mail: " + Email.Trim();
                }
                return riferimenti;
            }
        }

        private string m_telefono;
        public string Telefono
        {
            get { return m_telefono; }
            set { m_telefono = value; }
        }
        private string m_fax;
        public string Fax
        {
            get { return m_fax; }
            set { m_fax = value; }
        }
        private string m_email;
        public string Email
        {
            get { return m_email; }
            set { m_email = value; }
        }

        private CDvr m_nodo;

        public CDvr Nodo
        {
            get { return m_nodo; }
            set { m_nodo = value; }
        }		



        /// <summary>
        /// In the concatenation, a null RagioneSociale or Indirizzo becomes an empty string, so the
        /// hash is still computed for a partly filled record.
        /// </summary>
        public override int GetHashCode()
		{
			// The hash uses the business name, the address and the ID, so changing any of them
			// changes the hash.
			return (this.GetType().FullName + "|" + RagioneSociale + "|" + Indirizzo + "|" +ID).GetHashCode();
		}

	}
}
