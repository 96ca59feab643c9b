/*
 * Builds an ISPESL stress questionnaire. CQuestionarioISPESL creates a CQuestionarioModelloIspesl
 * and adds one CRispostaIspesl for each question of its general-indicator, context and content
 * submodels, in that order. CreateChildrenQuest fills those three submodels with ISPESL-specific
 * types. Each answer copies its question's position and links back to the questionnaire. The model
 * class also maps a result band to a fixed advisory note. The general-indicator submodel defines
 * ten company-level questions, a.1.1 to a.1.10, each with named answer options and a score for
 * each option.
 */
using System;

using mivatix.ActDoc.Core;
using DvrDesign.Core.Domain;

namespace DvrDesign.Core.Domain.Stress
{
    /// <summary>
    /// Questionario che implementa ISPESL
    /// </summary>
    public class CQuestionarioISPESL : CQuestionarioSpisal
    {
        /// <summary>
        /// Crea le risposte base
        /// </summary>
        protected override void InizializzaRisposte()
        {
            // A new model instance is made on each call, and every answer refers to a CQuesito
            // object owned by that instance.
            var modello = new CQuestionarioModelloIspesl();

            // --- crea tutte le risposte predefinite
            // --- genrali
            CRispostaSpisal r;
            // One answer is created per question. For the general indicators, positions run from 0
            // to 9, following the question order.
            foreach (var q in modello.ModelloIndGenerali.Quesiti)
            {
                r = new CRispostaIspesl();
                r.Quesito = q;
                r.Posizione = q.Posizione;
                // The answer is added to Risposte before its back-reference is set; neither step
                // reads the other, so the result is the same either way.
                Risposte.Add(r);
                r.Questionario = this;
            }
            // --- contesto
            foreach (var q in modello.ModelloContesto.Quesiti)
            {
                // Context answers follow the general ones in Risposte, with positions copied from
                // their own submodel.
                r = new CRispostaIspesl();
                r.Quesito = q;
                r.Posizione = q.Posizione;
                Risposte.Add(r);
                r.Questionario = this;
            }
            // --- contenuto
            foreach (var q in modello.ModelloContenuto.Quesiti)
            {
                // Content answers are appended last, so Risposte ends up ordered as general,
                // context, content.
                r = new CRispostaIspesl();
                r.Quesito = q;
                r.Posizione = q.Posizione;
                Risposte.Add(r);
                r.Questionario = this;
            }

        }
    }
    /// <summary>
    /// Modello questionario riferimento ISPESL
    /// </summary>
    public class CQuestionarioModelloIspesl : CQuestionarioModelloSpisal
    {
        /// <summary>
        /// Bands basso, medio and alto return multi-line notes joined with Environment.NewLine.
        /// Each higher band adds further actions. indefinito and any other value return an empty
        /// string.
        /// </summary>
        public static string GetNoteFasciaIspesl(CRisultatoIndicatoreSpisal.ETipoFasciaSpisal fascia)
        {
            switch (fascia)
            {
                case CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso:
                    return "L’analisi degli indicatori non evidenzia particolari condizioni organizzative che possono determinare la presenza di stress correlato al lavoro." + Environment.NewLine +
                           "Ripetere la valutazione/aggiornamento del DVR  secondo quanto disposto dall’art. 29 del D.Lgs 81/2008 e s.m.i. o, comunque, entro un periodo di tempo non superiore a 2 anni.";
                case CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio:
                    return "L’analisi degli indicatori evidenzia condizioni organizzative che possono determinare la presenza di stress correlato al lavoro." + Environment.NewLine +
                           "Per ogni condizione di rischio identificata, si devono adottare le azioni di miglioramento mirate. Se  queste non determinano  un miglioramento entro un anno, sarà necessario procedere al secondo livello di approfondimento (coinvolgimento diretto dei lavoratori)." + Environment.NewLine +
                           "Ripetere la  valutazione/aggiornamento del DVR secondo  quanto disposto dall’art. 29 D. Lgs 81/2008 e s.m.i. o, comunque, entro un periodo di tempo non superiore a 2 anni.";
                case CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto:
                    return "L’analisi degli indicatori evidenzia condizioni organizzative con sicura presenza di stress correlato al lavoro." + Environment.NewLine +
                           "Si deve effettuare il secondo livello di approfondimento con la valutazione della percezione dello stress dei lavoratori." + Environment.NewLine +
                           "Come per il rischio medio, è necessario provvedere alla  verifica dell’efficacia delle azioni di miglioramento entro un anno." + Environment.NewLine +
                           "Ripetere la  valutazione/aggiornamento del DVR secondo  quanto disposto dall’ art.29 del D. Lgs 81/2008 e s.m.i. o, comunque, entro un periodo di tempo non superiore a 2 anni.";
                case CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.indefinito:
                    return "";
                default:
                    return "";
            }
        }
        /// <summary>
        /// Replaces the three section models with their ISPESL variants; InizializzaRisposte reads
        /// these same three properties.
        /// </summary>
        protected override void CreateChildrenQuest()
        {
            ModelloIndGenerali = new CQuestionarioModelloIndGeneraliIspesl();
            ModelloContesto = new CQuestionarioModelloContestoIspesl();
            ModelloContenuto = new CQuestionarioModelloContenutoIspesl();

        }
    }

