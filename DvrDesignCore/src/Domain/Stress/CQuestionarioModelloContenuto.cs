/*
 * Builds a fixed stress-assessment questionnaire model of 32 questions as soon as an instance is
 * constructed. The constructor runs InizializzaModello, which creates each CQuesito with a code, a
 * running position, an Italian prompt and a dimension. It gives each one labelled answer options
 * that each carry the number 0 or 1, appends it to the inherited Quesiti collection and points its
 * Modello back at this instance. Questions fall into four dimensions, and the middle digit of each
 * code follows its group. In every question the option describing the unfavourable condition
 * carries 1, and every other option carries 0.
 */
namespace DvrDesign.Core.Domain.Stress
{
    /// <summary>
    /// Holds no state of its own. Everything it builds goes into the inherited Quesiti collection
    /// and into the questions themselves, so a new instance already carries the complete list
    /// without any further call.
    /// </summary>
    public class CQuestionarioModelloContenuto : CQuestionarioModelloArea
    {
        /// <summary>
        /// InizializzaModello is virtual and called from here, so an override in a derived class
        /// runs before that class's own constructor body and cannot rely on fields that body sets.
        /// It also runs after the base constructor, which has to leave Quesiti ready to accept
        /// items.
        /// </summary>
        public CQuestionarioModelloContenuto()
        {
            InizializzaModello();
        }
        
