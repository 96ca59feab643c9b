/*
 * Builds a fixed set of thirty yes/no items when the model is constructed, with codes running from
 * b.1.1 to b.6.3. Each item is a CQuesito that gets a text, a dimension and three labelled answer
 * values. InizializzaModello creates the items one after another and gives each the next value of
 * a running position counter. It registers each item's answers through AggiungiElementoRange, adds
 * the item to the inherited Quesiti collection and points its Modello back at this model. The
 * middle number of each code changes exactly where the dimension changes. On most items "no"
 * carries 1 and "sì" 0, five items reverse this, and "indefinito" carries 0 on every item.
 */
namespace DvrDesign.Core.Domain.Stress
{
/// <summary>
/// Adds no state of its own: it only fills the Quesiti collection it gets from
/// CQuestionarioModelloArea.
/// </summary>
public class CQuestionarioModelloContesto :
	CQuestionarioModelloArea
{
/// <summary>
/// The model is filled once, at construction. Because the method is virtual, a derived class's
/// override runs here in its place, before that class's own constructor body has run.
/// </summary>
public CQuestionarioModelloContesto()
{
	InizializzaModello();
}
/// <summary>
/// The items are added in a fixed order. The single variable quesito is reused for every block, so
/// each block must start with new CQuesito. Setting properties before the next new would instead
/// change the item that was already added.
/// </summary>
protected virtual void InizializzaModello()
{
	// posiz++ hands out the current value and then increments it. So b.1.1 gets 0, b.1.9 gets 8,
	// b.2.1 gets 9 and the last item, b.6.3, gets 29. Inserting or removing a block shifts the
	// position of every later item.
	int posiz = 0;
	CQuesito quesito = null;
	quesito = new CQuesito("b.1.1");
	quesito.Posizione = posiz++;
	quesito.Testo = "Presenza organigramma aziendale";
	quesito.Dimensione = EQuesTipoDimensione.funzione_cultura_organizzativa;
	// The answer labels are registered in the same order on every item in this model (indefinito,
	// sì, no). Only the number after each label differs from item to item.
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	// The item is added to the collection first and then given its back-reference to this model.
	// Both directions of the link are set before the next new replaces quesito.
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.1.2");
	quesito.Posizione = posiz++;
	quesito.Testo = "Presenza di procedure aziendali";
	quesito.Dimensione = EQuesTipoDimensione.funzione_cultura_organizzativa;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.1.3");
	quesito.Posizione = posiz++;
	quesito.Testo = "Diffusione delle procedure aziendali tra i lavoratori";
	quesito.Dimensione = EQuesTipoDimensione.funzione_cultura_organizzativa;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.1.4");
	quesito.Posizione = posiz++;
	quesito.Testo = "Presenza di obiettivi aziendali";
	quesito.Dimensione = EQuesTipoDimensione.funzione_cultura_organizzativa;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.1.5");
	quesito.Posizione = posiz++;
	quesito.Testo = "Diffusione degli obiettivi aziendali ai lavoratori";
	quesito.Dimensione = EQuesTipoDimensione.funzione_cultura_organizzativa;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.1.6");
	quesito.Posizione = posiz++;
	quesito.Testo = "Presenza di un sistema di comunicazione aziendale (bacheca, internet, busta paga, volantini...";
	quesito.Dimensione = EQuesTipoDimensione.funzione_cultura_organizzativa;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.1.7");
	quesito.Posizione = posiz++;
	quesito.Testo = "Effettuazione riunioni / incontri tra dirigenti e lavoratori";
	quesito.Dimensione = EQuesTipoDimensione.funzione_cultura_organizzativa;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.1.8");
	quesito.Posizione = posiz++;
	quesito.Testo = "Presenza di un piano formativo per lo sviluppo professionale dei lavoratori";
	quesito.Dimensione = EQuesTipoDimensione.funzione_cultura_organizzativa;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.1.9");
	quesito.Posizione = posiz++;
	quesito.Testo = "Presenza di momenti di comunicazione dell'azienda a tutto il personale";
	quesito.Dimensione = EQuesTipoDimensione.funzione_cultura_organizzativa;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	// The codes move to b.2 here and the dimension to ruolo_in_organizzazione. The position
	// counter keeps running across groups instead of restarting, so b.2.1 sits at 9.
	quesito = new CQuesito("b.2.1");
	quesito.Posizione = posiz++;
	quesito.Testo = "I lavoratori conoscono la linea gerarchica aziendale";
	quesito.Dimensione = EQuesTipoDimensione.ruolo_in_organizzazione;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.2.2");
	quesito.Posizione = posiz++;
	quesito.Testo = "I ruoli sono chiaramente definiti";
	quesito.Dimensione = EQuesTipoDimensione.ruolo_in_organizzazione;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.2.3");
	quesito.Posizione = posiz++;
	quesito.Testo = "Vi è una sovrapposizione di ruoli differenti sulle stesse persone (capo turno/preposto/responsabile qualità";
	quesito.Dimensione = EQuesTipoDimensione.ruolo_in_organizzazione;
	quesito.AggiungiElementoRange("indefinito", 0);
	// The numbers swap here: sì carries 1 and no carries 0, so on this item the affirmative answer
	// gets the higher value. b.2.4, b.3.2, b.4.2 and b.5.3 repeat this pattern.
	quesito.AggiungiElementoRange("sì", 1);
	quesito.AggiungiElementoRange("no", 0);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.2.4");
	quesito.Posizione = posiz++;
	quesito.Testo = "Accade di frequente che i dirigenti / preposti forniscano informazioni contrastanti circa il lavoro da svolgere";
	quesito.Dimensione = EQuesTipoDimensione.ruolo_in_organizzazione;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 1);
	quesito.AggiungiElementoRange("no", 0);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	// The b.3 group in the evoluzione_carriera dimension starts at position 13 and runs through
	// b.3.6 at 18.
	quesito = new CQuesito("b.3.1");
	quesito.Posizione = posiz++;
	quesito.Testo = "E' presente un piano di sviluppo professionale per tutti i lavoratori";
	quesito.Dimensione = EQuesTipoDimensione.evoluzione_carriera;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.3.2");
	quesito.Posizione = posiz++;
	quesito.Testo = "E' presente un piano di sviluppo professionale solo per i dirigenti";
	quesito.Dimensione = EQuesTipoDimensione.evoluzione_carriera;
	quesito.AggiungiElementoRange("indefinito", 0);
	// Like b.2.3, this item gives the higher value to sì.
	quesito.AggiungiElementoRange("sì", 1);
	quesito.AggiungiElementoRange("no", 0);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.3.3");
	quesito.Posizione = posiz++;
	quesito.Testo = "Sono definiti i criteri per l'avanzamento di carriera";
	quesito.Dimensione = EQuesTipoDimensione.evoluzione_carriera;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.3.4");
	quesito.Posizione = posiz++;
	quesito.Testo = "Esistono sistemi premianti in relazione al raggiungimento degli obiettivi di produzione";
	quesito.Dimensione = EQuesTipoDimensione.evoluzione_carriera;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.3.5");
	quesito.Posizione = posiz++;
	quesito.Testo = "Esistono sistemi premianti in relazione al raggiungimento degli obiettivi di sicurezza";
	quesito.Dimensione = EQuesTipoDimensione.evoluzione_carriera;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.3.6");
	quesito.Posizione = posiz++;
	quesito.Testo = "Esistono sistemi premianti in relazione alla corretta gestione del personale da parte dei dirigenti / capi";
	quesito.Dimensione = EQuesTipoDimensione.evoluzione_carriera;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	// The b.4 group in autonomia_decisionale takes positions 19 to 23.
	quesito = new CQuesito("b.4.1");
	quesito.Posizione = posiz++;
	quesito.Testo = "Il lavoratore può decidere l'ordine di esecuzione dei compiti";
	quesito.Dimensione = EQuesTipoDimensione.autonomia_decisionale;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.4.2");
	quesito.Posizione = posiz++;
	quesito.Testo = "Il lavoro dipende da compiti precedentemente svolti da altri";
	quesito.Dimensione = EQuesTipoDimensione.autonomia_decisionale;
	quesito.AggiungiElementoRange("indefinito", 0);
	// This is the only b.4 item where sì carries 1; the other four in the group give 1 to no.
	quesito.AggiungiElementoRange("sì", 1);
	quesito.AggiungiElementoRange("no", 0);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.4.3");
	quesito.Posizione = posiz++;
	quesito.Testo = "I lavoratori hanno sufficiente autonomia per l'esecuzione dei compiti";
	quesito.Dimensione = EQuesTipoDimensione.autonomia_decisionale;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.4.4");
	quesito.Posizione = posiz++;
	quesito.Testo = "I lavoratori hanno a disposizione le informazioni sulle decisioni aziendali";
	quesito.Dimensione = EQuesTipoDimensione.autonomia_decisionale;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.4.5");
	quesito.Posizione = posiz++;
	quesito.Testo = "Sono predisposti strumenti di partecipazione decisionale dei lavoratori alle scelte aziendali";
	quesito.Dimensione = EQuesTipoDimensione.autonomia_decisionale;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	// The b.5 group in rapporti_interpersonali takes positions 24 to 26.
	quesito = new CQuesito("b.5.1");
	quesito.Posizione = posiz++;
	quesito.Testo = "Possibilità di rivolgersi al dirigente superiore da parte dei lavoratori";
	quesito.Dimensione = EQuesTipoDimensione.rapporti_interpersonali;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.5.2");
	quesito.Posizione = posiz++;
	quesito.Testo = "Momenti di aggregazione con tutto il personale";
	quesito.Dimensione = EQuesTipoDimensione.rapporti_interpersonali;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.5.3");
	quesito.Posizione = posiz++;
	quesito.Testo = "Sono presenti rigidi protocolli di supervisione sul lavoro svolto";
	quesito.Dimensione = EQuesTipoDimensione.rapporti_interpersonali;
	quesito.AggiungiElementoRange("indefinito", 0);
	// Within b.5, this is the item with the reversed values, sì 1 and no 0.
	quesito.AggiungiElementoRange("sì", 1);
	quesito.AggiungiElementoRange("no", 0);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	// The b.6 group in interfaccia_casa_lavoro takes the last three positions, 27 to 29.
	quesito = new CQuesito("b.6.1");
	quesito.Posizione = posiz++;
	quesito.Testo = "Possibilità di effettuare la pausa pasto in luogo adeguato / mensa aziendale";
	quesito.Dimensione = EQuesTipoDimensione.interfaccia_casa_lavoro;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.6.2");
	quesito.Posizione = posiz++;
	quesito.Testo = "Possibilità di orario flessibile";
	quesito.Dimensione = EQuesTipoDimensione.interfaccia_casa_lavoro;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("b.6.3");
	quesito.Posizione = posiz++;
	quesito.Testo = "Possibilità di raggiungere il posto di lavoro con mezzi pubblici";
	quesito.Dimensione = EQuesTipoDimensione.interfaccia_casa_lavoro;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 1);
	// This is the last of the thirty items this method adds. It ends the b.6 group with no as the
	// answer valued 1.
	this.Quesiti.Add(quesito); quesito.Modello = this;
}
}
}
