/*
 * Builds the item list for a Karasek model job stress questionnaire, then scores completed
 * questionnaires and groups the scores. The constructor fills the inherited Quesiti list with
 * coded items, each with a dimension tag and labelled answer values. The scoring methods look
 * answers up by those codes and sum them, reversing some items as 5 minus the answer and scaling
 * some sums, to get decision latitude, job demand and social support. EstraiDistibuzione runs the
 * three scores over a set of questionnaires and passes them to the nested CKarasekDistrubuzione.
 * That class places each score below, at or above a median supplied by the caller, or as undefined
 * when it is null. It keeps counters per axis, per JD–DL pair and per JD–DL–SS triple, and its
 * queries add up the counter cells picked by combinations of flag values to give counts,
 * percentages and a 2×3 strain matrix.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;

//effettua calcoli, riempimento per modello di valutazione stress

namespace DvrDesign.Core.Domain.Stress
{
    // Begin Class: CQuestionarioModelloKarasek
    public class CQuestionarioModelloKarasek : CQuestionarioModello
    {
        /// <summary>
        /// The item list is filled during construction, so every instance already holds all items
        /// before any scoring call.
        /// </summary>
        public CQuestionarioModelloKarasek() { InizializzaModello(); }

        #region metodi

        /// <summary>
        /// Appends the items in a fixed order. The codes given to each CQuesito are the keys that
        /// the scoring methods below pass to GetRispostaByCodice, so changing a code here without
        /// changing it there breaks the lookup.
        /// </summary>
        private void InizializzaModello()
        {
            // Running counter for Posizione: the post-increment gives the first item 0 and each
            // later item the next integer, so positions follow insertion order with no gaps.
            int i = 0;

            #region domandeAperte

            // Each item is built the same way: code, position, text, a dimension tag, then
            // label/value pairs for its answers, and finally it is added to Quesiti and linked
            // back to this model.
            CQuesito q = new CQuesito("3");
            q.Posizione = i++;
            q.Testo = "Il mio lavoro richiede che impari cose nuove";
            q.Dimensione = EQuesTipoDimensione.SD;
            // Every item starts with an "indefinito" answer worth 0; the real agreement answers
            // run from 1 to 4, so 0 sits below the scale.
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            // Links the item back to its owning model after it has been added to the inherited
            // list.
            q.Modello = this;



            q = new CQuesito("4");
            q.Posizione = i++;
            q.Testo = "Il mio lavoro prevede di ripetere parecchie volte le stesse operazioni";
            // The _invertito tag marks a reversed item, but the reversal used in the scores is
            // done by hand in SkillDiscretion as 5 minus the answer, not by reading this tag.
            q.Dimensione = EQuesTipoDimensione.SD_invertito;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;


            q = new CQuesito("5");
            q.Posizione = i++;
            q.Testo = "Nel mio lavoro bisogna saper trovare nuove soluzioni a sempre nuovi problemi";
            q.Dimensione = EQuesTipoDimensione.SD;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;


            q = new CQuesito("6");
            q.Posizione = i++;
            q.Testo = "Il mio lavoro mi permette di prendere molte decisioni in autonomia";
            q.Dimensione = EQuesTipoDimensione.DA;
            // Tagged DA; DecisionAuthority reads this code together with 8 and 10.
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("7");
            q.Posizione = i++;
            q.Testo = "Il mio lavoro richiede un alto livello di competenza";
            q.Dimensione = EQuesTipoDimensione.SD;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("8");
            q.Posizione = i++;
            q.Testo = "Ho poca libertà di decidere come fare il mio lavoro";
            // Reversed counterpart inside the DA group; DecisionAuthority turns an answer a into 5
            // - a, so 1 counts as 4 and 4 counts as 1.
            q.Dimensione = EQuesTipoDimensione.DA_invertito;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("9");
            q.Posizione = i++;
            q.Testo = "Il mio lavoro prevede che mi occupi di cose diverse";
            q.Dimensione = EQuesTipoDimensione.SD;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("10");
            q.Posizione = i++;
            q.Testo = "Nell'organizzazione del mio lavoro ho voce in capitolo";
            q.Dimensione = EQuesTipoDimensione.DA;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("11");
            q.Posizione = i++;
            q.Testo = "Questo lavoro mi permette di sviluppare le mie abiità";
            q.Dimensione = EQuesTipoDimensione.SD;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("12");
            q.Posizione = i++;
            // Unlike the agreement items, these values are not 1..n ordinals: each band gets a
            // value that lies inside the band it labels (for example 8 for "da 6 a 10"), so any
            // sum over this item grows with the size of the group.
            q.Dimensione = EQuesTipoDimensione.macro_level_autority;
            q.Testo = "Quante persone fanno parte del suo gruppo di lavoro"; //macro_level_autority
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("lavoro da solo", 1);
            q.AggiungiElementoRange("da 2 a 5", 3);
            q.AggiungiElementoRange("da 6 a 10", 8);
            q.AggiungiElementoRange("da 11 a 20", 15);
            q.AggiungiElementoRange("oltre 20", 30);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("13a");
            q.Posizione = i++;
            q.Testo = "Ho influenza sulledecisioni prese dal mio gruppo di lavoro";
            // Items 13a, 13b and 14 share this group tag; none of the score methods here reads
            // their codes.
            q.Dimensione = EQuesTipoDimensione.decision_latitude_group;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("13b");
            q.Posizione = i++;
            q.Testo = "Il mio gruppo di lavoro prende decisioni in modo democratico";
            q.Dimensione = EQuesTipoDimensione.decision_latitude_group;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("14");
            q.Posizione = i++;
            q.Testo = "Ho qualche possibilità di contare nelle scelte di gestione del mio ente o azienda";
            q.Dimensione = EQuesTipoDimensione.decision_latitude_group;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("15");
            q.Posizione = i++;
            q.Testo = "Uno dei miei compiti è quello di supervisionare il lavoro svolto da altre persone";
            q.Dimensione = EQuesTipoDimensione.decision_latitude_formal;
            q.AggiungiElementoRange("indefinito", 0);
            // An ordinal 1..5 scale over the number of people supervised, not the agreement scale
            // used elsewhere.
            q.AggiungiElementoRange("no", 1);
            q.AggiungiElementoRange("da 1 a 4 persone", 2);
            q.AggiungiElementoRange("da 5 a 10 ", 3);
            q.AggiungiElementoRange("da 11 a 20 ", 4);
            q.AggiungiElementoRange("oltre 20 ", 5);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("16");
            q.Posizione = i++;
            q.Testo = "Faccio parte di un sindacato o associazione di lavoratori";
            q.Dimensione = EQuesTipoDimensione.indefinito;
            q.AggiungiElementoRange("indefinito", 0);
            // "sì" is added before "no" and carries the higher value, 5 against 1, so the answer
            // order does not match value order here.
            q.AggiungiElementoRange("sì", 5);
            q.AggiungiElementoRange("no", 1);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("17");
            q.Posizione = i++;
            // Items 17 and 18 only apply when item 16 is answered yes, but they are always added;
            // nothing in this class skips them.
            q.Testo = "Se sì: il mio sindacato/associazione è influente nelle scelte di gestione del mio ente o azienda?";
            q.Dimensione = EQuesTipoDimensione.indefinito;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("18");
            q.Posizione = i++;
            q.Testo = "Se sì: ho influenza sulle iniziative del sindacato/associazione a cui appartengo?";
            q.Dimensione = EQuesTipoDimensione.indefinito;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("19");
            q.Posizione = i++;
            q.Testo = "Il mio lavoro richiede di fare le cose molto velocemente";
            // Tagged psy_JD; PsyD sums this code with 20, 22, 26, 27, 28, 29, 32 and the reversed
            // 23.
            q.Dimensione = EQuesTipoDimensione.psy_JD;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("20");
            q.Posizione = i++;
            q.Testo = "Il mio lavoro mi impegna molto a livello fisico e mentale";
            q.Dimensione = EQuesTipoDimensione.psy_JD;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("21");
            q.Posizione = i++;
            q.Testo = "Il mio lavoro richiede intenso sforzo fisico";
            // Physical exertion items (21, 24, 25) and the posture items tagged Phy_JD (30, 31)
            // are summed together in PhyD.
            q.Dimensione = EQuesTipoDimensione.Phy_JD_exertion;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("22");
            q.Posizione = i++;
            q.Testo = "Mi è richiesto un lavoro eccessivo";
            q.Dimensione = EQuesTipoDimensione.psy_JD;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("23");
            q.Posizione = i++;
            q.Testo = "Ho tempo sufficiente per fare il mio lavoro";
            // Agreeing that there is enough time means low demand, so PsyD counts this answer as 5
            // minus its value.
            q.Dimensione = EQuesTipoDimensione.psy_JD_invertito;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("24");
            q.Posizione = i++;
            q.Testo = "Sul lavoro devo spesso spostare o sollevare carichi motlo pesanti";
            q.Dimensione = EQuesTipoDimensione.Phy_JD_exertion;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("25");
            q.Posizione = i++;
            q.Testo = "Il mio lavoro richiede un'attività fisica rapida e costante";
            q.Dimensione = EQuesTipoDimensione.Phy_JD_exertion;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("26");
            q.Posizione = i++;
            q.Testo = "Durante il lavoro sono sottoposto a richieste tra loro contrastanti";
            q.Dimensione = EQuesTipoDimensione.psy_JD;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("27");
            q.Posizione = i++;
            q.Testo = "Il mio lavoro richiede lunghi periodi di intensa concentrazione sul compito";
            q.Dimensione = EQuesTipoDimensione.psy_JD;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("28");
            q.Posizione = i++;
            q.Testo = "I miei compiti vengono spesso interrotti prima di essere completati, e devo riconsiderarli successivamente";
            q.Dimensione = EQuesTipoDimensione.psy_JD;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("29");
            q.Posizione = i++;
            q.Testo = "Il mio lavoro è frenetico";
            q.Dimensione = EQuesTipoDimensione.psy_JD;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("30");
            q.Posizione = i++;
            q.Testo = "Mi è spesso richiesto di lavorare per lunghi periodi con il corpo in posizioni scomode";
            q.Dimensione = EQuesTipoDimensione.Phy_JD;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("31");
            q.Posizione = i++;
            q.Testo = "Mi è spesso richiesto di lavorare per lunghi periodi con la testa e le braccia in posizioni scomode";
            q.Dimensione = EQuesTipoDimensione.Phy_JD;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("32");
            q.Posizione = i++;
            q.Testo = "Il dover aspettare il lavoro svolto da altre persone o altri reparti spesso rallenta la mia attività";
            q.Dimensione = EQuesTipoDimensione.psy_JD;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("33");
            q.Posizione = i++;
            q.Testo = "Il mio lavoro si può considerare:";
            q.Dimensione = EQuesTipoDimensione.JI;
            q.AggiungiElementoRange("indefinito", 0);
            // Three different labels share the value 4 and "altro" takes 9, so the value alone
            // cannot tell those labels apart.
            q.AggiungiElementoRange("regolare, stabile", 1);
            q.AggiungiElementoRange("stagionale", 4);
            q.AggiungiElementoRange("frequenti interruzioni", 4);
            q.AggiungiElementoRange("tempo determinato", 4);
            q.AggiungiElementoRange("altro", 9);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("34");
            q.Posizione = i++;
            q.Testo = "Il mio lavoro è sicuro, ovvero mi sento al riparo dal rischio di possibili licenziamenti o ricorso a cassa integrazione";
            q.Dimensione = EQuesTipoDimensione.JI_invertito;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("35");
            q.Posizione = i++;
            q.Testo = "Nell’ultimo anno, mi sono spesso trovato nella condizione di perdere il lavoro o di essere licenziato";
            q.Dimensione = EQuesTipoDimensione.JI;
            q.AggiungiElementoRange("indefinito", 0);
            // Frequency scale from 1 ("mai") to 5 ("frequentemente") rather than the four
            // agreement steps.
            q.AggiungiElementoRange("mai", 1);
            q.AggiungiElementoRange("temuto spesso ma non accaduto", 2);
            q.AggiungiElementoRange("una volta", 3);
            q.AggiungiElementoRange("più di una volta", 4);
            q.AggiungiElementoRange("frequentemente", 5);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("36");
            q.Posizione = i++;
            q.Testo = "Talvolta le persone perdono definitivamente il lavoro a cui tengono, che probabilità ci sono che nei prossimi due anni lei possa perdere il suo attuale lavoro?";
            q.Dimensione = EQuesTipoDimensione.JI;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("37");
            q.Posizione = i++;
            q.Testo = "Le mie prospettive di carriera o di promozione sono buone";
            q.Dimensione = EQuesTipoDimensione.JI_invertito;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("38");
            q.Posizione = i++;
            q.Testo = "Nei prossimi 5 anni le mie capacità professionali potranno essere ancora apprezzate";
            q.Dimensione = EQuesTipoDimensione.JI_invertito;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("48");
            q.Posizione = i++;
            q.Testo = "Il mio capo si preoccupa del benessere dei suoi sottoposti/colaboratori";
            // Supervisor items; SSS sums codes 48, 49, 51 and 52.
            q.Dimensione = EQuesTipoDimensione.SSS;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("49");
            q.Posizione = i++;
            q.Testo = "Il mio capo presta attenzione a quanto dico";
            q.Dimensione = EQuesTipoDimensione.SSS;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("50");
            q.Posizione = i++;
            q.Testo = "Ritengo che il mio capo mi sia ostile";
            // This item has no dimension and is not among the codes read by SSS.
            q.Dimensione = EQuesTipoDimensione.indefinito;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("51");
            q.Posizione = i++;
            q.Testo = "Il mio capo mi aiuta a portare a termine il lavoro";
            q.Dimensione = EQuesTipoDimensione.SSS;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("52");
            q.Posizione = i++;
            q.Testo = "Il mio capo riesce a fare lavorare bene la gente insieme";
            q.Dimensione = EQuesTipoDimensione.SSS;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("53");
            q.Posizione = i++;
            q.Testo = "Le persone con cui lavoro sono competenti";
            // Coworker items; CSS sums codes 53, 54, 56 and 58.
            q.Dimensione = EQuesTipoDimensione.CSS;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("54");
            q.Posizione = i++;
            q.Testo = "Le persone con cui lavoro hanno con me un rapporto anche personale";
            q.Dimensione = EQuesTipoDimensione.CSS;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("55");
            q.Posizione = i++;
            q.Testo = "Ritengo che le persone con cui lavoro mi siano ostili";
            q.Dimensione = EQuesTipoDimensione.indefinito;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("56");
            q.Posizione = i++;
            q.Testo = "Le persone con cui lavoro mi sono amiche";
            q.Dimensione = EQuesTipoDimensione.CSS;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("57");
            q.Posizione = i++;
            q.Testo = "Tra le persone con cui lavoro c'è un clima di reciproca collaborazione";
            q.Dimensione = EQuesTipoDimensione.indefinito;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("58");
            q.Posizione = i++;
            q.Testo = "Le persone con cui collaboro mi sono d'aiuto nel portare a termine il lavoro";
            q.Dimensione = EQuesTipoDimensione.indefinito;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assolutamente in disaccordo", 1);
            q.AggiungiElementoRange("in disaccordo", 2);
            q.AggiungiElementoRange("in accordo", 3);
            q.AggiungiElementoRange("assolutamente in accordo", 4);
            Quesiti.Add(q);
            q.Modello = this;
            q = new CQuesito("58a");
            q.Posizione = i++;
            q.Testo = "A prescindere dal titolo di studio da me posseduto, per svolgere il mio lavoro sarebbe necessario un titolo";
            q.Dimensione = EQuesTipoDimensione.SU;
            // The values rise with the level of the qualification but are not 1..n ordinals, and
            // no score method here reads this code.
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("elementare", 6);
            q.AggiungiElementoRange("media inferiore", 9);
            q.AggiungiElementoRange("media superiore", 12);
            q.AggiungiElementoRange("diploma", 14);
            q.AggiungiElementoRange("laurea", 16);
            q.AggiungiElementoRange("post-laurea", 18);
            Quesiti.Add(q);
            q.Modello = this;
            #endregion
        }


        /// <summary>
        /// Sum of six items with 4 reversed, doubled. With answers from 1 to 4 the result runs from
        /// (5·1 + 1)·2 = 12 up to (5·4 + 4)·2 = 48. Example: all answers 3 give (15 + 2)·2 = 34.
        /// </summary>
        private decimal? SkillDiscretion(CQuestionario quest)
        {
            // Valore is read with no null check, so the lookup must return an answer object for
            // every code listed; a null Valore turns the whole lifted decimal? sum into null.
            decimal? r1 = quest.GetRispostaByCodice("3").Valore;
            decimal? r2 = quest.GetRispostaByCodice("4").Valore;
            decimal? r3 = quest.GetRispostaByCodice("5").Valore;
            decimal? r4 = quest.GetRispostaByCodice("7").Valore;
            decimal? r5 = quest.GetRispostaByCodice("9").Valore;
            decimal? r6 = quest.GetRispostaByCodice("11").Valore;
            // 5 - r2 reverses item 4 on the 1..4 scale. An answer stored as 0 is not null and
            // would add 5 here rather than making the score undefined.
            return (r1 + r3 + r4 + r5 + r6 + (5 - r2)) * 2;
        }

        /// <summary>
        /// Three DA items with 8 reversed, scaled by 4 so that this half weighs the same as
        /// SkillDiscretion: (1 + 1 + 1)·4 = 12 up to (4 + 4 + 4)·4 = 48.
        /// </summary>
        private decimal? DecisionAuthority(CQuestionario quest)
        {
            decimal? r1 = quest.GetRispostaByCodice("6").Valore;
            decimal? r2 = quest.GetRispostaByCodice("8").Valore;
            decimal? r3 = quest.GetRispostaByCodice("10").Valore;
            return (r1 + r3 + (5 - r2)) * 4;
        }

        /// <summary>
        /// Decision latitude is DecisionAuthority plus SkillDiscretion, so with answers from 1 to 4
        /// it falls in 24..96, the bounds given by DecisionLatitudeRange. Example: DA 36 and SD 34
        /// give 70.
        /// </summary>
        public decimal? DecisionLatitude(CQuestionario quest)
        {
            decimal? da = DecisionAuthority(quest);
            decimal? sd = SkillDiscretion(quest);
            // Null from either part gives null. Lifted addition would give the same result, but
            // the explicit check makes the undefined case visible to readers.
            if (da == null || sd == null)
                return null;
            return da + sd;
        }

        /// <summary>
        /// A new CRangeFunction is returned on every get, so callers may change it without
        /// affecting other callers. Min and Max match the extremes computed above, and MediaScala
        /// 60 is their midpoint (24 + 96) / 2.
        /// </summary>
        public CRangeFunction DecisionLatitudeRange
        {
            get
            {
                return new CRangeFunction() { Min = 24, Max = 96, MediaScala = 60 };
            }
        }

        /// <summary>
        /// Nine demand items, unscaled, with 23 reversed: from 9 (all 1, reversed item 4) up to 36.
        /// </summary>
        private decimal? PsyD(CQuestionario quest)
        {
            decimal? r1 = quest.GetRispostaByCodice("19").Valore;
            decimal? r2 = quest.GetRispostaByCodice("20").Valore;
            decimal? r3 = quest.GetRispostaByCodice("22").Valore;
            decimal? r4 = quest.GetRispostaByCodice("23").Valore;
            decimal? r5 = quest.GetRispostaByCodice("26").Valore;
            decimal? r6 = quest.GetRispostaByCodice("27").Valore;
            decimal? r7 = quest.GetRispostaByCodice("28").Valore;
            decimal? r8 = quest.GetRispostaByCodice("29").Valore;
            decimal? r9 = quest.GetRispostaByCodice("32").Valore;
            // Only r4 (code 23) is reversed; all the others add their raw value.
            return r1 + r2 + r3 + (5 - r4) + r5 + r6 + r7 + r8 + r9;
        }

        /// <summary>
        /// Five physical items added as they are, from 5 to 20.
        /// </summary>
        private decimal? PhyD(CQuestionario quest)
        {
            decimal? r1 = quest.GetRispostaByCodice("21").Valore;
            decimal? r2 = quest.GetRispostaByCodice("24").Valore;
            decimal? r3 = quest.GetRispostaByCodice("25").Valore;
            decimal? r4 = quest.GetRispostaByCodice("30").Valore;
            decimal? r5 = quest.GetRispostaByCodice("31").Valore;
            return r1 + r2 + r3 + r4 + r5;
        }

        /// <summary>
        /// Psychological plus physical demand, from 9 + 5 = 14 to 36 + 20 = 56, matching
        /// JobDemandRange. A null in either part gives null.
        /// </summary>
        public decimal? JobDemand(CQuestionario quest)
        {
            decimal? psy = PsyD(quest);
            decimal? phy = PhyD(quest);
            if (psy == null || phy == null)
                return null;
            return psy + phy;
        }
        /// <summary>
        /// Fresh instance on each get; MediaScala 35 is the midpoint of 14 and 56.
        /// </summary>
        public CRangeFunction JobDemandRange
        {
            get
            {
                return new CRangeFunction() { Min = 14, Max = 56, MediaScala = 35 };
            }
        }

        /// <summary>
        /// Supervisor support: four items from 1 to 4, so 4..16.
        /// </summary>
        private decimal? SSS(CQuestionario quest)
        {
            decimal? r1 = quest.GetRispostaByCodice("48").Valore;
            decimal? r2 = quest.GetRispostaByCodice("49").Valore;
            decimal? r3 = quest.GetRispostaByCodice("51").Valore;
            decimal? r4 = quest.GetRispostaByCodice("52").Valore;
            return r1 + r2 + r3 + r4;
        }
        /// <summary>
        /// Coworker support: four items, so 4..16. Items are chosen by code, so the Dimensione tags
        /// set in InizializzaModello do not decide which answers are summed.
        /// </summary>
        private decimal? CSS(CQuestionario quest)
        {
            decimal? r1 = quest.GetRispostaByCodice("53").Valore;
            decimal? r2 = quest.GetRispostaByCodice("54").Valore;
            decimal? r3 = quest.GetRispostaByCodice("56").Valore;
            decimal? r4 = quest.GetRispostaByCodice("58").Valore;
            return r1 + r2 + r3 + r4;
        }
        /// <summary>
        /// Supervisor plus coworker support gives 8..32, matching SocialSupportRange; a null in
        /// either part gives null.
        /// </summary>
        public decimal? SocialSupport(CQuestionario quest)
        {
            decimal? sss = SSS(quest);
            decimal? css = CSS(quest);
            if (sss == null || css == null)
                return null;
            return sss + css;
        }
        /// <summary>
        /// Fresh instance on each get; MediaScala 20 is the midpoint of 8 and 32.
        /// </summary>
        public CRangeFunction SocialSupportRange
        {
            get
            {
                return new CRangeFunction() { Min = 8, Max = 32, MediaScala = 20 };
            }
        }


        /// <summary>
        /// Scores every questionnaire in dominio and bins the three results against the medians
        /// supplied by the caller; nothing here computes those medians. An empty list gives a
        /// distribution whose totals are all 0.
        /// </summary>
        public CKarasekDistrubuzione EstraiDistibuzione(List<CQuestionario> dominio, float medianaJD, float medianaDL, float medianaSS)
        {
            // Convert.ToDecimal on a float keeps at most 7 significant digits. A median such as
            // 60.5 converts exactly, and that matters because Add treats a score as medium only
            // when it equals the median exactly.
            CKarasekDistrubuzione res = new CKarasekDistrubuzione(Convert.ToDecimal(medianaJD), Convert.ToDecimal(medianaDL), Convert.ToDecimal(medianaSS));
            foreach (CQuestionario quest in dominio)
            {
                decimal? dl = DecisionLatitude(quest);
                decimal? jd = JobDemand(quest);
                decimal? ss = SocialSupport(quest);
                // The argument order here is jd, dl, ss, while the scores above are computed in
                // the order dl, jd, ss.
                res.Add(jd, dl, ss);
            }
            return res;
        }

        #endregion


        //Inner Class : CKarasekDistrubuzione [BEGIN]
        public class CKarasekDistrubuzione
        {
            /// <summary>
            /// Thresholds fixed at construction; every record added later is compared against them.
            /// </summary>
            private readonly decimal m_medianaJD;
            private readonly decimal m_medianaDL;
            private readonly decimal m_medianaSS;
            /// <summary>
            /// Counts every call to Add, including records whose scores are null.
            /// </summary>
            private int m_totali = 0;
            /// <summary>
            /// Records where both JD and DL are defined; used as the denominator of
            /// PercHighStrainSuValidi.
            /// </summary>
            private int m_totaliStrainDefinito = 0;
            /// <summary>
            /// Records where JD, DL and SS are all defined; a subset of m_totaliStrainDefinito.
            /// </summary>
            private int m_totaliDefiniti = 0;

            /// <summary>
            /// Indexed [JD level, DL level], with index = Log2(flag), so index 0 holds undefined.
            /// </summary>
            private int[,] m_counterJDDL = new int[4, 4];
            /// <summary>
            /// Indexed [JD, DL, SS]; summing over the last dimension gives the matching
            /// m_counterJDDL cell, because Add updates both for each record.
            /// </summary>
            private int[, ,] m_counter3D = new int[4, 4, 4];

            /// <summary>
            /// Per-axis counts, indexed the same way as the matrices.
            /// </summary>
            private int[] m_counterJD = new int[4];
            private int[] m_counterDL = new int[4];
            private int[] m_counterSS = new int[4];

            public CKarasekDistrubuzione(decimal medianaJD, decimal medianaDL, decimal medianaSS)
            {
                m_medianaJD = medianaJD;
                m_medianaDL = medianaDL;
                m_medianaSS = medianaSS;
            }

            /// <summary>
            /// Bins one record. A null score is undefined; a score below its median is low, exactly
            /// equal is medium, above is high. Example with a DL median of 60: 58 is low, 60 is
            /// medium, 60.5 is high.
            /// </summary>
            public void Add(decimal? jd, decimal? dl, decimal? ss)
            {
                m_totali++;
                EJDRanges jdLevel;
                EDLRanges dlLevel;
                ESSRanges ssLevel;
                if (jd == null)
                    jdLevel = EJDRanges.undefJD;
                else if (jd < m_medianaJD)
                    jdLevel = EJDRanges.lowJD;
                else if (jd == m_medianaJD)
                    jdLevel = EJDRanges.mediumJD;
                else
                    jdLevel = EJDRanges.highJD;

                if (dl == null)
                    dlLevel = EDLRanges.undefDL;
                else if (dl < m_medianaDL)
                    dlLevel = EDLRanges.lowDL;
                else if (dl == m_medianaDL)
                    dlLevel = EDLRanges.mediumDL;
                else
                    dlLevel = EDLRanges.highDL;

                if (ss == null)
                    ssLevel = ESSRanges.undefSS;
                else if (ss < m_medianaSS)
                    ssLevel = ESSRanges.lowSS;
                else if (ss == m_medianaSS)
                    ssLevel = ESSRanges.mediumSS;
                else
                    ssLevel = ESSRanges.highSS;


                // A record counts as strain-defined only when JD and DL both have a value; it also
                // counts as fully defined only when SS has one as well.
                if (!(jdLevel == EJDRanges.undefJD || dlLevel == EDLRanges.undefDL))
                {
                    m_totaliStrainDefinito++;
                    if (!(ssLevel == ESSRanges.undefSS))
                        m_totaliDefiniti++;
                }

                // Every level set above is a single flag, so Log2 always maps it to 0..3 here.
                int idJD = Log2((int)jdLevel);
                int idDL = Log2((int)dlLevel);
                int idSS = Log2((int)ssLevel);
                // All five counters are updated for each record, including the undefined ones, so
                // the per-axis and matrix totals each add up to m_totali.
                m_counterJDDL[idJD, idDL]++;
                m_counter3D[idJD, idDL, idSS]++;

                m_counterJD[idJD]++;
                m_counterDL[idDL]++;
                m_counterSS[idSS]++;
            }

            /// <summary>
            /// Maps a single flag 1, 2, 4 or 8 to 0, 1, 2 or 3. Any other value, such as a combined
            /// mask like 6, throws, so callers must split a mask into single flags before indexing.
            /// </summary>
            private int Log2(int v)
            {
                if (v == 1) return 0;
                if (v == 2) return 1;
                if (v == 4) return 2;
                if (v == 8) return 3;
                throw new NotImplementedException();
            }

            public int Totali
            {
                get { return m_totali; }
            }

            /// <summary>
            /// Adds up the cube cells whose JD, DL and SS flags all fall inside the given masks.
            /// Enum.GetValues yields the four single flags, and (item &amp; mask) == 0 skips those
            /// not in the mask. Example: highJD, lowDL|mediumDL and all SS flags sum the cells
            /// [3,1,*] and [3,2,*].
            /// </summary>
            private int CalcNumOf(EJDRanges jd, EDLRanges dl, ESSRanges ss)
            {
                int res = 0;
                foreach (EJDRanges jdItem in Enum.GetValues(typeof(EJDRanges)))
                {
                    if ((jdItem & jd) == 0)
                        continue;
                    foreach (EDLRanges dlItem in Enum.GetValues(typeof(EDLRanges)))
                    {
                        if ((dlItem & dl) == 0)
                            continue;
                        foreach (ESSRanges ssItem in Enum.GetValues(typeof(ESSRanges)))
                        {
                            if ((ssItem & ss) == 0)
                                continue;
                            // Each item is a single enum member, so Log2 gets a valid argument
                            // even when the masks combine several flags.
                            res += m_counter3D[Log2((int)jdItem), Log2((int)dlItem), Log2((int)ssItem)];
                        }
                    }
                }
                return res;
            }

            /// <summary>
            /// Same filtering over the 2D JD×DL matrix; it ignores SS, so records with undefined SS
            /// are still counted.
            /// </summary>
            private int CalcNumOf(EJDRanges jd, EDLRanges dl)
            {
                int res = 0;
                foreach (EJDRanges jdItem in Enum.GetValues(typeof(EJDRanges)))
                {
                    if ((jdItem & jd) == 0)
                        continue;
                    foreach (EDLRanges dlItem in Enum.GetValues(typeof(EDLRanges)))
                    {
                        if ((dlItem & dl) == 0)
                            continue;
                        res += m_counterJDDL[Log2((int)jdItem), Log2((int)dlItem)];
                    }
                }
                return res;
            }

            #region [FILTRI : undefined, low, medium, high]
            /// <summary>
            /// Undefined JD summed over every DL level, which equals the undefined JD axis counter.
            /// </summary>
            public int TotUndefJD
            {
                get
                {
                    return CalcNumOf(EJDRanges.undefJD, EDLRanges.undefDL | EDLRanges.lowDL | EDLRanges.mediumDL | EDLRanges.highDL);
                }
            }

            /// <summary>
            /// Undefined DL over every JD level.
            /// </summary>
            public int TotUndefDL
            {
                get
                {
                    return CalcNumOf(EJDRanges.undefJD | EJDRanges.lowJD | EJDRanges.mediumJD | EJDRanges.highJD, EDLRanges.undefDL);
                }
            }

            /// <summary>
            /// Undefined SS summed over the whole cube.
            /// </summary>
            public int TotUndefSS
            {
                get
                {
                    return CalcNumOf(EJDRanges.undefJD | EJDRanges.lowJD | EJDRanges.mediumJD | EJDRanges.highJD,
                                                                                            EDLRanges.undefDL | EDLRanges.lowDL | EDLRanges.mediumDL | EDLRanges.highDL,
                                                                                            ESSRanges.undefSS);
                }
            }

            public int TotaliStrainDefinito
            {
                get
                {
                    return m_totaliStrainDefinito;
                }
            }

            public int TotaliDefiniti
            {
                get
                {
                    return m_totaliDefiniti;
                }
            }

            /// <summary>
            /// Share of all records with all three scores defined, as a percentage; it returns 0
            /// rather than dividing when nothing has been added. Example: 45 fully defined out of
            /// 60 gives 75.
            /// </summary>
            public decimal PercValidi
            {
                get
                {
                    if (Totali == 0)
                        return 0;
                    return 100 * (decimal)TotaliDefiniti / (decimal)Totali;
                }
            }

            #endregion

            #region [FILTRATUTRA (sotto-gruppi) : per trial, solo SS, JD-DL, JD-DL-SS]
            /// <summary>
            /// Picks the overload from the runtime type of v. Any other type throws; a null v fails
            /// none of the type tests, and v.GetType() then throws a NullReferenceException before
            /// the NotImplementedException is built.
            /// </summary>
            public int NumOf(object v)
            {
                if (v is EJDRanges)
                    return NumOf((EJDRanges)v);
                if (v is EDLRanges)
                    return NumOf((EDLRanges)v);
                if (v is ESSRanges)
                    return NumOf((ESSRanges)v);
                throw new NotImplementedException("Valore di tipo [" + v.GetType().FullName + "] non gestito in NumOf");
            }
            /// <summary>
            /// Adds up the per-axis JD counters for every flag in the mask; for example
            /// lowJD|mediumJD counts all records at or below the median.
            /// </summary>
            public int NumOf(EJDRanges jd)
            {
                int res = 0;
                foreach (EJDRanges item in Enum.GetValues(typeof(EJDRanges)))
                {
                    if ((item & jd) == 0)
                        continue;
                    res += m_counterJD[Log2((int)item)];
                }
                return res;
            }
            public int NumOf(EDLRanges dl)
            {
                int res = 0;
                foreach (EDLRanges item in Enum.GetValues(typeof(EDLRanges)))
                {
                    if ((item & dl) == 0)
                        continue;
                    res += m_counterDL[Log2((int)item)];
                }
                return res;
            }
            public int NumOf(ESSRanges ss)
            {
                int res = 0;
                foreach (ESSRanges item in Enum.GetValues(typeof(ESSRanges)))
                {
                    if ((item & ss) == 0)
                        continue;
                    res += m_counterSS[Log2((int)item)];
                }
                return res;
            }
            /// <summary>
            /// JD×DL count for any pair of masks, read from the 2D matrix.
            /// </summary>
            public int NumOf(EJDRanges jd, EDLRanges dl)
            {
                return CalcNumOf(jd, dl);
            }
            //escludo valori medi
            public int NumOfNoMedium(EJDRanges jd, EDLRanges dl)
            {
                // These asserts compare for equality, so they reject only the single medium or
                // undefined flag; a combined mask passes through. Trace.Assert reports through the
                // trace listeners rather than returning early.
                Trace.Assert(jd != EJDRanges.mediumJD);
                Trace.Assert(dl != EDLRanges.mediumDL);
                Trace.Assert(jd != EJDRanges.undefJD);
                Trace.Assert(dl != EDLRanges.undefDL);
                // Medium is folded into the low side: a single low flag is widened to low|medium,
                // while high stays only high. Example: lowJD, highDL counts JD at or below its
                // median with DL strictly above its median.
                if (jd == EJDRanges.lowJD)
                    jd = jd | EJDRanges.mediumJD;
                if (dl == EDLRanges.lowDL)
                    dl = dl | EDLRanges.mediumDL;
                return CalcNumOf(jd, dl);
            }
            /// <summary>
            /// JD×DL×SS count read from the cube, so SS can be filtered too.
            /// </summary>
            public int NumOf(EJDRanges jd, EDLRanges dl, ESSRanges ss)
            {
                return CalcNumOf(jd, dl, ss);
            }

            /// <summary>
            /// High strain is JD above its median with DL at or below its median. The percentage
            /// uses only the strain-defined records as its base, and is null when there are none.
            /// Example: 12 of 48 gives 25.
            /// </summary>
            public decimal? PercHighStrainSuValidi
            {
                get
                {
                    if (TotaliStrainDefinito == 0)
                        return null;
                    int v = CalcNumOf(EJDRanges.highJD, EDLRanges.lowDL | EDLRanges.mediumDL);
                    return 100 * (decimal)v / (decimal)TotaliStrainDefinito;
                }
            }


            /// <summary>
            /// Counts high-strain records at one SS level: lowSS is widened to low|medium so medium
            /// support counts as low, and highSS stays strictly above the median. undefSS passes
            /// the assert and counts high-strain records with no SS.
            /// </summary>
            public int GetHighStrainSocialSupport(ESSRanges ss)
            {
                Trace.Assert(ss != ESSRanges.mediumSS);
                if (ss == ESSRanges.lowSS)
                    ss = ss | ESSRanges.mediumSS;
                return CalcNumOf(EJDRanges.highJD, EDLRanges.lowDL | EDLRanges.mediumDL, ss);
            }

            /// <summary>
            /// Same low/medium folding as NumOfNoMedium, but the base is m_totali, all records
            /// including undefined ones, so the percentages cannot be compared directly with
            /// PercHighStrainSuValidi. Null when nothing has been added.
            /// </summary>
            public decimal? PercOfNoMedium(EJDRanges jd, EDLRanges dl)
            {
                Trace.Assert(jd != EJDRanges.mediumJD);
                Trace.Assert(dl != EDLRanges.mediumDL);
                Trace.Assert(jd != EJDRanges.undefJD);
                Trace.Assert(dl != EDLRanges.undefDL);
                if (m_totali == 0)
                    return null;

                return 100 * (decimal)NumOfNoMedium(jd, dl) / (decimal)m_totali;
            }

            /// <summary>
            /// Formats PercOfNoMedium with one decimal place in the current culture plus "%", for
            /// example 33.333 becomes "33.3%", and gives "--" when there are no records.
            /// </summary>
            public string PercNoMediumStrOf(EJDRanges jd, EDLRanges dl)
            {
                decimal? v = PercOfNoMedium(jd, dl);
                if (!v.HasValue)
                    return "--";
                else
                    return v.Value.ToString("#0.0") + "%";
            }


            /// <summary>
            /// Row 0 is DL at or below its median (low|medium) and row 1 is DL above it. Columns
            /// are JD low, medium and high, kept apart, so medium JD gets its own column while
            /// medium DL is merged into row 0. Undefined JD or DL falls in no cell.
            /// </summary>
            public int[,] GetMatrix2x3()
            {
                int[,] res = new int[2, 3];
                res[0, 0] = CalcNumOf(EJDRanges.lowJD, EDLRanges.lowDL | EDLRanges.mediumDL);
                res[0, 1] = CalcNumOf(EJDRanges.mediumJD, EDLRanges.lowDL | EDLRanges.mediumDL);
                res[0, 2] = CalcNumOf(EJDRanges.highJD, EDLRanges.lowDL | EDLRanges.mediumDL);
                res[1, 0] = CalcNumOf(EJDRanges.lowJD, EDLRanges.highDL);
                res[1, 1] = CalcNumOf(EJDRanges.mediumJD, EDLRanges.highDL);
                res[1, 2] = CalcNumOf(EJDRanges.highJD, EDLRanges.highDL);
                return res;
            }

            #endregion


            #region [RANGE-ENUM]
            /// <summary>
            /// [Flags] with power-of-two values lets callers OR levels into masks. The values
            /// double as bit positions for Log2, so a new member would also need a Log2 case and
            /// larger counter arrays.
            /// </summary>
            [Flags]
            public enum EJDRanges
            {
                undefJD = 1,
                lowJD = 2,
                mediumJD = 4,
                highJD = 8
            }


            [Flags]
            public enum EDLRanges
            {
                undefDL = 1,
                lowDL = 2,
                mediumDL = 4,
                highDL = 8,
            }
            [Flags]
            public enum ESSRanges
            {
                undefSS = 1,
                lowSS = 2,
                mediumSS = 4,
                highSS = 8,
            }

            /// <summary>
            /// Compares for equality, so a combined mask that contains the low flag returns false.
            /// Arguments of other types, or null, throw.
            /// </summary>
            public static bool IsLowValue(object v)
            {
                if (v is EJDRanges)
                    return ((EJDRanges)v) == EJDRanges.lowJD;
                if (v is EDLRanges)
                    return ((EDLRanges)v) == EDLRanges.lowDL;
                if (v is ESSRanges)
                    return ((ESSRanges)v) == ESSRanges.lowSS;
                throw new NotImplementedException();
            }
            /// <summary>
            /// True only for the single medium flag of the matching enum; same rules on type as
            /// IsLowValue.
            /// </summary>
            public static bool IsMediumValue(object v)
            {
                if (v is EJDRanges)
                    return ((EJDRanges)v) == EJDRanges.mediumJD;
                if (v is EDLRanges)
                    return ((EDLRanges)v) == EDLRanges.mediumDL;
                if (v is ESSRanges)
                    return ((ESSRanges)v) == ESSRanges.mediumSS;
                throw new NotImplementedException();
            }
            /// <summary>
            /// True only for the single high flag; any value that is not one of the three range
            /// enums throws.
            /// </summary>
            public static bool IsHighValue(object v)
            {
                if (v is EJDRanges)
                    return ((EJDRanges)v) == EJDRanges.highJD;
                if (v is EDLRanges)
                    return ((EDLRanges)v) == EDLRanges.highDL;
                if (v is ESSRanges)
                    return ((ESSRanges)v) == ESSRanges.highSS;
                throw new NotImplementedException();
            }

            #endregion
        }
        //Inner Class End :

    }
    // End of Class CQuestionarioModelloKarasek
}
