/*
 * Builds the fixed work-content checklist of 36 items by overriding InizializzaModello and
 * appending each item to the inherited Quesiti list. Every block creates an item from its code and
 * takes the next Posizione from one shared local counter. It then sets the Italian text, one of
 * four dimensions (ambiente_attrezzature, pianificazione_compiti, carico_ritmo_lavoro,
 * orario_lavoro) and the scored answer options, then adds the item and links it back to this
 * model. The order of the blocks fixes both list order and positions. Of the 36 items, 26 score
 * "sì" as 1 and 10 score "no" as 1, and "indefinito" scores 0 in every item.
 */
using System.Data.SqlClient;

using NLog;
using DMSoft.ObjectRepository.Interf;


namespace DvrDesign.Core.Domain.Stress
{
	/// <summary>
	/// Fixed work-content checklist; most items here are worded as hazards, so "sì" usually scores
	/// 1, but positively worded items keep "no" as 1.
	/// </summary>
	public class CQuestionarioModelloContenutoIspesl : CQuestionarioModelloContenuto
	{
		/// <summary>
		/// Must run once per instance: repeated calls append duplicate items and keep positions
		/// growing from 0 again.
		/// </summary>
		protected override void InizializzaModello ()
		{
			// Positions run from 0 to 44 over the 45 content items, in the order they are added.
			int count= 0;
			// One variable is reused for every block. Reassigning it starts the next item, and the
			// previous item has already been passed to Quesiti.Add, so nothing is held back
			// between blocks.
			CQuesito quesito;
			// Each item is built from its code string. The "c." prefix and its section and item
			// numbers are only text: nothing here derives Dimensione or Posizione from them, so a
			// new block must set both by hand.
			quesito= new CQuesito("c.1.1");
			// Post-increment hands out the current value and then advances the counter. So c.1.1
			// gets 0, c.1.2 gets 1, and after 36 increments the last item, c.4.8, gets 35. Every
			// block must call count++ exactly once, or all later positions shift.
			quesito.Posizione= count++;
			// Hazard wording: exposure above the action value is the risk, so "sì" scores 1.
			quesito.Testo= "Esposizione al rumore superiore al secondo valore d'azione";
			// All 13 c.1.x items share ambiente_attrezzature and take positions 0 to 12. A block
			// added to this section has to repeat this value, since the code prefix does not
			// select it.
			quesito.Dimensione= EQuesTipoDimensione.ambiente_attrezzature;
			// Answers are added in the same order in every item: indefinito, then sì, then no. A
			// given answer therefore keeps one option index across the checklist. Each score is 0
			// or 1, so no item can contribute more than 1.
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			// Both this Add and the Modello assignment below must close every block. Leaving out
			// Add drops the item from the checklist, and leaving out the assignment leaves the
			// item without its model.
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.1.2");
			quesito.Posizione= count++;
			quesito.Testo= "Inadeguato confort acustico(ambiente non industriale)";
			quesito.Dimensione= EQuesTipoDimensione.ambiente_attrezzature;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.1.3");
			quesito.Posizione= count++;
			// Hazard wording again: a carcinogenic or chemical risk that is not negligible is the
			// risk case, so "sì" scores 1.
			quesito.Testo= "Rischio cancerogeno/chimico non irrilevante";
			quesito.Dimensione= EQuesTipoDimensione.ambiente_attrezzature;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			// Positively worded ("adequate microclimate"), so the scoring flips back and "no"
			// scores 1.
			quesito= new CQuesito("c.1.4");
			quesito.Posizione= count++;
			quesito.Testo= "Microclima adeguato";
			quesito.Dimensione= EQuesTipoDimensione.ambiente_attrezzature;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.1.5");
			quesito.Posizione= count++;
			// Also positively worded, like c.1.4: adequate lighting is protective, so answering
			// "no" is the risk case and scores 1.
			quesito.Testo= "Adeguato illuminamento con particolare riguardo alle attività ad elevato impegno visivo (VDT, lavori fini, ecc.)";
			quesito.Dimensione= EQuesTipoDimensione.ambiente_attrezzature;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.1.6");
			quesito.Posizione= count++;
			// Back to hazard wording: the presence of a manual load-handling risk scores 1 on
			// "sì".
			quesito.Testo= "Rischio movimentazione manuale dei carichi";
			quesito.Dimensione= EQuesTipoDimensione.ambiente_attrezzature;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			// Only item with a fourth answer: "non necessari" scores 0, so a workplace that needs
			// no protective equipment is not penalized like a "no".
			quesito= new CQuesito("c.1.7");
			quesito.Posizione= count++;
			quesito.Testo= "Disponibilità adeguati e confortevoli DPI";
			quesito.Dimensione= EQuesTipoDimensione.ambiente_attrezzature;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			// Added last, so existing indices of the other three answers stay the same as in every
			// other item.
			quesito.AggiungiElementoRange("non necessari", 0);
			// With four options, this item's "non necessari" sits at index 3. All other items stop
			// at index 2.
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.1.8");
			quesito.Posizione= count++;
			// Physical aggression and lone work are asked in one item with one set of options.
			// They share a single score of at most 1, and a "sì" for either counts once.
			quesito.Testo= "Lavoro a rischio di aggressione fisica/lavoro solitario";
			quesito.Dimensione= EQuesTipoDimensione.ambiente_attrezzature;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.1.9");
			quesito.Posizione= count++;
			// Clear and relevant safety signage is protective, so "no" scores 1.
			quesito.Testo= "Segnaletica di sicurezza chiara, immediata e pertinente ai rischi";
			quesito.Dimensione= EQuesTipoDimensione.ambiente_attrezzature;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.1.10");
			quesito.Posizione= count++;
			quesito.Testo= "Esposizione a vibrazione superiore al limite d’azione";
			quesito.Dimensione= EQuesTipoDimensione.ambiente_attrezzature;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.1.11");
			quesito.Posizione= count++;
			// Adequate maintenance of machines is protective, so the lack of it, "no", scores 1.
			quesito.Testo= "Adeguata manutenzione macchine ed attrezzature";
			quesito.Dimensione= EQuesTipoDimensione.ambiente_attrezzature;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.1.12");
			quesito.Posizione= count++;
			quesito.Testo= "Esposizione a radiazioni ionizzanti";
			quesito.Dimensione= EQuesTipoDimensione.ambiente_attrezzature;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.1.13");
			quesito.Posizione= count++;
			// Last of the 13 environment items, at position 12. The next block opens the
			// task-planning section at position 13.
			quesito.Testo= "Esposizione a rischio biologico";
			quesito.Dimensione= EQuesTipoDimensione.ambiente_attrezzature;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			// Task-planning section; interruptions are a hazard so "sì" scores 1, while adequacy
			// items like c.2.2 score "no" as 1.
			quesito= new CQuesito("c.2.1");
			quesito.Posizione= count++;
			quesito.Testo= "Il lavoro subisce frequenti interruzioni";
			// pianificazione_compiti covers the six c.2.x items, at positions 13 to 18.
			quesito.Dimensione= EQuesTipoDimensione.pianificazione_compiti;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.2.2");
			quesito.Posizione= count++;
			quesito.Testo= "Adeguatezza delle risorse strumentali necessarie allo svolgimento dei compiti";
			quesito.Dimensione= EQuesTipoDimensione.pianificazione_compiti;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.2.3");
			quesito.Posizione= count++;
			quesito.Testo= "E’ presente un lavoro caratterizzato da alta monotonia";
			quesito.Dimensione= EQuesTipoDimensione.pianificazione_compiti;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.2.4");
			quesito.Posizione= count++;
			// Having to carry out several tasks at once is the risk case, so "sì" scores 1.
			quesito.Testo= "Lo svolgimento della mansione richiede di eseguire più compiti contemporaneamente";
			quesito.Dimensione= EQuesTipoDimensione.pianificazione_compiti;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			// Clear task definition is protective, so "no" scores 1.
			quesito= new CQuesito("c.2.5");
			quesito.Posizione= count++;
			quesito.Testo= "Chiara definizione dei compiti";
			quesito.Dimensione= EQuesTipoDimensione.pianificazione_compiti;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.2.6");
			quesito.Posizione= count++;
			// Counterpart of c.2.2 for human rather than material resources, and scored the same
			// way: inadequacy ("no") scores 1.
			quesito.Testo= "Adeguatezza delle risorse umane necessarie allo svolgimento dei compiti";
			quesito.Dimensione= EQuesTipoDimensione.pianificazione_compiti;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			// Unlike the rest of the workload section, autonomy is protective, so here "no" scores
			// 1.
			quesito= new CQuesito("c.3.1");
			quesito.Posizione= count++;
			quesito.Testo= "I lavoratori hanno autonomia nell’esecuzione dei compiti";
			// carico_ritmo_lavoro covers the nine c.3.x items, at positions 19 to 27. Only c.3.1
			// scores "no" as 1 here.
			quesito.Dimensione= EQuesTipoDimensione.carico_ritmo_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.3.2");
			quesito.Posizione= count++;
			quesito.Testo= "Ci sono frequenti variazioni imprevedibili della quantità di lavoro";
			quesito.Dimensione= EQuesTipoDimensione.carico_ritmo_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.3.3");
			quesito.Posizione= count++;
			// Long periods without tasks count as a hazard too, so underload scores 1 on "sì" just
			// as the overload items do.
			quesito.Testo= "Vi è assenza di compiti per lunghi periodi nel turno lavorativo";
			quesito.Dimensione= EQuesTipoDimensione.carico_ritmo_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.3.4");
			quesito.Posizione= count++;
			quesito.Testo= "E’ presente un lavoro caratterizzato da alta ripetitività";
			quesito.Dimensione= EQuesTipoDimensione.carico_ritmo_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.3.5");
			quesito.Posizione= count++;
			quesito.Testo= "Il ritmo lavorativo per l’esecuzione del compito è prefissato";
			quesito.Dimensione= EQuesTipoDimensione.carico_ritmo_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.3.6");
			quesito.Posizione= count++;
			// The sentence is itself a negation ("cannot act on the machine's pace"). A "sì"
			// confirms the hazard and scores 1, even though the text contains "non".
			quesito.Testo= "Il lavoratore non può agire sul ritmo della macchina";
			quesito.Dimensione= EQuesTipoDimensione.carico_ritmo_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.3.7");
			quesito.Posizione= count++;
			quesito.Testo= "I lavoratori devono prendere decisioni rapide";
			quesito.Dimensione= EQuesTipoDimensione.carico_ritmo_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.3.8");
			quesito.Posizione= count++;
			quesito.Testo= "Lavoro con utilizzo di macchine ed attrezzature ad alto rischio";
			quesito.Dimensione= EQuesTipoDimensione.carico_ritmo_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.3.9");
			quesito.Posizione= count++;
			// Last workload item, at position 27. The following block switches the dimension for
			// the working-hours section.
			quesito.Testo= "Lavoro con elevata responsabilità per terzi, impianti e produzione";
			quesito.Dimensione= EQuesTipoDimensione.carico_ritmo_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.4.1");
			quesito.Posizione= count++;
			// The 8-hour threshold exists only in the text. Nothing here checks hours: the score
			// comes solely from the sì/no answer.
			quesito.Testo= "E’ presente regolarmente un orario lavorativo superiore alle 8 ore";
			// orario_lavoro covers the eight c.4.x items, at positions 28 to 35. Only c.4.5
			// reverses the scoring.
			quesito.Dimensione= EQuesTipoDimensione.orario_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.4.2");
			quesito.Posizione= count++;
			// Habitual overtime is the risk case, so "sì" scores 1.
			quesito.Testo= "Viene abitualmente svolto lavoro straordinario";
			quesito.Dimensione= EQuesTipoDimensione.orario_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			// The item text keeps its question mark; it is shown as stored.
			quesito= new CQuesito("c.4.3");
			quesito.Posizione= count++;
			quesito.Testo= "E’ presente orario di lavoro rigido (non flessibile)?";
			quesito.Dimensione= EQuesTipoDimensione.orario_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.4.4");
			quesito.Posizione= count++;
			quesito.Testo= "La programmazione dell'orario varia frequentemente";
			quesito.Dimensione= EQuesTipoDimensione.orario_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			// Clearly defined breaks are protective, so "no" scores 1, unlike the other
			// working-hours items.
			quesito= new CQuesito("c.4.5");
			quesito.Posizione= count++;
			quesito.Testo= "Le pause di lavoro sono chiaramente definite";
			quesito.Dimensione= EQuesTipoDimensione.orario_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 0);
			quesito.AggiungiElementoRange("no", 1);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.4.6");
			quesito.Posizione= count++;
			// Shift work as such scores 1 on "sì", separately from the night-shift items that
			// follow. A plant running night rotations can therefore score on c.4.6, c.4.7 and
			// c.4.8.
			quesito.Testo= "E’ presente il lavoro a turni";
			quesito.Dimensione= EQuesTipoDimensione.orario_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			// c.4.7 and c.4.8 both ask about night shifts, so a plant with night rotation can
			// score 1 on each.
			quesito= new CQuesito("c.4.7");
			quesito.Posizione= count++;
			quesito.Testo= "E' abituale il lavoro a turni notturni";
			quesito.Dimensione= EQuesTipoDimensione.orario_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			Quesiti.Add(quesito);
			quesito.Modello= this;
			quesito= new CQuesito("c.4.8");
			quesito.Posizione= count++;
			quesito.Testo= "E' presente il turno notturno fisso o a rotazione";
			quesito.Dimensione= EQuesTipoDimensione.orario_lavoro;
			quesito.AggiungiElementoRange("indefinito", 0);
			quesito.AggiungiElementoRange("sì", 1);
			quesito.AggiungiElementoRange("no", 0);
			// Final item. When the method returns, this call has appended 36 items with positions
			// 0 to 35, and count is left at 36 and then discarded.
			Quesiti.Add(quesito);
			quesito.Modello= this;
		}
	}
}
