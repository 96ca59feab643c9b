/*
 * Defines the section for assessing work-related stress. When created, it fills itself with three
 * precomposed rich-text paragraphs, then a CDvrValGruppiOmogeneiISPESL_SLC node, a conclusions
 * node and an attachments node. Its list of allowed child types offers each of those last three
 * node types only while the section holds no node of that type.
 */
using System;
using System.Collections.Generic;
using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain.VRSLC
{
    public class CDvrSezioneVRSLCIspesl : DvrDesign.Core.Domain.CDvrSezione
    {
        public CDvrSezioneVRSLCIspesl()
		{
        }

        public CDvrSezioneVRSLCIspesl(string titolo, int majorNum) 
            : base(titolo, majorNum)
		{
        }

        public override List<Type> TipiNodiFiglioAmissibili
        {
            get
            {
                // Adds to whatever list the base returns. Unlike the department section, the
                // read-only state is not checked here.
                List<Type> ls = base.TipiNodiFiglioAmissibili;

                // A type already among the children is left out. After CreateDefaultSubTree has
                // run, none of these three types is offered again.
                if (!ContieneTipoNodo(typeof(CDvrValGruppiOmogeneiISPESL_SLC)))
                    ls.Add(typeof(CDvrValGruppiOmogeneiISPESL_SLC));

                if (!ContieneTipoNodo(typeof(CDvrVRSLCConclusioni)))
                    ls.Add(typeof(CDvrVRSLCConclusioni));

                if (!ContieneTipoNodo(typeof(CDvrAllegatiRSLC)))
                    ls.Add(typeof(CDvrAllegatiRSLC));

                return ls;
            }
        }

        public override void CreateDefaultSubTree(CActiveDocNode parentNode, IBinManager binMan)
        {
            Titolo = "Valutazione rischio stress lavoro correlato";

            // Each paragraph gets its heading, the bin manager and a predefined-text key. Its menu
            // entry is built with the same key, so the paragraph and its menu refer to the same
            // predefined text.
            AddNode(new CDvrParRtfPrecomp("Premessa", binMan, DvrDesign.Core.Domain.ETestiPredefiniti.vrslc_ISPESL_premessa, 
                new CMenuTestoPredef(ETestiPredefiniti.vrslc_ISPESL_premessa, "Premessa predefinita") ));

            AddNode(new CDvrParRtfPrecomp("Scopo", binMan, DvrDesign.Core.Domain.ETestiPredefiniti.vrslc_ISPESL_scopo,
                new CMenuTestoPredef(ETestiPredefiniti.vrslc_ISPESL_scopo, "Testo predefinito")));

            AddNode(new CDvrParRtfPrecomp("Metodologia di valutazione", binMan, DvrDesign.Core.Domain.ETestiPredefiniti.vrslc_ISPESL_metodologia,
                new CMenuTestoPredef(ETestiPredefiniti.vrslc_ISPESL_metodologia, "Testo predefinito") ));

            // This node is added after the three paragraphs and before the conclusions and the
            // attachments.
            CDvrValGruppiOmogeneiISPESL_SLC nodo = new CDvrValGruppiOmogeneiISPESL_SLC("Valutazione rischio stress lavoro correlato");
            AddNode(nodo);

            AddNode(new CDvrVRSLCConclusioni("Conclusioni"));

            AddNode(new CDvrAllegatiRSLC("Allegati"));
        }

    }
}
