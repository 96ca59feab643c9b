/*
 * Defines a section node for an activity in a document tree. It extends the base set of allowed
 * child node kinds with activity-specific and risk-factor kinds. It finds its safety and health
 * risk-factor children and decides which clipboard nodes may be pasted into it. It saves and
 * restores its title and child list through a versioned reader/writer pair. The deserialization
 * constructor and GetObjectData must keep the same field order.
 */
using System;
using System.Collections.Generic;
using mivatix.ActDoc.Core;
using System.Runtime.Serialization;
using DMSoft.ObjectRepository.Interf;
using System.IO;
using NHibernate.Criterion;

namespace DvrDesign.Core.Domain
{
    [Serializable]
    public class CDvrAttivita : CDvrSezione, ISerializable, IStoreableObject
    {
        #region Costruttori/Distruttori
        public CDvrAttivita()
        {

        }

        /// <summary>
        /// Only forwards title and numbering to the base section constructor; no activity children
        /// are created here.
        /// </summary>
        public CDvrAttivita(string titolo, int majorNum, int minorNum)
            : base(titolo, majorNum, minorNum)
        {

        }
        #endregion

        #region Stringhe alternative
        public const string CHILD_DESCRIZIONE = "Descrizione";
        public const string CHILD_DOC_PROC = "Documentazione e procedure";
        #endregion

        #region CDvrSezione Members

        /// <summary>
        /// Starts from the base list and adds each activity kind only while ContieneTipoNodo
        /// reports no child of that type. Once a CDvrDPI child exists, for example, CDvrDPI is no
        /// longer offered.
        /// </summary>
        public override List<Type> TipiNodiFiglioAmissibili
        {
            get
            {
                List<Type> lst = base.TipiNodiFiglioAmissibili;
                if (!ContieneTipoNodo(typeof(CDvrAttivitaSvolte))) lst.Add(typeof(CDvrAttivitaSvolte));
                if (!ContieneTipoNodo(typeof(CDvrAttivitaLuoghiLavoro))) lst.Add(typeof(CDvrAttivitaLuoghiLavoro));
                if (!ContieneTipoNodo(typeof(CDvrAttivitaRespCompetenze))) lst.Add(typeof(CDvrAttivitaRespCompetenze));
                if (!ContieneTipoNodo(typeof(CDvrDPI))) lst.Add(typeof(CDvrDPI));
				if (!ContieneTipoNodo(typeof(CDvrAttivitaLavGestanti))) lst.Add(typeof(CDvrAttivitaLavGestanti));
				if (!ContieneTipoNodo(typeof(CDvrAttivitaFattoriDiffGenere))) lst.Add(typeof(CDvrAttivitaFattoriDiffGenere));
				if (!ContieneTipoNodo(typeof(CDvrAttivitaFattoriStranieri))) lst.Add(typeof(CDvrAttivitaFattoriStranieri));
				if (!ContieneTipoNodo(typeof(CDvrAttivitaFattoriDiffEta))) lst.Add(typeof(CDvrAttivitaFattoriDiffEta));
				if (!ContieneTipoNodo(typeof(CDvrAttivitaLavFormazione))) lst.Add(typeof(CDvrAttivitaLavFormazione));
				if (!ContieneTipoNodo(typeof(CDvrAttivitaSorvSanitaria))) lst.Add(typeof(CDvrAttivitaSorvSanitaria));
                if (!ContieneTipoNodo(typeof(CDvrFattoriRischioSicurezza))) lst.Add(typeof(CDvrFattoriRischioSicurezza));
                if (!ContieneTipoNodo(typeof(CDvrFattoriRischioSalute))) lst.Add(typeof(CDvrFattoriRischioSalute));
                return lst;
            }
        }

        /// <summary>
        /// Scans Nodi in order and returns the first child of this type. Returns null when there is
        /// none.
        /// </summary>
        public CDvrFattoriRischioSicurezza GetNodoRischiSicurezza()
        {
            foreach (CActiveDocNode nodo in Nodi)
                if (nodo is CDvrFattoriRischioSicurezza)
                    return (nodo as CDvrFattoriRischioSicurezza);
            return null;
        }

        /// <summary>
        /// Same scan as GetNodoRischiSicurezza, for the health risk-factor child; returns null when
        /// absent.
        /// </summary>
        public CDvrFattoriRischioSalute GetNodoRischiSalute()
        {
            foreach (CActiveDocNode nodo in Nodi)
                if (nodo is CDvrFattoriRischioSalute)
                    return (nodo as CDvrFattoriRischioSalute);
            return null;
        }
        /// <summary>
        /// Safety and health risk nodes bypass the admitted-type check and are accepted only when
        /// IsAttivitaLav is true on the copied node, read through their common CDvrFattoriRischio
        /// base. Every other node is accepted only if its type is admitted here.
        /// </summary>
        protected override bool _CanPasteFromClipboard(CActiveDocNode nodeOnClipboard)
        {
            // Questo per consentire di copiare un nodo di tipo sicurezza o salute in un'attività
            if (nodeOnClipboard is CDvrFattoriRischioSicurezza || nodeOnClipboard is CDvrFattoriRischioSalute)
            {
                return (nodeOnClipboard as CDvrFattoriRischio).IsAttivitaLav;
            }
            return TipoNodoAmmesso(nodeOnClipboard.GetType());
        }
        #endregion

        #region Serializzazione su file
        /// <summary>
        /// Deserialization constructor: title and children are read only for object version 1, so
        /// any other version leaves the node with an unset title and child list.
        /// </summary>
        public CDvrAttivita(SerializationInfo info, StreamingContext ctxt)
        {
            int objVersion;
            SerializationReader rw = SerializationReader.GetReader(info, this, out objVersion);
            if (objVersion == 1)
            {
                this.Titolo = rw.ReadString();
                this.Nodi = rw.ReadList<CActiveDocNode>();
                // Each restored child is pointed back at this section so the tree links are
                // consistent after loading.
                foreach (CActiveDocNode n in this.Nodi) n.Parent = this;
            }
        }

        /// <summary>
        /// Writes the title, then the child list, the same order the deserialization constructor
        /// reads them back.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter rw = SerializationWriter.GetWriter(this);
            rw.Write(this.Titolo);
            rw.Write<CActiveDocNode>(this.Nodi);
            rw.AddToInfo(info);
        }

        #endregion
        #region IStoreableObject Members
        public string DefaultName
        {
            get { return this.Titolo; }
        }

        /// <summary>
        /// The deserialization constructor only handles version 1, so a new number here needs a
        /// matching read branch.
        /// </summary>
        public int Version
        {
            get { return 1; }
        }
        #endregion

    }
}
