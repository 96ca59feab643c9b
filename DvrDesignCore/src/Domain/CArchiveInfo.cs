/*
 * Holds an archive's description, read-only flag and content revision number, and hashes on the
 * concrete type name and ID.
 */
using System;
using mivatix.ActDoc.Core;
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain
{
    public class CArchiveInfo : DomainObject<int>
    {
        /// <summary>
        /// New archives start read-only until SolaLettura is set to false.
        /// </summary>
        private Boolean m_solaLettura = true;

        public string Descrizione { get; set; }
        public Boolean SolaLettura { get { return m_solaLettura; } set { m_solaLettura = value; } }
        public int RevisioneContenuti { get; set; }

        public override int GetHashCode()
        {
            return (this.GetType().FullName + "|" + this.ID).GetHashCode();
        }
    }
}
