/*
 * Builds the fixed work-context checklist of 30 items in six sections, coded b.1 to b.6, by
 * overriding InizializzaModello and appending to the inherited Quesiti list. Each block creates an
 * item from its code and takes the next Posizione from one local counter. It then sets the text
 * and the dimension, adds three scored answers, and finally adds the item and links it back to
 * this model. Most items ask whether a protective practice exists, so 25 of them score "no" as 1.
 * The five negatively worded ones (b.2.3, b.2.4, b.4.1, b.4.5, b.5.3) score "sì" as 1.
 */
using System.Data.SqlClient;

using NLog;
using DMSoft.ObjectRepository.Interf;


namespace DvrDesign.Core.Domain.Stress
{
	/// <summary>
	/// Fixed work-context checklist: every item offers "indefinito", "sì" and "no", and exactly one
	/// of "sì"/"no" scores 1, the answer that signals risk.
	/// </summary>
	public class CQuestionarioModelloContestoIspesl : CQuestionarioModelloContesto
	{
		/// <summary>
		/// Called through the base class to fill Quesiti; each call appends the whole list again,
		/// so it must run once per instance or codes will repeat.
		/// </summary>
		protected override void InizializzaModello ()
		{
			// Posizione follows insertion order, so the first item gets 0 and the last context
			// item gets 28; inserting an item in the middle shifts every later position.
			int count= 0;
			// A single variable is reused for all 30 blocks. Each assignment of a new CQuesito
			// begins the next item after the previous one has been passed to Quesiti.Add.
			CQuesito quesito;
			// Codes are passed as strings and never checked for uniqueness here, so a copied block
			// must have its code changed by hand.
			quesito= new CQuesito("b.1.1");
			// count++ yields 0 here and leaves count at 1 for b.1.2. Every later position depends
			// on each block advancing this counter exactly once.
			quesito.Posizione= count++;
			quesito.Testo= "Diffusione organigramma aziendale";
			// funzione_cultura_organizzativa covers the eleven b.1.x items, at positions 0 to 10.
			// The dimension is not derived from the code, so each block sets it explicitly.
			quesito.Dimensione= EQuesTipoDimensione.funzione_cultura_organizzativa;
			// "indefinito" always scores 0, so an unanswered item never adds to a dimension total.
			quesito.AggiungiElementoRange("indefinito", 0);
			// The answer order is indefinito, sì, no in every item, so a given answer has the same
			// option index throughout the checklist.
			quesito.AggiungiElementoRange("sì", 0);
			// A "no" here means the organigram is not spread, which is the risk case, hence 1.
			quesito.AggiungiElementoRange("no", 1);
			// The item is added to the list before its back-reference to this model is set; both
			// steps are needed for every item.
			Quesiti.Add(quesito);
			// Without this back-reference the item would not know which checklist it belongs to.
			quesito.Modello= this;
			quesito= new CQuesito("b.1.2");
			quesito.Posizione= count++;
			// Existence of procedures is asked here and their spread to workers in b.1.3. Each
			// item is scored on its own: having procedures that are not spread scores 0 here and 1
			// on b.1.3.
			quesito.Testo= "Presenza di procedure aziendali";
			quesito.Dimensione= EQuesTipoDimensione.funzione_cultura_organizzativa;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.1.3");
			quesito.Posizione= count++;
			quesito.Testo= "Diffusione delle procedure aziendali tra i lavoratori";
			quesito.Dimensione= EQuesTipoDimensione.funzione_cultura_organizzativa;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.1.4");
			quesito.Posizione= count++;
			quesito.Testo= "Diffusione degli obiettivi aziendali ai lavoratori";
			quesito.Dimensione= EQuesTipoDimensione.funzione_cultura_organizzativa;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.1.5");
			quesito.Posizione= count++;
			// The stored text keeps its final period; it is used exactly as written.
			quesito.Testo= "Presenza di un sistema di gestione della sicurezza aziendale.";
			quesito.Dimensione= EQuesTipoDimensione.funzione_cultura_organizzativa;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.1.6");
			quesito.Posizione= count++;
			quesito.Testo= "Presenza di un sistema di comunicazione aziendale (bacheca, internet, busta paga, volantini,...)";
			quesito.Dimensione= EQuesTipoDimensione.funzione_cultura_organizzativa;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.1.7");
			quesito.Posizione= count++;
			// Meetings between managers and workers are protective, so their absence ("no") scores
			// 1.
			quesito.Testo= "Effettuazione riunioni / incontri tra dirigenti e lavoratori";
			quesito.Dimensione= EQuesTipoDimensione.funzione_cultura_organizzativa;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.1.8");
			quesito.Posizione= count++;
			quesito.Testo= "Presenza di un piano formativo per la crescita professionale dei lavoratori";
			quesito.Dimensione= EQuesTipoDimensione.funzione_cultura_organizzativa;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.1.9");
			quesito.Posizione= count++;
			quesito.Testo= "Presenza di momenti di comunicazione dell’azienda a tutto il personale";
			quesito.Dimensione= EQuesTipoDimensione.funzione_cultura_organizzativa;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.1.10");
			quesito.Posizione= count++;
			quesito.Testo= "Presenza di codice etico e/o di comportamento (esclusi codici disciplinari)";
			quesito.Dimensione= EQuesTipoDimensione.funzione_cultura_organizzativa;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.1.11");
			quesito.Posizione= count++;
			// Last organisational-culture item, at position 10. The next block opens the role
			// section.
			quesito.Testo= "Identificazione di un referente per l'ascolto e la gestione dei casi di disagio lavorativo (stress/mobbing,...)";
			quesito.Dimensione= EQuesTipoDimensione.funzione_cultura_organizzativa;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			// The role section starts here; codes restart their last number per section while
			// Posizione keeps counting, so "b.2.1" gets position 11.
			quesito= new CQuesito("b.2.1");
			quesito.Posizione= count++;
			quesito.Testo= "I lavoratori conoscono la linea gerarchica aziendale";
			// ruolo_in_organizzazione covers b.2.1 to b.2.4, at positions 11 to 14. The first two
			// score "no" as 1 and the last two score "sì" as 1.
			quesito.Dimensione= EQuesTipoDimensione.ruolo_in_organizzazione;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.2.2");
			quesito.Posizione= count++;
			quesito.Testo= "I ruoli sono chiaramente definiti";
			quesito.Dimensione= EQuesTipoDimensione.ruolo_in_organizzazione;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			// Scoring flips for negatively worded items: "sì" reports overlapping roles, so "sì"
			// scores 1 and "no" scores 0.
			quesito= new CQuesito("b.2.3");
			quesito.Posizione= count++;
			quesito.Testo= "Vi è una sovrapposizione di ruoli differenti sulle stesse persone (capo turno/preposto/responsabile qualità)";
			quesito.Dimensione= EQuesTipoDimensione.ruolo_in_organizzazione;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			// Also negatively worded: frequent contradictory instructions are the risk case, so
			// "sì" scores 1.
			quesito= new CQuesito("b.2.4");
			quesito.Posizione= count++;
			quesito.Testo= "Accade di frequente che i dirigenti / preposti forniscano informazioni contrastanti circa il lavoro da svolgere";
			quesito.Dimensione= EQuesTipoDimensione.ruolo_in_organizzazione;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.3.1");
			quesito.Posizione= count++;
			quesito.Testo= "Sono definiti i criteri per l’avanzamento di carriera";
			// evoluzione_carriera covers b.3.1 to b.3.3, at positions 15 to 17, and all three
			// score "no" as 1.
			quesito.Dimensione= EQuesTipoDimensione.evoluzione_carriera;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.3.2");
			quesito.Posizione= count++;
			quesito.Testo= "Esistono sistemi di valutazione dei dirigenti/capi in relazione alla corretta gestione del personale subordinato";
			quesito.Dimensione= EQuesTipoDimensione.evoluzione_carriera;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.3.3");
			quesito.Posizione= count++;
			quesito.Testo= "Esistono sistemi di verifica del raggiungimento degli obiettivi di sicurezza";
			// Last career item, at position 17. The item asks about checks on safety objectives
			// but is still filed under evoluzione_carriera.
			quesito.Dimensione= EQuesTipoDimensione.evoluzione_carriera;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			// Dependence on others' earlier work counts as a loss of autonomy, so "sì" scores 1.
			quesito= new CQuesito("b.4.1");
			quesito.Posizione= count++;
			quesito.Testo= "Il lavoro dipende da compiti precedentemente svolti da altri";
			// autonomia_decisionale covers b.4.1 to b.4.5, at positions 18 to 22, and mixes both
			// scoring directions.
			quesito.Dimensione= EQuesTipoDimensione.autonomia_decisionale;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.4.2");
			quesito.Posizione= count++;
			// Unlike b.4.1, this asks about autonomy directly, so its lack ("no") scores 1. Both
			// items can score 1 together for the same workplace.
			quesito.Testo= "I lavoratori hanno sufficiente autonomia per l'esecuzione dei compiti";
			quesito.Dimensione= EQuesTipoDimensione.autonomia_decisionale;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.4.3");
			quesito.Posizione= count++;
			quesito.Testo= "I lavoratori hanno a disposizione le informazioni sulle decisioni aziendali relative al gruppo di lavoro";
			quesito.Dimensione= EQuesTipoDimensione.autonomia_decisionale;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.4.4");
			quesito.Posizione= count++;
			// Tools for worker participation in decisions are protective, so their absence scores
			// 1.
			quesito.Testo= "Sono predisposti strumenti di partecipazione decisionale dei lavoratori alle scelte aziendali";
			quesito.Dimensione= EQuesTipoDimensione.autonomia_decisionale;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			// Rigid supervision is the risk case, so the usual scoring is reversed.
			quesito= new CQuesito("b.4.5");
			quesito.Posizione= count++;
			quesito.Testo= "Sono presenti rigidi protocolli di supervisione sul lavoro svolto";
			quesito.Dimensione= EQuesTipoDimensione.autonomia_decisionale;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.5.1");
			quesito.Posizione= count++;
			quesito.Testo= "Possibilità di comunicare con i dirigenti di grado superiore da parte dei lavoratori";
			// rapporti_interpersonali covers b.5.1 to b.5.3, at positions 23 to 25.
			quesito.Dimensione= EQuesTipoDimensione.rapporti_interpersonali;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.5.2");
			quesito.Posizione= count++;
			// Asks whether abusive or unlawful conduct is dealt with. A "no" means it goes
			// unmanaged and scores 1.
			quesito.Testo= "Vengono gestiti eventuali comportamenti prevaricatori o illeciti da parte dei superiori e dei colleghi.";
			quesito.Dimensione= EQuesTipoDimensione.rapporti_interpersonali;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			// Frequent reported conflicts are the risk case, so "sì" scores 1.
			quesito= new CQuesito("b.5.3");
			quesito.Posizione= count++;
			quesito.Testo= "Vi è la segnalazione frequente di conflitti / litigi";
			quesito.Dimensione= EQuesTipoDimensione.rapporti_interpersonali;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			// Home-work interface items all score "no" as 1, since each asks whether a support
			// exists.
			quesito= new CQuesito("b.6.1");
			quesito.Posizione= count++;
			quesito.Testo= "Possibilità di effettuare la pausa pasto in luogo adeguato / mensa aziendale";
			// interfaccia_casa_lavoro covers b.6.1 to b.6.4, at positions 26 to 29.
			quesito.Dimensione= EQuesTipoDimensione.interfaccia_casa_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.6.2");
			quesito.Posizione= count++;
			quesito.Testo= "Possibilità di orario flessibile";
			quesito.Dimensione= EQuesTipoDimensione.interfaccia_casa_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.6.3");
			quesito.Posizione= count++;
			// Reaching the workplace by public transport or a company shuttle counts as support.
			// Having neither is answered "no" and scores 1.
			quesito.Testo= "Possibilità di raggiungere il posto di lavoro con mezzi pubblici/navetta dell'impresa";
			quesito.Dimensione= EQuesTipoDimensione.interfaccia_casa_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("b.6.4");
			quesito.Posizione= count++;
			quesito.Testo= "Possibilità di svolgere lavoro part-time verticale/orizzontale";
			quesito.Dimensione= EQuesTipoDimensione.interfaccia_casa_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			// Final item, at position 29. When the method returns, this call has appended 30
			// items, and count ends at 30 before going out of scope.
			Quesiti.Add(quesito);
			quesito.Modello= this;
		}
	}
}
