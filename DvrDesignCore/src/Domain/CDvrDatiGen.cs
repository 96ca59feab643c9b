/*
 * General data for the whole document: a list of document fields, a flag for a custom header and
 * footer, and the settings for them. DocFieldsData passes the field list in and out as a single
 * string through CSerializer.
 */
namespace DvrDesign.Core.Domain
{
    using ProjectBase.Utils;
    using System.Collections.Generic;

    public class CDvrDatiGen : DomainObject<int>
    {
        private List<Domain.CDocField> m_docFields = new List<Domain.CDocField>();
        private bool m_useCustomHeaderFooter;
        private HeaderFooterSettings m_hdrFtrSettings;

        public List<CDocField> DocFields
        {
            get { return m_docFields; }
            set { m_docFields = value; }
        }

        protected string DocFieldsData
        {
            get { return CSerializer.Serialize(m_docFields); }
            set
            {
                // A null or empty string leaves the current list in place instead of clearing it.
                if (!string.IsNullOrEmpty(value))
                {
                    m_docFields = CSerializer.Deserialize<List<CDocField>>(value);
                }
            }
        }

        public bool UseCustomHeaderFooter
        {
            get
            {
                return m_useCustomHeaderFooter;
            }
            set
            {
                m_useCustomHeaderFooter = value;
            }
        }

        public HeaderFooterSettings HdrFtrSettings
        {
            get
            {
                return m_hdrFtrSettings;
            }
            set
            {
                m_hdrFtrSettings = value;
            }
        }

        /// <summary>
        /// The hash is built only from the type name and ID, so two instances with the same type
        /// and ID hash alike whatever their fields hold.
        /// </summary>
        public override int GetHashCode()
        {
            return (GetType().FullName + "|" + ID).GetHashCode();
        }
    }
}
