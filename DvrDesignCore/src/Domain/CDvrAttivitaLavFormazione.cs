/*
 * A report paragraph on training, information and instruction that collects the training entries
 * attached to the risks of every risk-factor container found under its parent node. It also builds
 * a summary with one entry per distinct content and their periodicities joined together, and it
 * raises alerts when the intro text is empty or no training is found. The scan is walked again on
 * each call, so results follow the current tree.
 */
using System;
using System.Collections.Generic;
using mivatix.ActDoc.Core;
using DvrDesign.Core.DomainDB;
using System.Drawing;

namespace DvrDesign.Core.Domain
{
    [Serializable]
    public class CDvrAttivitaLavFormazione : CDvrParRtf
    {
        public const string TITOLO = "Formazione, Informazione ed Addestramento";

        public CDvrAttivitaLavFormazione() : base() { }

        public CDvrAttivitaLavFormazione(string titolo) : base(titolo) { }

        /// <summary>
        /// Sample data: the list holds the same placeholder object three times, so changing one
        /// slot changes all three.
        /// </summary>
        public List<CFormazioneRischio> Formazioni
        {
            get
            {
                List<CFormazioneRischio> lista = new List<CFormazioneRischio>();
                CFormazioneRischio t = new CFormazioneRischio();
                t.Tipologia = "<.......>";
                t.Periodicita = new CPeriodicita(EPeriodicitaUM.mese, 6);
                lista.Add(t);
                lista.Add(t);
                lista.Add(t);
                return lista;
            }
        }

        public List<CFormazioneRischio> GetElencoFormazione()
        {
            List<CFormazioneRischio> listaForm = new List<CFormazioneRischio>();
            // The walk starts from the parent node, so it covers this paragraph's siblings and
            // their subtrees.
            ScanRischiFormazione(Parent, listaForm);
            return listaForm;
        }

        public List<CFormazioneRischio> GetElencoFormazioneRiepilogo()
        {
            List<CFormazioneRischio> listaForm = GetElencoFormazione();
            //Ordina per contenuti:
            listaForm.Sort(delegate(CFormazioneRischio f1, CFormazioneRischio f2 )
            {
                return string.Compare(f1.Contenuti, f2.Contenuti, true);
            });
            // Sorting makes entries with equal contents adjacent, so only the last summary entry
            // needs comparing. Example: contents A with periods P, P, Q gives "P;", then P is
            // skipped, then "P; Q;".
            List<CFormazioneRischio> listaFormRiep = new List<CFormazioneRischio>();
            string stPeriod;
            foreach( CFormazioneRischio f in listaForm )
            {
                stPeriod = f.Periodicita.GetAsString();
                if (listaFormRiep.Count == 0 || string.Compare(listaFormRiep[listaFormRiep.Count - 1].Contenuti, f.Contenuti) != 0)
                {
                    CFormazioneRischio fNew = f.Clone();
                    fNew.AppoggioRiepilogo = stPeriod + ";";
                    listaFormRiep.Add(fNew);
                }
                else if (listaFormRiep[listaFormRiep.Count - 1].AppoggioRiepilogo.IndexOf(stPeriod + ";") < 0)
                {
                    listaFormRiep[listaFormRiep.Count - 1].AppoggioRiepilogo += " " + stPeriod + ";";
                }
            }
            foreach (CFormazioneRischio f in listaFormRiep)
            {
                // Drops only the trailing ';' (e.g. "P; Q;" becomes "P; Q"), keeping the inner
                // separators.
                f.AppoggioRiepilogo = f.AppoggioRiepilogo.Trim(new char[]{';'});
            }
            return listaFormRiep;
        }

        /// <summary>
        /// Depth-first and pre-order: a node's own entries come before those of its children. The
        /// list receives the risks' own entry objects, appended in order.
        /// </summary>
        private void ScanRischiFormazione(CActiveDocNode nodo, List<CFormazioneRischio> listaFormazione)
        {
            if (nodo is CDvrFattoreRischioContainer)
            {
                CDvrFattoreRischioContainer n = nodo as CDvrFattoreRischioContainer;
                foreach (CRischio rischio in n.Fattore.Rischi)
                {
                    if (rischio.Formazioni.Count > 0 )
                    {
                        listaFormazione.AddRange(rischio.Formazioni);
                    }
                }
            }
            foreach (CActiveDocNode nd in nodo.Nodi)
            {
                ScanRischiFormazione(nd, listaFormazione);
            }
        }

        public static Image SmallImage
        {
            get { return GetImage(typeof(CDvrAttivitaLavFormazione), EImageFormat.img16); }
        }

        public static string ClassDescr
        {
            get { return "formazione, Informazione ed Addestramento"; }
        }



        /// <summary>
        /// The two checks are independent, so both alerts can be raised together. The folder flag
        /// is never set.
        /// </summary>
        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            alertOnFolder = false;
            //Testo:
            if (RtfIsEmpty(RtfData))
            {
                alerts.Add(new CAlert(EAlertCodes.ErroreContenuti, "Manca testo introduttivo in [" + Titolo + "]", this, "Il paragrafo [" + Titolo + "] risulta non inserito."));
            }
            if (GetElencoFormazione().Count == 0)
            {
                alerts.Add(new CAlert(EAlertCodes.AttenzioneMancaDaNormativa, "Nessuna attività di formazione prevista", this, "Si segnala che non risulta prescritta alcuna attività di formazione, informazione o addestramento."));
            }
            
        }

        /// <summary>
        /// Deserialization constructor; all restoring is done by the base class.
        /// </summary>
        public CDvrAttivitaLavFormazione(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
            : base(info, ctxt)
        { }     

    }
}
