/*
 * Conclusions paragraph holding an RTF text and a flag that selects manual conclusions. Inspection
 * checks for empty text only in manual mode. GetValGruppiOmogeneiSLC finds the homogeneous-group
 * evaluation among the nodes under the same parent.
 */
using System;
using System.Text;
using mivatix.ActDoc.Core;
using System.Xml;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.Domain.VRSLC
{
    public class CDvrVRSLCConclusioni : CDvrParRtf
    {
        public const string DEF_TITLE = "Conclusioni";

        private bool m_conclusioniModoManuale;

        public CDvrVRSLCConclusioni() { }

        public CDvrVRSLCConclusioni(string titolo) : base(titolo) { }

        // codice necessario per la serializzazione.
        #region CDvrParRtf Members
        #region Proprietà Xml

        public bool ConclusioniModoManuale 
        {
            get { return m_conclusioniModoManuale; }
            set { m_conclusioniModoManuale = value; }
        } 
        #endregion
        public static System.Drawing.Image SmallImage
        {
            get
            {
                // Uses the generic RTF paragraph icon rather than one for this type.
                return CActiveDocNode.GetImage(typeof(CDvrParRtf), EImageFormat.img16);
            }
        }
        public static string ClassDescr
        {
            // Yields "conclusioni".
            get { return DEF_TITLE.ToLower(); }
        }
        #endregion
        public string ConclusioniAutomatiche()
        {
            return "ConclusioniAutomatiche() - todo....";
        }
        public CDvrValGruppiOmogeneiSLC GetValGruppiOmogeneiSLC() 
        {            
            // Returns the first node of that type under the parent, or null if there is none.
            foreach (CActiveDocNode node in Parent.Nodi)
            {
                if (node is CDvrValGruppiOmogeneiSLC)
                    return node as CDvrValGruppiOmogeneiSLC;
            }
            return null;
        }

        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            // With the flag off, empty text raises no alert.
            if (m_conclusioniModoManuale)
            {
                StringBuilder  sb = RtfData;
                if (CDvrParRtf.RtfIsEmpty(sb))
                {
                    alerts.Add(new CAlert(EAlertCodes.EmptyRTF, "Paragrafo [" + this.Titolo + "] vuoto.",
                        this, "Il paragrafo [" + this.Titolo + "] risulta non inserito." + Environment.NewLine +
                            "Se non è intenzione inserirlo nel documento è conveniente rimuoverlo."));
                }
            }

             // Base inspection is not called, so the out value is set here on every path.
             alertOnFolder = false;
        }
    }
}
