/*
 * Represents a rich-text paragraph about responsibilities and competences, with an optional
 * predefined text built from the parent node's title. It saves its title, RTF content, the
 * predefined-text flag and its child nodes through a versioned binary writer. The deserialization
 * constructor reads them back in the same order and then points each child back to this node. The
 * default constructor marks the paragraph as starting on a new page, while the other constructors
 * leave that setting to the base class.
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
    public class CDvrAttivitaRespCompetenze : CDvrParRtf, IStoreableObject, ISerializable
    {
        public const string TITOLO = "Responsabilità e competenze";

        /// <summary>
        /// Backs UseTestoPredef and is saved as the third serialized value, between the RTF data
        /// and the child nodes.
        /// </summary>
        private bool m_useTestoPredef;

        //..........................................................................
        // costruttore di default
        public CDvrAttivitaRespCompetenze() : base()
        {
            this.NuovaPagina = true;
        }
        //..........................................................................
        // Costruttore usato dalla "Nuovo"
        public CDvrAttivitaRespCompetenze(String titolo)
            : base(titolo)
        { }
        //..........................................................................
        // Costruttore usato dalla "nuovoFiglio"
        public CDvrAttivitaRespCompetenze(String titolo, StringBuilder testo)
            : base(titolo, testo)
        { }
        //..........................................................................
        public static Image SmallImage
        {
            // Asks for the 16-pixel image of the base type CDvrParRtf rather than of this type, so
            // this node shows the same icon as a plain RTF paragraph.
            get { return CActiveDocNode.GetImage(typeof(CDvrParRtf), EImageFormat.img16); }
        }

        //..........................................................................
        public static String ClassDescr
        {
            get { return "responsabilità e competenze"; }
        }

        //..........................................................................
        public StringBuilder TestoPredefinito
        {
            get
            {
                // Builds a new StringBuilder on every read by inserting the parent's title, so the
                // node must already be attached to a Parent; with a null Parent this getter
                // throws.
                return new StringBuilder("La mansione di " + Parent.Titolo + " espone i lavoratori a rischi specifici che richiedono " +
                   "una riconosciuta capacità professionale, specifica esperienza, adeguata formazione e addestramento.");
            }
        }

        //..........................................................................
        public bool UseTestoPredef
        {
            get { return this.m_useTestoPredef; }
            set { this.m_useTestoPredef = value; }
        }
        //..........................................................................
        //..........................................................................
        //..........................................................................
        //..........................................................................
        #region SerializzazioneBinaria
        //..........................................................................
        public CDvrAttivitaRespCompetenze(SerializationInfo info, StreamingContext ctxt)
            : base("")
        {
            int version;
            SerializationReader rdr = SerializationReader.GetReader(info, this, out version);
            // Only the version-1 layout is read; for any other version every field keeps the value
            // the base constructor gave it.
            if (version == 1)
            {
                this.Titolo = rdr.ReadString();
                this.RtfData = rdr.ReadObject() as StringBuilder;
                this.UseTestoPredef = rdr.ReadBoolean();
                this.Nodi = rdr.ReadList<CActiveDocNode>();
                // Sets the Parent of each restored child to this node, so walking up from a child
                // reaches this paragraph.
                foreach (CActiveDocNode activeDocNode in this.Nodi)
                    activeDocNode.Parent = this;
            }
        }
        //..........................................................................
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // The order title, RTF, flag, child list must stay identical to the read order in the
            // deserialization constructor; changing one without the other misreads saved
            // documents.
            SerializationWriter wr = SerializationWriter.GetWriter(this);
            // scrivo tutte le info che mi interessano...
            wr.Write(this.Titolo);
            wr.WriteObject(this.RtfData);
            wr.Write(this.UseTestoPredef);
            wr.Write(this.Nodi);

            // aggiungo il writer alle info...
            wr.AddToInfo(info);
        }
        //..........................................................................
        #endregion
        //..........................................................................
        public override int Version
        {
            // Version 1 is the only layout the deserialization constructor understands, so raising
            // this number needs a matching read branch there.
            get { return 1; }
        }
        //..........................................................................
        public override string DefaultName
        {
            get { return this.Titolo; }
        }
    }
}
