/*
 * A document-tree node that holds a risk factor belonging to an activity. When the node is
 * inserted, it records on its factor the ID of an owning node, found at the parent or up to three
 * levels higher. It can find its nearest enclosing activity by walking up the parent chain. When
 * its factor is an equipment factor, it hides the title of RTF paragraphs added beneath it.
 */
using System;
using DvrDesign.Core.DomainDB;
using ProjectBase.Utils;
using mivatix.ActDoc.Core;
using ProjectBase.Data;
using System.Windows.Forms;

namespace DvrDesign.Core.Domain
{
    [Serializable]
    public class CDvrAttivitaFattoreRischio : CDvrFattoreRischioContainer
    {
        #region Construction and Finalization

        public CDvrAttivitaFattoreRischio()
        { }

        public CDvrAttivitaFattoreRischio(CFattoreRischio fattore):base(fattore)
        {
            this.Fattore = fattore;
        }

        public CDvrAttivitaFattoreRischio(String titolo)
            : base(titolo)
        { }

        public CDvrAttivitaFattoreRischio(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
            : base(info, ctxt)
        { }

        #endregion

        #region OnAddedToNode (override)
        /// <summary>
        /// The parent itself is tested first, then its parent, then the great-grandparent for an
        /// activity, and the first match wins. For example, inserting under a section whose parent
        /// is a CDvrAttivita stores that activity's ID. If no level matches, an exception is
        /// thrown.
        /// </summary>
        protected override void OnAddedToNode(CActiveDocNode parentNode)
        {
            // The base insertion logic runs before the owner ID is written.
            base.OnAddedToNode(parentNode);
            if (parentNode is CDvrAttivita) {
                this.Fattore.ItsOwnerNodeId = parentNode.ID;
            } else if (parentNode is CDvrAttivitaFattoreRischioMansione) {
                this.Fattore.ItsOwnerNodeId = parentNode.ID;
            }
            else if (parentNode is CDvrSezMansioneSito) {
                this.Fattore.ItsOwnerNodeId = parentNode.ID;
            }
            else if (parentNode.Parent is CDvrAttivita) {
                this.Fattore.ItsOwnerNodeId = parentNode.Parent.ID;
            }
            else if (parentNode.Parent is CDvrAttivitaFattoreRischioMansione) {
                this.Fattore.ItsOwnerNodeId = parentNode.Parent.ID;
            }
            else if (parentNode.Parent.Parent is CDvrAttivita) {
                this.Fattore.ItsOwnerNodeId = parentNode.Parent.Parent.ID;
            }
            else
                throw new Exception("nodo padre non previsto.");
        }
        #endregion


        #region public CDvrAttivita Attivita (readonly)
        /// <summary>
        /// Unlike OnAddedToNode, this walk has no depth limit. It starts at the immediate parent
        /// and returns the first CDvrAttivita it finds. It returns null if it reaches the root
        /// without finding one.
        /// </summary>
        public CDvrAttivita Attivita
        {
            get {
                for(CActiveDocNode c = this.Parent;c!=null;c = c.Parent)
                {
                    if(c is CDvrAttivita)
                        return c as CDvrAttivita;
                }

                return null;
            }
        }
        #endregion

        #region public override void OnNewNodeAdded(CActiveDocNode nuovoNodo)

        public override void OnNewNodeAdded(CActiveDocNode nuovoNodo)
        {
            base.OnNewNodeAdded(nuovoNodo);

            // The title is suppressed only when both conditions hold. Other factor or node types
            // are left as the base method set them.
            if (this.Fattore is CFattoreRischioAttivitaAttrezzatura && nuovoNodo is CDvrParRtf)
                (nuovoNodo as CDvrParRtf).NonStampareTitolo = true;
        }
        #endregion
    }

}
