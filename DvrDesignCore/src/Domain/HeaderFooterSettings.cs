/*
 * A plain holder for page header and footer content: a logo image with its text, two header rows,
 * a first footer row split into parts a and b, and a second footer row. Values are set through the
 * constructor or the properties, and none of them is checked. CDvrDatiGen holds an instance next
 * to its UseCustomHeaderFooter flag.
 */
namespace DvrDesign.Core.Domain
{
    using System;
    using System.Drawing;

    public class HeaderFooterSettings
    {
        private Image m_logo;
        private String m_logoText;
        private String m_headerRow1;
        private String m_headerRow2;
        private String m_footerRow1a;
        private String m_footerRow1b;
        private String m_footerRow2;

        /// <summary>
        /// The arguments map in order to the properties: header1 to HeaderRow1, header2 to
        /// HeaderRow2, footer1a to FooterRow1a, footer1b to FooterRow1b and footer2 to FooterRow2.
        /// </summary>
        public HeaderFooterSettings(
            Image logo
            , String logoText
            , String header1
            , String header2
            , String footer1a
            , String footer1b
            , String footer2
            )
        {
            m_logo = logo;
            m_logoText = logoText;
            m_headerRow1 = header1;
            m_headerRow2 = header2;
            m_footerRow1a = footer1a;
            m_footerRow1b = footer1b;
            m_footerRow2 = footer2;
        }

        /// <summary>
        /// Leaves the logo and every text null.
        /// </summary>
        public HeaderFooterSettings()
        {
        }

        /// <summary>
        /// The Image is stored by reference. It isn't cloned or disposed here, so whoever owns it
        /// decides its lifetime.
        /// </summary>
        public Image Logo
        {
            get
            {
                return m_logo;
            }
            set
            {
                m_logo = value;
            }
        }

        public string LogoText
        {
            get
            {
                return m_logoText;
            }
            set
            {
                m_logoText = value;
            }
        }

        public string HeaderRow1
        {
            get
            {
                return m_headerRow1;
            }
            set
            {
                m_headerRow1 = value;
            }
        }

        public string HeaderRow2
        {
            get
            {
                return m_headerRow2;
            }
            set
            {
                m_headerRow2 = value;
            }
        }

        public string FooterRow1a
        {
            get
            {
                return m_footerRow1a;
            }
            set
            {
                m_footerRow1a = value;
            }
        }

        public string FooterRow1b
        {
            get
            {
                return m_footerRow1b;
            }
            set
            {
                m_footerRow1b = value;
            }
        }

        public string FooterRow2
        {
            get
            {
                return m_footerRow2;
            }
            set
            {
                m_footerRow2 = value;
            }
        }        
    }
}
