/*
 * Describes the health-surveillance section of the document. On request it walks the subtree under
 * its parent node and sorts the risks of every risk-factor container into mandatory (affermativo)
 * and recommended (incerto) lists. Inspection uses these lists, along with the introductory RTF
 * text, to raise alerts. The lists are rebuilt on every call and nothing is cached.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using DvrDesign.Core.DomainDB;

namespace DvrDesign.Core.Domain
{
    [Serializable]
    public class CDvrAttivitaSorvSanitaria : CDvrParRtf
    {
        // static vars
        public const string TITOLO = "Sorveglianza sanitaria";


        // constructors
        public CDvrAttivitaSorvSanitaria()
        {
        }

        public CDvrAttivitaSorvSanitaria(string titolo)
            : base(titolo)
        {
        }


        // funzioni specifiche di classe

        public void GetElencoRischi(out IList<CRischio> obbligatori, out IList<CRischio> consigliati)
        {
            // Fresh lists on each call, so callers never share results.
            obbligatori = new List<CRischio>();
            consigliati = new List<CRischio>();
            // Starting from the parent covers the parent itself, this node's siblings and all
            // their descendants.
            ScanRischi(this.Parent, obbligatori, consigliati);
        }

        void ScanRischi(mivatix.ActDoc.Core.CActiveDocNode nodo, IList<CRischio> obbligatori, IList<CRischio> consigliati)
        {
            // Only risk-factor containers contribute risks; every other node is just traversed.
            if (nodo is CDvrFattoreRischioContainer)
            {
                CDvrFattoreRischioContainer cnt = (nodo as CDvrFattoreRischioContainer);

                foreach (CRischio rischio in cnt.Fattore.Rischi)
                {
                    // Risks with any other surveillance value land in neither list.
                    if (rischio.SorveglianzaSanitaria == ESorveglianzaSanitaria.affermativo)
                    {
                        obbligatori.Add(rischio);
                    }
                    else if (rischio.SorveglianzaSanitaria == ESorveglianzaSanitaria.incerto)
                    {
                        consigliati.Add(rischio);
                    }
                }
            }

            // Depth-first recursion with no de-duplication, so a risk listed in two containers is
            // added twice.
            foreach (mivatix.ActDoc.Core.CActiveDocNode i in nodo.Nodi)
            {
                ScanRischi(i, obbligatori, consigliati);
            }

        }


        // overrides

        public static Image SmallImage
        {
            get
            {
                // Looks up the 16-pixel icon registered for this type.
                return mivatix.ActDoc.Core.CActiveDocNode.GetImage(typeof(CDvrAttivitaSorvSanitaria), mivatix.ActDoc.Core.EImageFormat.img16);
            }
        }

        public static string ClassDescr
        {
            get
            {
                return "sorveglianza sanitaria";
            }
        }

        protected override void OnInspect(mivatix.ActDoc.Core.CInspector inspector, mivatix.ActDoc.Core.CAlertCollection alerts, out bool alertOnFolder)
        {
			alertOnFolder = false;

            // This check is independent of the next one, so one inspection can add both alerts.
            if (CDvrParRtf.RtfIsEmpty(RtfData))
            {
                alerts.Add(new mivatix.ActDoc.Core.CAlert(mivatix.ActDoc.Core.EAlertCodes.testoMancante, "Manca testo introduttivo in [" + this.Titolo + "]", this,
                                                    "Il testo introduttivo in [" + this.Titolo + "] risulta non inserito."));

            }

            // creo la lista di tutti i rischi con sorv sanit obbligatoria o consigliata
            IList<CRischio> obbligatori;
            IList<CRischio> consigliati;
            GetElencoRischi(out obbligatori, out consigliati);

            //se non esistono rischi di tipo obbligatorio e consigliato lancio avviso
            if (obbligatori.Count == 0 && consigliati.Count == 0)
            {
                alerts.Add(new mivatix.ActDoc.Core.CAlert(mivatix.ActDoc.Core.EAlertCodes.nessunElemento, "Non esistono rischi che richiedono sorveglianza sanitaria", this,
                                            "Si segnala che non risultano rischi che richiedono sorveglianza sanitaria."));
            }

        }




        /// <summary>
        /// Deserialization constructor; the class has no fields of its own, so restoring state is
        /// left entirely to the base.
        /// </summary>
        public CDvrAttivitaSorvSanitaria(SerializationInfo info, StreamingContext ctxt)
            : base(info, ctxt)
        {

        }


    }
}