        //Il codice di ogni quesito dovrà esser univoco x ogni modello.
        protected virtual void InizializzaModello()
        {
            // idx supplies Posizione in creation order, so a question's position is its place in
            // this method's sequence and is not taken from its code. Moving a block renumbers
            // every question after it. With 32 questions, positions run from 0 to 31.
            int idx = 0;
            // Every block repeats the same steps: create, set position, text and dimension, add
            // options, append to Quesiti, set Modello. The local q is reused, but each assignment
            // makes a new object, and the previous one is already held by Quesiti.
            CQuesito q = new CQuesito("c.1.1");
            // Post-increment means this first question takes position 0 and idx becomes 1, so the
            // next question takes 1.
            q.Posizione = idx++;
            q.Testo = "Esposizione al rumore superiore al secondo valore d'azione";
            // Dimensione and the group digit in the code are set separately, and nothing here
            // derives one from the other. A new question needs both kept consistent by hand.
            q.Dimensione = EQuesTipoDimensione.ambiente_attrezzature;
            // Options are added in the order indefinito, sì, no. indefinito carries 0 in every
            // question, so leaving an item undetermined gives it the same number as the favourable
            // answer. This prompt names a risk (noise above the second action value), so sì gets 1
            // and no gets 0.
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            // Each Add follows directly after this question's idx increment, so insertion order
            // and positions advance together.
            Quesiti.Add(q);
            // Back-reference so a question can reach the model that owns it; every block sets it
            // after the question is already in Quesiti.
            q.Modello = this;

            q = new CQuesito("c.1.2");
            q.Posizione = idx++;
            q.Testo = "Inadeguato confort acustico(ambiente non industriale)";
            q.Dimensione = EQuesTipoDimensione.ambiente_attrezzature;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.1.3");
            q.Posizione = idx++;
            q.Testo = "Rischio chimico";
            q.Dimensione = EQuesTipoDimensione.ambiente_attrezzature;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.1.4");
            q.Posizione = idx++;
            // This prompt is worded in the favourable sense, so the numbers flip. Answering no to
            // adequate microclimate yields 1, while sì yields 0, the same as indefinito.
            q.Testo = "Microclima adeguato";
            q.Dimensione = EQuesTipoDimensione.ambiente_attrezzature;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 0);
            q.AggiungiElementoRange("no", 1);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.1.5");
            q.Posizione = idx++;
            q.Testo = "Adeguata illuminazione";
            q.Dimensione = EQuesTipoDimensione.ambiente_attrezzature;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 0);
            q.AggiungiElementoRange("no", 1);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.1.6");
            q.Posizione = idx++;
            q.Testo = "Inadeguata movimentazione dei carichi";
            q.Dimensione = EQuesTipoDimensione.ambiente_attrezzature;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.1.7");
            q.Posizione = idx++;
            q.Testo = "Disponibilità DPI";
            q.Dimensione = EQuesTipoDimensione.ambiente_attrezzature;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 0);
            q.AggiungiElementoRange("no", 1);
            // c.1.7 is the only question with a fourth option. non necessari carries 0, so saying
            // protective equipment is not needed counts the same as having it, and only no yields
            // 1.
            q.AggiungiElementoRange("non necessari", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.1.8");
            q.Posizione = idx++;
            q.Testo = "Lavoro a rischio di aggressione fisica";
            q.Dimensione = EQuesTipoDimensione.ambiente_attrezzature;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.1.9");
            q.Posizione = idx++;
            q.Testo = "Cartellonistica chiara e immediata";
            q.Dimensione = EQuesTipoDimensione.ambiente_attrezzature;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 0);
            q.AggiungiElementoRange("no", 1);
            Quesiti.Add(q);
            q.Modello = this;

            // The code strings are labels only, and the order comes from idx. So c.1.10 sits after
            // c.1.9 at position 9, and c.1.11 closes the first group at position 10.
            q = new CQuesito("c.1.10");
            q.Posizione = idx++;
            q.Testo = "Esposizione a vibrazione superiore al limite d'azione";
            q.Dimensione = EQuesTipoDimensione.ambiente_attrezzature;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.1.11");
            q.Posizione = idx++;
            q.Testo = "Adeguata manutenzione macchine ed attrezzature";
            q.Dimensione = EQuesTipoDimensione.ambiente_attrezzature;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 0);
            q.AggiungiElementoRange("no", 1);
            Quesiti.Add(q);
            q.Modello = this;

            // Second group, pianificazione_compiti, with codes c.2.1 to c.2.5. Positions continue
            // from 11 because idx is never reset between groups.
            q = new CQuesito("c.2.1");
            q.Posizione = idx++;
            q.Testo = "Il lavoro subisce frequenti interruzioni";
            q.Dimensione = EQuesTipoDimensione.pianificazione_compiti;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            // c.2.2 and c.2.5 ask whether tasks are clearly defined, a favourable condition, so no
            // carries 1. The other three questions in this group describe a burden and give 1 to
            // sì.
            q = new CQuesito("c.2.2");
            q.Posizione = idx++;
            q.Testo = "La mansione del lavoratore è chiaramente definita";
            q.Dimensione = EQuesTipoDimensione.pianificazione_compiti;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 0);
            q.AggiungiElementoRange("no", 1);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.2.3");
            q.Posizione = idx++;
            q.Testo = "E' presente un lavoro caratterizzato da alta monotonia";
            q.Dimensione = EQuesTipoDimensione.pianificazione_compiti;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.2.4");
            q.Posizione = idx++;
            q.Testo = "Lo svolgimento della mansione richiede di eseguire più compiti contemporaneamente";
            q.Dimensione = EQuesTipoDimensione.pianificazione_compiti;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.2.5");
            q.Posizione = idx++;
            q.Testo = "Definizione dei compiti";
            q.Dimensione = EQuesTipoDimensione.pianificazione_compiti;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 0);
            q.AggiungiElementoRange("no", 1);
            Quesiti.Add(q);
            q.Modello = this;

            // Third group, carico_ritmo_lavoro, with codes c.3.1 to c.3.8 at positions 16 to 23.
            // c.3.1 asks about autonomy, the only favourable wording in this group, so no gets 1.
            // The remaining seven give 1 to sì.
            q = new CQuesito("c.3.1");
            q.Posizione = idx++;
            q.Testo = "I lavoratori hanno autonomia nella ripartizione dei carichi di lavoro";
            q.Dimensione = EQuesTipoDimensione.carico_ritmo_lavoro;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 0);
            q.AggiungiElementoRange("no", 1);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.3.2");
            q.Posizione = idx++;
            q.Testo = "Ci sono variazioni imprevedibili della quantità di lavoro";
            q.Dimensione = EQuesTipoDimensione.carico_ritmo_lavoro;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.3.3");
            q.Posizione = idx++;
            q.Testo = "Vi è assenza di compiti per lunghi periodi nel turno lavorativo";
            q.Dimensione = EQuesTipoDimensione.carico_ritmo_lavoro;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.3.4");
            q.Posizione = idx++;
            q.Testo = "E’ presente un lavoro caratterizzato da alta ripetitività";
            q.Dimensione = EQuesTipoDimensione.carico_ritmo_lavoro;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.3.5");
            q.Posizione = idx++;
            q.Testo = "Il ritmo lavorativo per l’esecuzione del compito, è prefissato";
            q.Dimensione = EQuesTipoDimensione.carico_ritmo_lavoro;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.3.6");
            q.Posizione = idx++;
            q.Testo = "Il ritmo di lavoro è determinato dalla macchina";
            q.Dimensione = EQuesTipoDimensione.carico_ritmo_lavoro;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.3.7");
            q.Posizione = idx++;
            q.Testo = "Il lavoratore non può agire sul ritmo della macchina";
            q.Dimensione = EQuesTipoDimensione.carico_ritmo_lavoro;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.3.8");
            q.Posizione = idx++;
            q.Testo = "I lavoratori devono prendere decisioni rapide";
            q.Dimensione = EQuesTipoDimensione.carico_ritmo_lavoro;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            // Fourth group, orario_lavoro, with codes c.4.1 to c.4.8 at positions 24 to 31. Every
            // prompt here describes a burden, so sì carries 1 and no carries 0 throughout the
            // group.
            q = new CQuesito("c.4.1");
            q.Posizione = idx++;
            q.Testo = "E’ presente regolarmente un orario lavorativo superiore alle 8 ore";
            q.Dimensione = EQuesTipoDimensione.orario_lavoro;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.4.2");
            q.Posizione = idx++;
            q.Testo = "Viene abitualmente svolto lavoro straordinario";
            q.Dimensione = EQuesTipoDimensione.orario_lavoro;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.4.3");
            q.Posizione = idx++;
            q.Testo = "E’ presente orario di lavoro rigido (non flessibile)?";
            q.Dimensione = EQuesTipoDimensione.orario_lavoro;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.4.4");
            q.Posizione = idx++;
            q.Testo = "La programmazione dell’orario varia frequentemente";
            q.Dimensione = EQuesTipoDimensione.orario_lavoro;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.4.5");
            q.Posizione = idx++;
            q.Testo = "Le pause di lavoro non sono chiaramente definite";
            q.Dimensione = EQuesTipoDimensione.orario_lavoro;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.4.6");
            q.Posizione = idx++;
            q.Testo = "E’ presente il lavoro a turni";
            q.Dimensione = EQuesTipoDimensione.orario_lavoro;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("c.4.7");
            q.Posizione = idx++;
            q.Testo = "E’ sempre presente il lavoro a turni notturni";
            q.Dimensione = EQuesTipoDimensione.orario_lavoro;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            // Last question of the method: idx hands it position 31 and ends at 32, matching the
            // total number of questions created. A question added after this block would continue
            // from 32 without further changes.
            q = new CQuesito("c.4.8");
            q.Posizione = idx++;
            q.Testo = "E’ presente il turno notturno fisso o a rotazione";
            q.Dimensione = EQuesTipoDimensione.orario_lavoro;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 1);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            // Once this back-reference is set, the list is complete; the method appends nothing
            // after this point.
            q.Modello = this;
        }
    }
}
