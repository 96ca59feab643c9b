/*
 * Models a document section listing the roles of the prevention and protection service, each
 * pairing a role with a free-text string of names. The list is stored through IncaricatiData as a
 * CSerializer string and looked up by role with ContieneIncarico. It is also checked during
 * inspection, where ContainsChar decides whether a names string counts as filled in. When not
 * read-only, the section also accepts an organigram node as a child.
 */
using System;
using System.Collections.Generic;
using mivatix.ActDoc.Core;
using ProjectBase.Utils;
using System.Xml.Serialization;

namespace DvrDesign.Core.Domain 
{
    public class CDvrSezServPrevProt : CDvrSezione
    {
        public class CIncarico
        {
            private string m_incarico;
            private string m_nominativi;

            public CIncarico() { }
            public CIncarico(string incarico, string nominativi)
            {
                m_incarico = incarico;
                m_nominativi = nominativi;
            }
            public string Incarico
            {
                get { return m_incarico; }
                set { m_incarico = value; }
            }
            public string Nominativi
            {
                get { return m_nominativi; }
                set { m_nominativi = value; }
            }
        }
        private bool m_incaricatiModeAuto;
        private List<CIncarico> m_incaricati = new List<CIncarico>();
        public CDvrSezServPrevProt() {}
        public CDvrSezServPrevProt(string titolo, int majorNum, int minorNum): 
            base( titolo, majorNum, minorNum) { }

        public override List<Type> TipiNodiFiglioAmissibili
        {
            get
            {
                // Read-only sections get the base list without the extra type.
                if (IsReadOnly) return base.TipiNodiFiglioAmissibili;

                List<Type> res =  base.TipiNodiFiglioAmissibili;
                res.Add(typeof(CDvrOrganigramma));
                return res;
            }
        }
        public List<CIncarico> Incaricati 
        {
            get { return m_incaricati; }
            set { m_incaricati = value; }
        }
        protected string IncaricatiData 
        {
            get 
            {
                // Passes CIncarico as a known type so the serializer can handle the nested class.
                return CSerializer.Serialize(m_incaricati, new Type[] { typeof(CIncarico) });
            }
            set 
            {
                // Null or empty text keeps the current list.
                if (!string.IsNullOrEmpty(value))                
                    m_incaricati = CSerializer.Deserialize<List<CIncarico>>(value);
            }
        }
        public bool IncaricatiModeAuto 
        {
            get { return m_incaricatiModeAuto; }
            set { m_incaricatiModeAuto = value; }
        }
        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            base.OnInspect(inspector, alerts, out alertOnFolder);
            // emptyNames stays true until some entry has a letter in its names; numEmpty counts
            // the entries without one.
            bool emptyNames = true;
            int numEmpty = 0;
            foreach (CIncarico ic in Incaricati)
            {
                if (ContainsChar(ic.Nominativi))
                    emptyNames = false;
                else
                    numEmpty++;
            }

            // At most one of these alerts is raised. Three roles with names "Rossi", "" and "---"
            // give emptyNames false and numEmpty 2, so the "some names missing" alert. If none of
            // the three had a letter, the "no names" alert. With no roles at all, the empty-list
            // alert. Both names alerts share the NominativiSPPVuota code.
            if (Incaricati.Count == 0)
            {
                alerts.Add(new CAlert(EAlertCodes.IncaricatiSPPVuota, "Nessun incaricato del SPP indicato.",
                    this, "Non è stato indicato alcun incaricato del Servizio di Prevenzione e Protezione."));
            }
            else
            {
                if (emptyNames)
                {
                    alerts.Add(new CAlert(EAlertCodes.NominativiSPPVuota, "Nessun nominativo specificato.",
                        this, "Non è stato indicato alcun nominativo relativamente agli incaricati del Servizio di Prevenzione e Protezione."));
                }
                else 
                {
                    if (numEmpty > 0)
                        alerts.Add(new CAlert(EAlertCodes.NominativiSPPVuota, "Alcuni nominativi non specificati.",
                        this, "Alcuni incarichi del Servizio di Prevenzione e Protezione risultano senza nominativi specificati."));
                }
            }
        }

        /// <summary>
        /// Verifica se una stringa contiene un carattere e quindi
        /// non è una stringa vuota
        /// </summary>
        private bool ContainsChar(string testo) 
        {
            // Builds the lowercase ASCII letters 'a' to 'z' (char 97 onward). Text counts as
            // filled only if its lowercased form contains one of them, so text of only digits,
            // punctuation or accented letters counts as empty.
            char[] chars = new char[26];
            for (int i = 0; i < chars.Length; i++)
            {
                chars[i] = (char)(97 + i);
            }
            if (string.IsNullOrEmpty(testo)) 
                return false;
            return testo.ToLower().IndexOfAny(chars) >= 0;
        }

        /// <summary>
        /// Controlla se all'interno dell'elenco è stato specificato un incarico
        /// </summary>
        public bool ContieneIncarico(string nomeIncarico) 
        {
            foreach (CIncarico ic in m_incaricati)
            {
                // Case-insensitive match on the role text; returns on the first hit.
                if (string.Compare( ic.Incarico, nomeIncarico, true) == 0)
                    return true;
            }
            return false;
        }
    }
}
