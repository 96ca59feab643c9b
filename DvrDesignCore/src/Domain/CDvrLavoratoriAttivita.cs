/*
 * Document node for subordinate workers and their work activities. It keeps its own list of
 * CLavoratore with a private merge that adds only the workers that GetLavoratore does not already
 * find through SamePerson. The nested CLavoratoriAttivita extends CLavoratore with activity names,
 * a name-based identity check and a hiring-date formatter. OnInspect checks the root CDvr's
 * Lavoratori rather than the local list and raises a non-blocking alert when it is empty.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using ProjectBase.Utils;
using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain
{
    /// <summary> il comparto persiste i dati relativi ai lavoratori inseriti </summary>
    public class CDvrLavoratoriAttivita : CDvrParRtf
    {
        /// <summary>  elenco dei laoratori: conserva in radice il db lavoratori </summary>
        IList<CLavoratore> m_elencoLavoratori = new List<CLavoratore>();
        /// <summary>
        /// Read-only property, but it returns the same list instance, so callers can still add or
        /// remove workers.
        /// </summary>
        public IList<CLavoratore> ElencoLavoratoriObsolete
        {
            get { return ElencoLavoratori; }
        }
        IList<CLavoratore> ElencoLavoratori
        {
            get { return m_elencoLavoratori; }
            set
            {
                m_elencoLavoratori = value;
            }
        }
        /// <summary>
        /// Returns true if at least one worker was added. Each lookup searches the list as it
        /// grows, so a repeat inside lavoratoriDvr is added only once.
        /// </summary>
        bool AggiungiLavoratoriMancanti(IList<CLavoratore> lavoratoriDvr)
        {
            bool added = false;
            foreach (CLavoratore l0 in lavoratoriDvr)
            {
                if (GetLavoratore(l0) == null)
                {
                    ElencoLavoratori.Add(l0);
                    added = true;
                }
            }
            return added;
        }
        /// <summary>
        /// Linear search that returns the first stored worker whose SamePerson accepts the
        /// argument, or null when none does.
        /// </summary>
        CLavoratore GetLavoratore(CLavoratore lavoratore)
        {
            foreach (CLavoratore l in ElencoLavoratori)
                if (l.SamePerson(lavoratore))
                    return l;
            return null;
        }
        

        public CDvrLavoratoriAttivita() : base(""){}
        public CDvrLavoratoriAttivita(string titolo):base( titolo ){}


        #region oggetto documantele
        public static Image SmallImage
        {
            get
            {
                return CActiveDocNode.GetImage(
                        typeof(CDvrLavoratoriAttivita), EImageFormat.img16);
            }
        }

        public static string ClassDescr
        {
            get { return "lavoratori subordinati ed attività lavorative"; }
        }
        #endregion 


        #region derivato
        /// <summary> classe derivata con gestione attivitàLavorative </summary>
        public class CLavoratoriAttivita : CLavoratore
        {
            System.Collections.Specialized.StringCollection m_attivitaLavorative 
                                            = new System.Collections.Specialized.StringCollection();
            public CLavoratoriAttivita(){}
            /// <summary>
            /// Copies only surname, name and hiring date from l. The activity list starts empty.
            /// </summary>
            public CLavoratoriAttivita(CLavoratore l)
            {
                Cognome = l.Cognome;
                Nome = l.Nome;
                DataAssunzione = l.DataAssunzione;
            }

            /// <summary>  ARRAY delle attività svolte dal dipendente</summary>
            public System.Collections.Specialized.StringCollection AttivitaLavorative
            {
                get { return m_attivitaLavorative; }
                set { m_attivitaLavorative = value; }
            }

            public override string Nominativo
            {
                get { return Cognome + " " + Nome; }
            }

            /// <summary>
            /// Matches on surname and name ignoring case, so "abc" and "ABC" are equal. A null
            /// Cognome or Nome on this side is compared as an empty string.
            /// </summary>
            public override bool SamePerson(CLavoratore lavoratore)
            {
                return (Cognome ?? "").Equals(lavoratore.Cognome, StringComparison.InvariantCultureIgnoreCase)
                        && (Nome ?? "").Equals(lavoratore.Nome, StringComparison.InvariantCultureIgnoreCase);
            }

            /// <summary>
            /// Returns "---" when no date is set. Otherwise the abbreviated month text follows the
            /// current culture.
            /// </summary>
            public string DataAssunzioneAsString()
            {
                if (DataAssunzione == null)
                    return "---";
                return ((DateTime)DataAssunzione).ToString("dd/MMM/yyyy");
            }
        }
        #endregion

        /// <summary>
        /// alertOnFolder is always false, so the alert stays on this node. Root must be a CDvr.
        /// </summary>
        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            // non avanza la segnalazione a livello di folder contenitore
            // (non bloccante)
            alertOnFolder = false;

            // elenco lavoratori vuoto
            if ((Root as CDvr).Lavoratori.Count == 0)
                alerts.Add(new CAlert(EAlertCodes.NonBlocking,
                    "Elenco lavoratori vuoto.", this,
                    "L'elenco dei lavoratori subortdinati con le relative attività lavorative risulta vuoto."
                    ));
        }

    }
}
