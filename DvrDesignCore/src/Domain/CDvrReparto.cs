/*
 * Represents a department section in the document tree. It offers five extra child section kinds
 * only while no child of that kind exists, and it finds its safety-risk and health-risk children
 * by type. It decides which clipboard nodes may be pasted into it. It serializes only its title
 * and its child list, rebuilding each child's parent link on load.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using mivatix.ActDoc.Core;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.Domain
{
    /// <summary>
    /// A department section. Only one child of each listed kind is offered until such a child
    /// exists.
    /// </summary>
    [Serializable]
    public class CDvrReparto : CDvrSezione, IStoreableObject
    {
        // ================================================================= constructors
        public CDvrReparto()
        {
        }
        public CDvrReparto(string titolo, int majorNum, int minorNum)
            : base(titolo, majorNum, minorNum)
        {
        }
        // ================================================================= properties
        public override List<Type> TipiNodiFiglioAmissibili
        {
            get
            {
                // Types already present are not offered again, so each of these child kinds
                // appears at most once.
                List<Type> lst = base.TipiNodiFiglioAmissibili;
                if (! this.ContieneTipoNodo(typeof(CDvrLocaliTecnologici)))
                    lst.Add(typeof(CDvrLocaliTecnologici));
                if (!this.ContieneTipoNodo(typeof(CDvrDPI)))
                    lst.Add(typeof(CDvrDPI));
                if (!this.ContieneTipoNodo(typeof(CDvrEmergenzaProntoSoccorso)))
                    lst.Add(typeof(CDvrEmergenzaProntoSoccorso));
                if (!this.ContieneTipoNodo(typeof(CDvrFattoriRischioSicurezza)))
                    lst.Add(typeof(CDvrFattoriRischioSicurezza));
                if (!this.ContieneTipoNodo(typeof(CDvrFattoriRischioSalute)))
                    lst.Add(typeof(CDvrFattoriRischioSalute));
                return lst;
            } // get
        } // TipiNodiFiglioAmissibili
        // ================================================================= methods
        public CDvrFattoriRischioSicurezza GetNodoRischiSicurezza()
        {
            // Scans children in list order and returns the first safety-risk node, or null when
            // there is none.
            foreach (CActiveDocNode nd in this.Nodi)
            {
                if (nd is CDvrFattoriRischioSicurezza)
                {
                    return nd as CDvrFattoriRischioSicurezza;
                } // if
            } // foreach
            return null;
        } // GetNodoRischiSicurezza
        // ------------------------------------------------------------------------------------
        public CDvrFattoriRischioSalute GetNodoRischiSalute()
        {
            // Same scan for the first health-risk node, or null when there is none.
            foreach (CActiveDocNode nd in this.Nodi)
            {
                if (nd is CDvrFattoriRischioSalute)
                {
                    return nd as CDvrFattoriRischioSalute;
                } // if
            } // foreach
            return null;
        } // GetNodoRischiSalute
        // ------------------------------------------------------------------------------------
        protected override bool _CanPasteFromClipboard(CActiveDocNode nodeOnClipboard)
        {
            // Risk-factor nodes are judged only by their IsAttivitaLav flag, so TipoNodoAmmesso is
            // never consulted for them. A risk node marked as a work activity is refused, and any
            // other risk node is accepted.
            if (nodeOnClipboard is CDvrFattoriRischioSicurezza || nodeOnClipboard is CDvrFattoriRischioSalute)
            {
                return !(nodeOnClipboard as CDvrFattoriRischio).IsAttivitaLav;
            }
            else
            {
                // Every other node is allowed only if its type is admitted here.
                return TipoNodoAmmesso(nodeOnClipboard.GetType());
            }
        } // _CanPasteFromClipboard

        #region Serialization
        // ================================================================= serialization stuff
        public CDvrReparto(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
        {
            int version;
            SerializationReader data = SerializationReader.GetReader(info, this, out version);
            // Only the title and child nodes are stored; any other version leaves them unset.
            if (version == 1)
            {
                Titolo = data.ReadString();
                Nodi = data.ReadList<CActiveDocNode>();
                // Parents are not written to the stream, so each loaded child must be pointed back
                // at this section.
                foreach (CActiveDocNode n in Nodi) n.Parent = this;
            } // version
        } // CDvrReparto
        public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        {
            // The write order, title then nodes, must match the read order in the deserializing
            // constructor, or loading will misread the fields.
            SerializationWriter data = SerializationWriter.GetWriter(this);
            data.Write(Titolo);
            data.Write(Nodi);
            data.AddToInfo(info);
        } // GetObjectData
        public string DefaultName
        {
            get
            {
                // The title doubles as the stored object's default name.
                return Titolo;
            }
        } // DefaultName
        public int Version
        {
            get
            {
                // The deserializing constructor reads only version 1. Raising this number without
                // adding a matching branch there would leave the title and nodes unset on load.
                return 1;
            }
        } // Version
        #endregion
    } // CDvrReparto
} // namespace DvrDesign.Core.Domain
