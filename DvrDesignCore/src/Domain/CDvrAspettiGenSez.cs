/*
 * Builds the default content of the "Aspetti di carattere generale" section and limits which
 * specialised child types it offers. CreateDefaultSubTree overwrites the title and appends a fixed
 * run of child nodes: rich-text paragraphs, a plant description with preset intro text for floor
 * plans, a workers-and-activities node, a schedules-and-shifts node and a
 * prevention-and-protection service node. That service node is given seven placeholder assignments
 * and two children of its own. TipiNodiFiglioAmissibili extends the base list with three
 * specialised types, each only while ContieneTipoNodo returns false for it.
 */
using System;
using System.Collections.Generic;
using mivatix.ActDoc.Core;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.Domain
{
	/// <summary>
	/// Rappresenta la sez. "Aspetti di carattere generale".
	/// </summary>
	public class CDvrAspettiGenSez : CDvrSezione
	{
		public CDvrAspettiGenSez() : base() {}

		public CDvrAspettiGenSez(string titolo, int majorNum) : base(titolo,majorNum) {}
		
		public CDvrAspettiGenSez(string titolo, int majorNum, int minorNum) : base(titolo,majorNum,minorNum) {}

		public CDvrAspettiGenSez(string titolo, string descrizione) : base(titolo,descrizione) {}

		public override void CreateDefaultSubTree(CActiveDocNode parentNode, IBinManager binMan) {
			// The title is replaced here whatever value the constructor set, so every default
			// subtree carries this fixed heading.
			Titolo = "Aspetti di carattere generale";
			AddNode(new CDvrParRtf("Premessa"));
			AddNode(new CDvrParRtf("Descrizione dell'attività aziendale"));
			CDvrDescrStabilimento descrStabilimento = new CDvrDescrStabilimento("Descrizione dell'unità produttiva");
			// The plant description gets preset text introducing the floor plans, so the section
			// reads sensibly before the user edits it.
			descrStabilimento.DescrIntroPlanimetrie = "Sono di seguito riportate le planimetrie dei reparti sopra citati.";
			AddNode(descrStabilimento);
			AddNode(new CDvrLavoratoriAttivita("Lavoratori subordinati ed attività lavorative"));
			AddNode(new CDvrOrariTurni("Orari e turni di lavoro"));
			AddNode(new CDvrParRtf("Riferimenti normativi"));
			AddNode(new CDvrParRtf("Termini e definizioni"));
			AddNode(new CDvrParRtf("Metodologia generica di valutazione dei rischi"));
			AddNode(new CDvrParRtf("Metodologia di valutazione dei rischi chimici"));
			AddNode(new CDvrParRtf("Metodologia di valutazione del rischio da carico di lavoro fisico"));
			AddNode(new CDvrParRtf("Metodologia di valutazione del rischio esplosione"));
			AddNode(new CDvrParRtf("Metodologia di valutazione del rischio elettrico"));
			AddNode(new CDvrParRtf("Metodologia di valutazione del rischio incendio"));
			AddNode(new CDvrParRtf("Metodologia di valutazione del rischio rumore"));
			AddNode(new CDvrParRtf("Metodologia di valutazione del rischio vibrazioni"));
			// Unlike the other children, this node is built with major number 1 and minor number 1
			// and collects its own list of assignments.
			CDvrSezServPrevProt servPP = new CDvrSezServPrevProt("Servizio di prevenzione e protezione", 1, 1);
			// Each assignment pairs a role with "......" as a placeholder for the name, to be
			// filled in later.
			servPP.Incaricati.Add(new CDvrSezServPrevProt.CIncarico("Datore di lavoro", "......"));
			servPP.Incaricati.Add(new CDvrSezServPrevProt.CIncarico("Rappresentati per la sicurezza dei lavoratori", "......"));
			servPP.Incaricati.Add(new CDvrSezServPrevProt.CIncarico("Responsabile esterno per S.P.P.", "......"));
			servPP.Incaricati.Add(new CDvrSezServPrevProt.CIncarico("Consulenti esterni", "......"));
			servPP.Incaricati.Add(new CDvrSezServPrevProt.CIncarico("Medico competente", "......"));
			servPP.Incaricati.Add(new CDvrSezServPrevProt.CIncarico("Addetto 1° soccorso", "......"));
			servPP.Incaricati.Add(new CDvrSezServPrevProt.CIncarico("Addetto antincendio", "......"));
			AddNode(servPP);
			// These two calls go to servPP, not to this section, so the organisation chart and
			// emergency paragraph become children of the service node.
			servPP.AddNode(new CDvrOrganigramma("Organigramma aziendale per la sicurezza"));
			servPP.AddNode(new CDvrParRtf("Gestione emergenze"));
		}

		public override List<Type> TipiNodiFiglioAmissibili
		{	
			get 
			{
				// Types are appended to the list returned by the base getter.
				List<Type> amm = base.TipiNodiFiglioAmissibili;
				// For example, after CreateDefaultSubTree has added a CDvrDescrStabilimento, this
				// type is only appended if ContieneTipoNodo returns false for it.
				if(!ContieneTipoNodo(typeof(CDvrDescrStabilimento)))
					amm.Add(typeof(CDvrDescrStabilimento));
				if(!ContieneTipoNodo(typeof(CDvrLavoratoriAttivita)))
					amm.Add(typeof(CDvrLavoratoriAttivita));
				if(!ContieneTipoNodo(typeof(CDvrOrariTurni)))
					amm.Add(typeof(CDvrOrariTurni));
				return amm;
			}
		}
	}
}
