/*
 * Models the risk-assessment section for exposure to carcinogenic and/or mutagenic agents as a
 * node derived from CDvrEsposizAgentiBase. CreateInstance builds a health-category activity risk
 * factor named by NOME_FATTORE, gives it one risk linked in both directions, wraps it in this
 * node, fills six standard text sections with InitTesti and adds the node under the given
 * risk-factors node. The remaining constructors only forward to the base class.
 */
using System;
using System.Xml.XPath;

using mivatix.ActDoc.Core;


using NHibernate.Dialect.Function;


using DvrDesign.Core.DomainDB;

namespace DvrDesign.Core.Domain
{
    [Serializable]
    public class CDvrEsposizAgCancMut: CDvrEsposizAgentiBase
    {
        public const string NOME_FATTORE ="Esposizione ad agenti cancerogeni e/o mutageni";
        #region costruttori

        public CDvrEsposizAgCancMut()
        {
        }

        
        /// <summary>
        /// Leaves the text sections as the base constructor sets them; InitTesti is not called
        /// here.
        /// </summary>
        public CDvrEsposizAgCancMut(CFattoreRischio fattore)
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
            // Because the list is cleared first, calling this again resets the section to the same
            // six headings in the same order, discarding any bodies already written.
            Testi.Clear();
            

            CElementoTesto ct = new CElementoTesto(this, TITOLO_RISCHIO, "");
            Testi.Add(ct);

            ct = new CElementoTesto(this, "Processi industriali / attività lavorative con esposizione ad agenti cancerogeni e/o mutageni", "");
            Testi.Add(ct);

            ct = new CElementoTesto(this, "Quantitativi di sostanze e/o preparati presenti e/o in uso", "");
            Testi.Add(ct);

            // Two headings come from inherited constants, the risk title and this exposure-level
            // title; the other four are literals, and every body starts empty.
            ct = new CElementoTesto(this, TITOLO_GRADO_ESPOSIZIONE, "");
            Testi.Add(ct);

            ct = new CElementoTesto(this, "Misure di prevenzione e protezione", "");
            Testi.Add(ct);

            ct = new CElementoTesto(this, "Indagini svolte per la possibile sostituzione degli agenti cancerogeni: sostanze e/o preparati sostitutivi", "");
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
        /// <summary>
        /// The argument must be a non-null risk-factors node, since AddNode is called on it; each
        /// call creates a new factor rather than reusing an existing one.
        /// </summary>
        public static CDvrEsposizAgCancMut CreateInstance(CDvrFattoriRischio nodoFattoriRischio)
        {
            CFattoreRischioAttivita  fattoreNew = new CFattoreRischioAttivita("MIVATIX_ATT",NOME_FATTORE, ECategoriaFattoreRischio.salute);

            CRischio rischio = new CRischio();
            rischio.Titolo = "RISCHIO: " + fattoreNew.Titolo;
            rischio.FattoreRischio = fattoreNew;
            fattoreNew.Rischi.Add(rischio);

            

            CDvrEsposizAgCancMut fattoreNodo = new CDvrEsposizAgCancMut(fattoreNew);
            // The node is completed before being attached, so it joins the tree with its sections
            // already present.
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

        /// <summary>
        /// Deserialization constructor; restoring the state is left entirely to the base class.
        /// </summary>
        public CDvrEsposizAgCancMut(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext ctxt)
        :base(info, ctxt)
        {
        }
        #endregion
    }
}
