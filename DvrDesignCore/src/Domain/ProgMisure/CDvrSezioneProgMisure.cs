using mivatix.ActDoc.Core;
namespace DvrDesign.Core.Domain.ProgMisure
{
    /// <summary>
    /// Section holding the introduction, the measures programme and the implementation procedures.
    /// </summary>
    public class CDvrSezioneProgMisure : CDvrSezione
    {
        /// <summary>
        /// Costruttore di default
        /// </summary>
        public CDvrSezioneProgMisure()
            : base()
        {

        }

        /// <summary>
        /// Costruttore
        /// </summary>
        /// <param name="titolo">Titolo della sezione</param>
        /// <param name="majorNum">Numero di ordine della sezione</param>
        public CDvrSezioneProgMisure(string titolo, int majorNum)
            : base(titolo, majorNum)
        {
        }

        #region CreazioneAlbero

        /// <summary>
        /// Aggiunta del sottoalbero relativo al programma misure.
        /// </summary>
        /// <param name="binMan">Hibernate binary manager</param>
        public override void CreateDefaultSubTree(CActiveDocNode parentNode, IBinManager binMan)
        {
            // Replaces any title passed to the constructor.
            Titolo = "Programmazione delle misure per garantire il miglioramento nel tempo dei livelli di sicurezza";

            AddNode(new CDvrParRtf("Introduzione"));

            string descr_progr = CDvrProgrammaMisure.ClassDescr;
            // Upper-cases only the first character, using the current culture, so "abc" becomes
            // "Abc". An empty ClassDescr throws here.
            descr_progr = descr_progr[0].ToString().ToUpper() + descr_progr.Substring(1);
            AddNode(new CDvrProgrammaMisure(descr_progr));
            AddNode(new CDvrProcedureAttuazMisure("Procedure per l'attuazione delle misure"));
        }

        #endregion CreazioneAlbero

        #region Proprietà

        /// <summary>
        /// Tipi dei nodi figlio permessi
        /// </summary>
        public override System.Collections.Generic.List<System.Type> TipiNodiFiglioAmissibili
        {
            get
            {
                System.Collections.Generic.List<System.Type> list = base.TipiNodiFiglioAmissibili;

                // A procedures node can be added only while the section has none, but programme
                // nodes can be added any number of times.
                if (!ContieneTipoNodo(typeof(CDvrProcedureAttuazMisure)))
                    list.Add(typeof(CDvrProcedureAttuazMisure));

                list.Add(typeof(CDvrProgrammaMisure));

                return list;
            }
        }
        #endregion Proprietà


    }
}