    /// <summary>
    /// Q. Indicatori generali Ispesl
    /// </summary>
    public class CQuestionarioModelloIndGeneraliIspesl : CQuestionarioModelloIndGenerali
    {
        /// <summary>
        /// Each question is built the same way: a code, a position, a text, the company-level
        /// dimension, then its options with scores. It is added to Quesiti and then linked back to
        /// this model.
        /// </summary>
        protected override void InizializzaModello()
        {
            // Post-increment gives a.1.1 position 0, a.1.2 position 1, and so on up to a.1.10 at
            // 9.
            int pos = 0;
            CQuesito q = new CQuesito("a.1.1");
            q.Posizione = pos++;
            q.Testo = "Indici infortunistici";
            q.Dimensione = EQuesTipoDimensione.aziendali;
            // Score scale used for trend questions: indefinito, assente and diminuito score 0,
            // inalterato scores 1, aumentato scores 4. For example, answering aumentato on a.1.1
            // contributes 4.
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assente", 0);
            q.AggiungiElementoRange("diminuito", 0);
            q.AggiungiElementoRange("inalterato", 1);
            q.AggiungiElementoRange("aumentato", 4);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("a.1.2");
            q.Posizione = pos++;
            q.Testo = "Assenza per malattia (non maternità, allattamento, congedo matrimoniale)";
            q.Dimensione = EQuesTipoDimensione.aziendali;
            // Questions a.1.2 to a.1.5 offer no "assente" option, so each has four choices instead
            // of five.
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("diminuito", 0);
            q.AggiungiElementoRange("inalterato", 1);
            q.AggiungiElementoRange("aumentato", 4);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("a.1.3");
            q.Posizione = pos++;
            q.Testo = "% assenze dal lavoro";
            q.Dimensione = EQuesTipoDimensione.aziendali;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("diminuito", 0);
            q.AggiungiElementoRange("inalterato", 1);
            q.AggiungiElementoRange("aumentato", 4);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("a.1.4");
            q.Posizione = pos++;
            q.Testo = "% ferie non godute";
            q.Dimensione = EQuesTipoDimensione.aziendali;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("diminuito", 0);
            q.AggiungiElementoRange("inalterato", 1);
            q.AggiungiElementoRange("aumentato", 4);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("a.1.5");
            q.Posizione = pos++;
            q.Testo = "% trasferimenti interni richiesti dal personale";
            q.Dimensione = EQuesTipoDimensione.aziendali;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("diminuito", 0);
            q.AggiungiElementoRange("inalterato", 1);
            q.AggiungiElementoRange("aumentato", 4);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("a.1.6");
            q.Posizione = pos++;
            q.Testo = "% rotazione del personale(usciti-entrati dall'azienda)";
            q.Dimensione = EQuesTipoDimensione.aziendali;
            q.AggiungiElementoRange("indefinito", 0);
            // Questions a.1.6 to a.1.8 offer "assente" again, with the same five-option scale as
            // a.1.1.
            q.AggiungiElementoRange("assente", 0);
            q.AggiungiElementoRange("diminuito", 0);
            q.AggiungiElementoRange("inalterato", 1);
            q.AggiungiElementoRange("aumentato", 4);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("a.1.7");
            q.Posizione = pos++;
            q.Testo = "Procedimenti, sanzioni disciplinari";
            q.Dimensione = EQuesTipoDimensione.aziendali;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assente", 0);
            q.AggiungiElementoRange("diminuito", 0);
            q.AggiungiElementoRange("inalterato", 1);
            q.AggiungiElementoRange("aumentato", 4);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("a.1.8");
            q.Posizione = pos++;
            q.Testo = "Richieste visite mediche straordinarie medico competente";
            q.Dimensione = EQuesTipoDimensione.aziendali;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("assente", 0);
            q.AggiungiElementoRange("diminuito", 0);
            q.AggiungiElementoRange("inalterato", 1);
            q.AggiungiElementoRange("aumentato", 4);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("a.1.9");
            q.Posizione = pos++;
            q.Testo = "Segnalazioni formalizzate di lamentele dei lavoratori all'azienda o al medico competente";
            q.Dimensione = EQuesTipoDimensione.aziendali;
            // Questions a.1.9 and a.1.10 are yes/no: "sì" scores 4, while "no" and "indefinito"
            // score 0.
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 4);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

            q = new CQuesito("a.1.10");
            q.Posizione = pos++;
            q.Testo = "Istanze giudiziarie per licenziamento, demansionamento, molestie morali e/o sessuali";
            q.Dimensione = EQuesTipoDimensione.aziendali;
            q.AggiungiElementoRange("indefinito", 0);
            q.AggiungiElementoRange("sì", 4);
            q.AggiungiElementoRange("no", 0);
            Quesiti.Add(q);
            q.Modello = this;

        }
    }
}
