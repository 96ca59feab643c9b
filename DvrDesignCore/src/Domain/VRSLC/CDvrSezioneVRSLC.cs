/*
 * Document section for the work-related stress risk assessment. TipiNodiFiglioAmissibili adds
 * three section-specific child types to the base list, each only while no child of that type
 * exists, so the list offers each of them until one is present. CreateDefaultSubTree sets the
 * section title. It then adds three precompiled RTF paragraphs (premise, purpose and methodology),
 * each with a menu entry for its predefined text. Last come the homogeneous-groups evaluation
 * node, the conclusions and the attachments, in that order.
 */
using System;
using System.Collections.Generic;
using DvrDesign.Core.Domain;
using mivatix.ActDoc.Core;
using DvrDesign.Core.DomainDB;
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain.VRSLC
{
    public class CDvrSezioneVRSLC : CDvrSezione
    {
        public CDvrSezioneVRSLC() { }

        public CDvrSezioneVRSLC(string titolo, int majorNum, int idRischioStressSLC)
            : base(titolo, majorNum)
        {
        }

        public override List<Type> TipiNodiFiglioAmissibili
        {
            get
            {
                // Each ContieneTipoNodo check below keeps a child type off the list once a node of
                // that type is already present.
                List<Type> tipi = base.TipiNodiFiglioAmissibili;
                if (!ContieneTipoNodo(typeof(CDvrValGruppiOmogeneiSLC))) tipi.Add(typeof(CDvrValGruppiOmogeneiSLC));
                if (!ContieneTipoNodo(typeof(CDvrVRSLCConclusioni))) tipi.Add(typeof(CDvrVRSLCConclusioni));
                if (!ContieneTipoNodo(typeof(CDvrAllegatiRSLC))) tipi.Add(typeof(CDvrAllegatiRSLC));
                return tipi;
            }
        }

        public override void CreateDefaultSubTree(CActiveDocNode parentNode, IBinManager binMan)
        {
            this.Titolo = "Valutazione rischio stress lavoro correlato";

            // Each precompiled paragraph's predefined-text key and the key in its menu entry are
            // the same ETestiPredefiniti value.
            AddNode(new CDvrParRtfPrecomp("Premessa", binMan, ETestiPredefiniti.vrslc_premessa,
                new CMenuTestoPredef(ETestiPredefiniti.vrslc_premessa, "Premessa predefinita")
                ));
            
            AddNode(new CDvrParRtfPrecomp("Scopo", binMan, ETestiPredefiniti.vrslc_scopo,
                new CMenuTestoPredef(ETestiPredefiniti.vrslc_scopo, "Testo predefinito")
                ));

            AddNode(new CDvrParRtfPrecomp("Metodologia di valutazione", binMan, ETestiPredefiniti.vrslc_metodologia,
                new CMenuTestoPredef(ETestiPredefiniti.vrslc_metodologia, "Testo predefinito")
                ));

            // Sottonodo
            CActiveDocNode gruppoOmog = new CDvrValGruppiOmogeneiSLC("Valutazione rischio stress lavoro correlato");
            AddNode(gruppoOmog);

            // Conclusioni
            AddNode(new CDvrVRSLCConclusioni("Conclusioni"));
            
            // Allegati
            AddNode(new CDvrAllegatiRSLC("Allegati"));
        }
    }
}
