/*
 * Models the risk-assessment section for exposure to biological agents as a node derived from
 * CDvrEsposizAgentiBase. CreateInstance builds a health-category activity risk factor with one
 * linked risk, wraps it in this node, fills the four standard text sections through InitTesti and
 * attaches the node under the given risk-factors node. The constructors only forward their
 * arguments to the base class.
 */
using System;
using System.Xml.XPath;

using mivatix.ActDoc.Core;


using NHibernate.Dialect.Function;


using DvrDesign.Core.DomainDB;

namespace DvrDesign.Core.Domain
{
    [Serializable]
    public class CDvrEsposizAgBiologici: CDvrEsposizAgentiBase
    {
        /// <summary>
        /// Passed as the factor's name when CreateInstance builds the new factor.
        /// </summary>
        public const string NOME_FATTORE = "Esposizione ad agenti biologici";
        #region costruttori

        public CDvrEsposizAgBiologici()
        {
        }

        /// <summary>
        /// InitTesti is not called here, so callers using this constructor directly must fill the
        /// text sections themselves.
        /// </summary>
        public CDvrEsposizAgBiologici(CFattoreRischio fattore)
            : base(fattore)
        {
        }
        #endregion
        
        #region metodi pubblici
        #region init / reserva / cancella

        /// <summary>
        /// Svuota la collezione dei testi e aggiunge gli elementi di testo standard della sezione.
        /// </summary>
        public override void InitTesti()
        {
            // Clearing first makes repeated calls replace the sections instead of appending, so
            // the list ends with exactly four elements in this order.
            Testi.Clear();
            


            // Every element starts with an empty body; only this first heading comes from an
            // inherited constant.
            CElementoTesto ct = new CElementoTesto(this , TITOLO_RISCHIO , "");
            Testi.Add(ct);

            ct = new CElementoTesto(this, "Attività lavorative con esposizione ad agenti biologici", "");
            Testi.Add(ct);

            ct = new CElementoTesto(this, "Misure di prevenzione e protezione", "");
            Testi.Add(ct);

            ct = new CElementoTesto(this, "Programma di emergenza per la protezione dei lavoratori da agenti biologici dei gruppi 3 o 4 nel caso di un difetto nel contenimento fisico", "");
            Testi.Add(ct);
        }
        
        #endregion

        #region init
                
        #endregion

        #region Collections
        #endregion

        #region Altri metodi collections di CPrimaClasse
        #endregion

        #region pubblici static
        public static CDvrEsposizAgBiologici CreateInstance(CDvrFattoriRischio nodoFattoriRischio)
        {
            CFattoreRischioAttivita fattoreNew = new CFattoreRischioAttivita("MIVATIX_ATT", NOME_FATTORE, ECategoriaFattoreRischio.salute);

            // The risk and its factor are linked both ways: the risk points to the factor and the
            // factor's Rischi list holds the risk.
            CRischio rischio = new CRischio();
            rischio.Titolo = "RISCHIO: " + fattoreNew.Titolo;
            rischio.FattoreRischio = fattoreNew;
            fattoreNew.Rischi.Add(rischio);


            CDvrEsposizAgBiologici fattoreNodo = new CDvrEsposizAgBiologici(fattoreNew);
            // Sections are filled before AddNode, so the node joins the tree already complete.
            fattoreNodo.InitTesti();
            nodoFattoriRischio.AddNode(fattoreNodo);
            return fattoreNodo;
        }
        #endregion
        #endregion

        #region metodi di istanza

       

        #endregion

        #region metodi di static

        #region report
        #endregion

        #endregion
        #region Costruttori

        public CDvrEsposizAgBiologici(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext ctxt)
        :base(info, ctxt)
        {
        }
        #endregion
    }
}
