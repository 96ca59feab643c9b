/*
 * Represents a document paragraph that holds introductory RTF text and a list of stress prevention
 * and protection measures for a homogeneous group. It can find the check list node among its
 * siblings. Its inspection reports an empty introduction and a missing measures list. The severity
 * of the missing-measures alert depends on the risk level read from the parent group's check list.
 */
using System.Collections.Generic;
using System.Text;
using mivatix.ActDoc.Core;
using System.Drawing;
using DvrDesign.Core.Domain.Stress;

namespace DvrDesign.Core.Domain.VRSLC
{
    public class CDvrGruppoOmogeneoMPP : CDvrParRtf
    {
        public CDvrGruppoOmogeneoMPP()
        { }
        public CDvrGruppoOmogeneoMPP(string titolo)
            : base(titolo)
        { }

        #region Static
        public static System.Drawing.Image SmallImage
        {
            get { return GetImage(typeof(CDvrGruppoOmogeneoMPP), EImageFormat.img16); }
        }

        #endregion

        #region fields

        public System.Collections.Generic.IList<CMisuraStress> Misure
        {
            get { return m_misure; }
            set { m_misure = value; }
        }

        /// <summary>
        /// Starts as an empty list, so Count can be read on a new node before any measure is added.
        /// </summary>
        private System.Collections.Generic.IList<CMisuraStress> m_misure = new List<CMisuraStress>();
        #endregion

        #region queries
        /// <summary>
        /// Returns the check list node among the siblings
        /// </summary>
        /// <returns></returns>
        public CDvrGruppoOmogeneoCheckList GetNodoCheckList()
        {
            // Scans the parent's children, so the result is the first sibling of check list type,
            // or null when the parent has none.
            foreach (CActiveDocNode node in Parent.Nodi)
            {
                if (node is CDvrGruppoOmogeneoCheckList)
                {
                    return node as CDvrGruppoOmogeneoCheckList;
                }
            }

            return null;
        }
        #endregion

        #region Inspection

        protected override void OnInspect(CInspector inspector
            , CAlertCollection alerts, out bool alertOnFolder)
        {
            int prevAlertsCount = alerts.Count;
            System.Text.StringBuilder rtf = this.RtfData;

            ////verifico parte introduttiva
            if (CDvrParRtf.RtfIsEmpty(rtf))
            {
                alerts.Add(new CAlert(EAlertCodes.Prunning, "Introduzione su [" + this.Titolo
                    + "] vuoto.", this
                    , "Il testo introduttivo su [" + this.Titolo + "] risulta non inserito."));
            }

            // An empty measures list is reported; the alert's severity is chosen just below.
            if (Misure.Count == 0)
            {
                EAlertCodes gravita;
                // A low risk band on the parent group's check list makes the missing-measures
                // alert only Prunning; any other band makes it an Error.
                if ((this.Parent as CDvrValGruppoOmogeneoSLC).GetNodoCheckList().LivelloRischio(false) == CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso)
                {
                    gravita = EAlertCodes.Prunning;
                }
                else
                {
                    gravita = EAlertCodes.Error;
                }
                alerts.Add(new CAlert(gravita, "Nessuna misura di prev. e prot. specificata."
                        , this
                        , "Nessuna misura di prevenzione e protezione specificata."));
            }

            // True only when this call added at least two alerts, that is both the
            // empty-introduction and the missing-measures alerts; a single alert leaves the folder
            // unflagged.
            alertOnFolder = (alerts.Count > prevAlertsCount + 1);

        }

        #endregion
    }
}
