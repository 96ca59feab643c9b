/*
 * Models an organisation chart section: an introductory RTF paragraph plus the chart's diagram
 * bytes, an image for the report and a landscape flag. The deserialization constructor and
 * GetObjectData exchange these five values in one fixed order through the versioned binary reader
 * and writer. OnInspect checks that the introduction is not empty and that diagram data exists,
 * adding an alert for each missing part. ItsSezione finds the enclosing section by walking up the
 * parent chain.
 */
using System;
using System.Text;
using System.Runtime.Serialization;
using System.Drawing;
using mivatix.ActDoc.Core;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.Domain
{
	///////////////////////////////////////////////////////////////////////////////////////	
	[Serializable]
	public class CDvrOrganigramma : CDvrParRtf
	{
        //..........................................................................
        private Image m_imageForReport = null;
        /// <summary>
        /// Raw diagram data; OnInspect treats only a null value as a missing chart.
        /// </summary>
        private byte[] m_diagramData = null;
        /// <summary>
        /// Page orientation flag, false by default and stored as the last serialized value.
        /// </summary>
        private bool m_landscape = false;
        //..........................................................................
        public CDvrOrganigramma()
		{
		}

        //..........................................................................
        public CDvrOrganigramma(string titolo)
            : base(titolo)
        {
        }

        //..........................................................................
        public CDvrOrganigramma(SerializationInfo info, StreamingContext ctxt)
            : base("")
        {
            int version;
            SerializationReader rdr = SerializationReader.GetReader(info, this, out version);
            // Reads only the version-1 layout; other versions leave the image, diagram data and
            // landscape flag at their null or false defaults.
            if (version == 1)
            {
                this.Titolo = rdr.ReadString();
                this.RtfData = rdr.ReadObject() as StringBuilder;
                // The as-cast leaves the field null when the stored object is not an Image, just
                // as the RTF line above yields null for anything that is not a StringBuilder.
                this.m_imageForReport = rdr.ReadObject() as Image;
                this.m_diagramData = rdr.ReadByteArray();
                this.m_landscape = rdr.ReadBoolean();
            }
        }

        //..........................................................................
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // ora prendo serialization writer...
            SerializationWriter wr = SerializationWriter.GetWriter(this);

            // scrivo tutte le info che mi interessano...
            wr.Write(this.Titolo);
            // Values must be written in the order the deserialization constructor reads them:
            // title, RTF, image, diagram bytes, landscape.
            wr.WriteObject(this.RtfData);
            wr.WriteObject(this.m_imageForReport);
            wr.WriteByteArray(this.m_diagramData);
            wr.Write(this.m_landscape);

            // aggiungo il writer alle info...
            wr.AddToInfo(info);
        }

        //..........................................................................
        public override int Version
        {
            get { return 1; }
        }
        //..........................................................................
        public byte[] DiagramData
        {
            get { return m_diagramData; }
            set { m_diagramData = value; }
        }
        //..........................................................................
        public Image ImageForReport
        {
            get { return m_imageForReport; }
            set { m_imageForReport = value; }
        }
        //..........................................................................
        public static Image SmallImage
        {
            get { return NodeImages.CDvrOrganigramma_16; }
        }
        //..........................................................................
        public static String ClassDescr
        {
            get { return "organigramma"; }
        }
        //..........................................................................
        public bool Landscape
        {
            get { return this.m_landscape; }
            set { this.m_landscape = value; }
        }
        //..........................................................................
        public override CDvrSezione ItsSezione
        {
            get
            {
                // Starts from Parent, not from this node, and returns the first ancestor that is a
                // CDvrSezione. For example, a chart inside a folder inside a section returns that
                // section, while a detached chart, or one with no section above it, yields null.
                for (CActiveDocNode cur = this.Parent; cur != null; cur = cur.Parent)
                {
                    if (cur is CDvrSezione)
                        return cur as CDvrSezione;
                }
                return null;
            }
        }
        //..........................................................................
        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            // Alerts from this method attach to the chart node itself, never to its folder.
            alertOnFolder = false;

            // controllo il paragrafo introduttivo
            StringBuilder par = this.RtfData;
            // The two checks run independently, so a chart with an empty introduction and no
            // diagram gets two alerts.
            if (CDvrParRtf.RtfIsEmpty(par))
                alerts.Add(new CAlert(EAlertCodes.DVR_FRM_PAR_EMPTY, "Paragrafo introduttivo [" + Titolo + "] vuoto.",
                    this, "Il paragrafo di introduzione all'organigramma [" + Titolo + "] risulta non inserito."));

            // controllo l'immagine del diagramma...
            if (this.DiagramData == null)
            {
                alerts.Add(new CAlert(EAlertCodes.DVR_ADP_SB,
                    "Grafico organigramma mancante.",
                    this,
                    "Lo schema grafico dell'organigramma non è stato inserito."));
            }
        }
    }
}
