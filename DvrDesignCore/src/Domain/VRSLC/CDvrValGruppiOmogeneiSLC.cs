using System;
using System.Collections.Generic;
using System.Drawing;

using mivatix.ActDoc.Core;

using DvrDesign.Core.DomainDB;


namespace DvrDesign.Core.Domain.VRSLC
{
    /// <summary>
    /// Contenitore dei gruppi omogenei della metodologia di SLC
    /// </summary>
    public class CDvrValGruppiOmogeneiSLC : CActiveDocNode, IParContainer
    {
        /// <summary>
        /// Memorizza la scelta se riportare o meno gli indicatori/aree in rilevazione.
        /// </summary>
        private bool m_riportaIndicatoriAree;
        /// <summary>
        /// Se riportare tutte le checklist.
        /// </summary>
        private bool m_riportaTutteChecklist;
        /// <summary>
        /// Proprietà di serializzazione
        /// </summary>
        public CDvrValGruppiOmogeneiSLC()
        {
        }
        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="titolo"></param>
        public CDvrValGruppiOmogeneiSLC(string titolo)
            : base(titolo)
        {
        }

        public override bool CanDelete
        {
            get
            {
                // This container can never be deleted.
                return false;
            }
        }

        protected override bool IncrementTitleLevel
        {
            get
            {
                // The title level goes up only when there is more than one group. For example, 2
                // groups raise it and 1 does not.
                return (ElencoGruppiOmogenei.Count > 1);
            }
        }

        /// <summary>
        /// Immagine in CActiveDocNode.GetImage
        /// </summary>
        public static Image SmallImage
        {
            get
            {
                return GetImage(typeof(CDvrValGruppiOmogeneiSLC), EImageFormat.img16);
            }
        }

        /// <summary>
        /// Torna i vari gruppi omogenei contenuti nel nodo.
        /// </summary>
        public List<CActiveDocNode> ElencoGruppiOmogenei
        {
            get
            {
                List<CActiveDocNode> gruppi = new List<CActiveDocNode>();

                foreach (CActiveDocNode nodo in Nodi)
                {
                    // A placeholder node counts as a group when its stored class name is one of
                    // the two group types.
                    if (nodo is CDummyNode)
                    {
                        CDummyNode dummy = (nodo as CDummyNode);
                        if (dummy.Classe == typeof(CDvrValGruppoOmogeneoSLC).Name)
                        {
                            gruppi.Add(nodo);
                            continue;
                        }
                        if (dummy.Classe == typeof(CDvrValGruppoOmogeneoSLCIspesl).Name)
                        {
                            gruppi.Add(nodo);
                            continue;
                        }
                    }
                    // The type check also matches subclasses of the group type.
                    if (nodo is CDvrValGruppoOmogeneoSLC)
                    {
                        gruppi.Add(nodo);
                        continue;
                    }
                }
                return gruppi;
            }
        }

        /// <summary>
        /// Indica se riportare gli indicatori oggettivi ed il giudizio sintetico delle aree di rilevazione.
        /// </summary>
        public bool RiportaIndicatoriAree
        {
            get { return m_riportaIndicatoriAree; }
            set { m_riportaIndicatoriAree = value; }
        }
        /// <summary>
        /// Indica se riportare pedissequamente il contenuto di tutte le checklist in rilevazione.
        /// </summary>
        public bool RiportaTutteChecklist
        {
            get { return m_riportaTutteChecklist; }
            set { m_riportaTutteChecklist = value; }
        }
        /// <summary>
        /// Controlla se nell'insieme dei figli &egrave; gi&agrave; stato inserito il nodo del gruppo omogeneo.
        /// </summary>
        /// <param name="nome">nome del gruppo omogeneo</param>
        /// <returns></returns>
        public bool ContainGruppoOmogeneo(string nome, bool ignoreCase)
        {
            foreach (CActiveDocNode nodo in ElencoGruppiOmogenei)
            {

                // The comparison is exact apart from case, which depends on ignoreCase. A null
                // title matches only a null name.
                if (String.Compare(nodo.Titolo, nome, ignoreCase)==0) return true;
            }
            return false;
        }
        /// <summary>
        /// Aggiunge un nuovo gruppo omogeneo e restituisce il CDvrValGruppoOmogeneoSLC creato.
        /// </summary>
        /// <param name="nomeGruppoOmogeneo"></param>
        public virtual CDvrValGruppoOmogeneoSLC AddGruppoOmogeneo(string nomeGruppoOmogeneo)
        {
            CDvrValGruppoOmogeneoSLC gruppoOmogeneo = new CDvrValGruppoOmogeneoSLC(nomeGruppoOmogeneo);
            // The group is attached to this container before its child sections are added.
            this.AddNode(gruppoOmogeneo);
            // Every new group gets these three sections in this order: checklist, considerations,
            // measures.
            gruppoOmogeneo.AddNode(new CDvrGruppoOmogeneoCheckList("Valutazione indicatori oggettivi"));
            gruppoOmogeneo.AddNode(new CDvrGruppoOmogeneoConsiderazioni("Considerazioni"));
            gruppoOmogeneo.AddNode(new CDvrGruppoOmogeneoMPP("Misure di prev. e protezione"));

            return gruppoOmogeneo;
        }
        /// <summary>
        /// Controlli di validità del modello
        /// </summary>
        /// <param name="inspector"></param>
        /// <param name="alerts"></param>
        /// <param name="alertOnFolder"></param>
        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            if (ElencoGruppiOmogenei.Count == 0)
            {
                alerts.Add(new CAlert(EAlertCodes.MancanzaDiDati, "Nessun Gruppo omogeneo definito.", this,
                    "Inserire almeno un gruppo omogeneo su cui effettuare la valutazione del rischio stress lavoro correlato."));
            }

            // The folder is always flagged, even when no alert was added.
            alertOnFolder = true;
        }
    }
}
