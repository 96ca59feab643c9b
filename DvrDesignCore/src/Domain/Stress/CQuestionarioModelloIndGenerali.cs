/*
 * Builds eleven items in the aziendali dimension, coded a.1.1 to a.1.11, when the model is
 * constructed. Each CQuesito gets the next position from a counter starting at 0, a text, and its
 * labelled answer values through AggiungiElementoRange. It is then added to the inherited Quesiti
 * collection and linked back through Modello. Items a.1.1 to a.1.8 use a trend scale where
 * diminuito scores 0, inalterato 1 and aumentato 2. Items a.1.9 to a.1.11 use sì and no instead.
 */
namespace DvrDesign.Core.Domain.Stress
{
public class CQuestionarioModelloIndGenerali :
	CQuestionarioModelloArea
{
public CQuestionarioModelloIndGenerali()
{
	// The model is filled once, during construction. Since the method is virtual, an override in a
	// derived class is what runs here.
	InizializzaModello();
}
protected virtual void InizializzaModello()
{
	// Positions run from 0 to 10: a.1.1 gets 0, a.1.2 gets 1 and a.1.11 gets 10. Adding an item in
	// the middle shifts every later position by one.
	int posiz = 0;
	// The one variable is reused for every item, so each block must begin with new CQuesito before
	// its properties are set.
	CQuesito quesito = null;
	quesito = new CQuesito("a.1.1");
	quesito.Posizione = posiz++;
	quesito.Testo = "Indici infortunistici";
	quesito.Dimensione = EQuesTipoDimensione.aziendali;
	quesito.AggiungiElementoRange("indefinito", 0);
	// The label assente appears only on a.1.1, a.1.6, a.1.7 and a.1.8. It is inserted between
	// indefinito and diminuito and scores 0, like diminuito.
	quesito.AggiungiElementoRange("assente", 0);
	quesito.AggiungiElementoRange("diminuito", 0);
	quesito.AggiungiElementoRange("inalterato", 1);
	quesito.AggiungiElementoRange("aumentato", 2);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("a.1.2");
	quesito.Posizione = posiz++;
	// The text embeds a CR LF pair that splits it into a heading and a note in parentheses. a.1.3
	// does the same.
	quesito.Testo = "Assenteismo\r\n(rapporto % tra le ore di assenza e le ore lavorabili)";
	quesito.Dimensione = EQuesTipoDimensione.aziendali;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("diminuito", 0);
	quesito.AggiungiElementoRange("inalterato", 1);
	quesito.AggiungiElementoRange("aumentato", 2);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("a.1.3");
	quesito.Posizione = posiz++;
	quesito.Testo = "Assenza per malattia\r\n(non maternità, allattamento, congedo matrimoniale)";
	quesito.Dimensione = EQuesTipoDimensione.aziendali;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("diminuito", 0);
	quesito.AggiungiElementoRange("inalterato", 1);
	quesito.AggiungiElementoRange("aumentato", 2);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("a.1.4");
	quesito.Posizione = posiz++;
	quesito.Testo = "% ferie non godute";
	quesito.Dimensione = EQuesTipoDimensione.aziendali;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("diminuito", 0);
	quesito.AggiungiElementoRange("inalterato", 1);
	quesito.AggiungiElementoRange("aumentato", 2);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("a.1.5");
	quesito.Posizione = posiz++;
	quesito.Testo = "% rotazione del personale non programmata";
	quesito.Dimensione = EQuesTipoDimensione.aziendali;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("diminuito", 0);
	quesito.AggiungiElementoRange("inalterato", 1);
	quesito.AggiungiElementoRange("aumentato", 2);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("a.1.6");
	quesito.Posizione = posiz++;
	quesito.Testo = "Cessazione rapporti di lavoro / turnover";
	quesito.Dimensione = EQuesTipoDimensione.aziendali;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("assente", 0);
	quesito.AggiungiElementoRange("diminuito", 0);
	quesito.AggiungiElementoRange("inalterato", 1);
	quesito.AggiungiElementoRange("aumentato", 2);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("a.1.7");
	quesito.Posizione = posiz++;
	quesito.Testo = "Procedimenti / sanzioni disciplinari";
	quesito.Dimensione = EQuesTipoDimensione.aziendali;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("assente", 0);
	quesito.AggiungiElementoRange("diminuito", 0);
	quesito.AggiungiElementoRange("inalterato", 1);
	quesito.AggiungiElementoRange("aumentato", 2);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("a.1.8");
	quesito.Posizione = posiz++;
	quesito.Testo = "Richieste visite med. straordinarie medico competente";
	quesito.Dimensione = EQuesTipoDimensione.aziendali;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("assente", 0);
	quesito.AggiungiElementoRange("diminuito", 0);
	quesito.AggiungiElementoRange("inalterato", 1);
	quesito.AggiungiElementoRange("aumentato", 2);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("a.1.9");
	quesito.Posizione = posiz++;
	quesito.Testo = "Segnalazioni scritte medico competente di condizioni stress al lavoro";
	quesito.Dimensione = EQuesTipoDimensione.aziendali;
	quesito.AggiungiElementoRange("indefinito", 0);
	// On this item and on a.1.10, sì carries 2, the same top value as aumentato on the trend
	// items, while no carries 0.
	quesito.AggiungiElementoRange("sì", 2);
	quesito.AggiungiElementoRange("no", 0);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("a.1.10");
	quesito.Posizione = posiz++;
	quesito.Testo = "Istanze giudiziarie per licenziamento / demansionamento";
	quesito.Dimensione = EQuesTipoDimensione.aziendali;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 2);
	quesito.AggiungiElementoRange("no", 0);
	this.Quesiti.Add(quesito); quesito.Modello = this;
	quesito = new CQuesito("a.1.11");
	quesito.Posizione = posiz++;
	quesito.Testo = "Istanze giudiziarie per molestie morali / sessuali";
	quesito.Dimensione = EQuesTipoDimensione.aziendali;
	quesito.AggiungiElementoRange("indefinito", 0);
	quesito.AggiungiElementoRange("sì", 0);
	quesito.AggiungiElementoRange("no", 0);
	// This is the last item added; it takes position 10 from the counter and is linked back to
	// this model like the others.
	this.Quesiti.Add(quesito); quesito.Modello = this;
}
}
}
