/*
 * Scores a work-related stress checklist, with question counts, maxima and band limits that differ
 * between CQuestionarioISPESL and any other CQuestionarioSpisal. Indicator methods sum the Valore
 * of their coded answers, give null when any answer is missing, and band the total; area methods
 * sum their indicators and band again. CalcolaStressLavoroCorrelato sums the three areas, applies
 * the harassment override on the standard checklist and attaches a note and a description. The
 * percentage, colour, label and worst-checklist helpers present and compare those results. All
 * scoring is static; the only per-instance state is the three child models that GetQuesitoByCodice
 * chooses among.
 */
namespace DvrDesign.Core.Domain.Stress
{
    using System;
    using System.Collections.Generic;
    using System.Drawing;

    public class CQuestionarioModelloSpisal : CQuestionarioModello 
    {
        /// <summary>
        /// Area colours, returned by GetColoreIndicatore through the area that GetAreaIndicatore
        /// assigns to an indicator: the first for the a questions, the second for the b group and
        /// the third for the c group. They are public static fields rather than constants, so an
        /// assignment changes the colour for every later call.
        /// </summary>
        public static Color BACKCOLOR_INDIAZIENDALI = Color.FromArgb(92, 250, 84);
        public static Color BACKCOLOR_CONTESTOLAVORO = Color.FromArgb(175, 255, 255);
        public static Color BACKCOLOR_CONTENUTOLAVORO = Color.FromArgb(130, 192, 255);

        /// <summary>
        /// Band colours returned by GetColoreFascia; the white one also covers any band value that
        /// has no case of its own.
        /// </summary>
        public static Color BACKCOLOR_BASSO = Color.Lime;
        public static Color BACKCOLOR_MEDIO = Color.Yellow;
        public static Color BACKCOLOR_ALTO = Color.Red;
        public static Color BACKCOLOR_INDEF= Color.White;

        /// <summary>
        /// Produced by GetAreaIndicatore and read by GetColoreIndicatore; indefinito is both the
        /// zero value and the result for any indicator without a mapped area.
        /// </summary>
        public enum ETipoArea
        {
            indefinito = 0,
            indicatoriaziendali = 1,
            contestolavoro = 2,
            contenutolavoro = 3
        }
        /// <summary>
        /// One child model per area; GetQuesitoByCodice picks among them by the first letter of the
        /// question code.
        /// </summary>
        private CQuestionarioModello m_ModelloIndGenerali;
        private CQuestionarioModello m_ModelloContesto;
        private CQuestionarioModello m_ModelloContenuto;
        
        /// <summary>
        /// Takes no arguments. The only per-instance state is the three child models, which the
        /// rest of the class touches only through GetQuesitoByCodice and the three properties.
        /// </summary>
        public CQuestionarioModelloSpisal() :  base()
        {
            // Runs after the base constructor body, so any base-class code executed during base()
            // still sees the three child fields as null.
            CreateChildrenQuest();
        }
        
        /// <summary>
        /// Virtual so a derived model can build different child models; it is called from the
        /// base-class constructor path of this class, so an override runs before the derived
        /// constructor body.
        /// </summary>
        protected virtual void CreateChildrenQuest()
        {
            // Each call creates fresh instances, so models built here are not shared between two
            // CQuestionarioModelloSpisal objects.
            m_ModelloIndGenerali = new CQuestionarioModelloIndGenerali();
            m_ModelloContesto = new CQuestionarioModelloContesto();
            m_ModelloContenuto =new  CQuestionarioModelloContenuto();
        }

        /// <summary>
        /// The protected setter writes the same field that GetQuesitoByCodice reads, so a derived
        /// class that replaces the model here also changes where codes starting with "a" are looked
        /// up.
        /// </summary>
        public CQuestionarioModello ModelloIndGenerali
        {
            get { return m_ModelloIndGenerali;}
            protected set { m_ModelloIndGenerali=value;}
        }
        /// <summary>
        /// Same pattern for the b group: replacing the value redirects lookups of codes starting
        /// with "b".
        /// </summary>
        public CQuestionarioModello ModelloContesto
        {
            get { return m_ModelloContesto;}
            protected set {m_ModelloContesto=value;}
        }
        /// <summary>
        /// Same pattern for the c group: replacing the value redirects lookups of codes starting
        /// with "c".
        /// </summary>
        public CQuestionarioModello ModelloContenuto
        {
            get { return m_ModelloContenuto;}
            protected set {m_ModelloContenuto=value;}
        }

        /// <summary>
        /// Maps each indicator to its scoring method. Any other value, including indefinito,
        /// throws.
        /// </summary>
        public static CRisultatoIndicatoreSpisal GetPunteggioIndicatore(EQuesTipoDimensione indicatore, CQuestionarioSpisal quest)
        {
            // Each case calls the matching indicator method directly. As a result, aziendali
            // yields the raw company total, with MaxVal 40 or 20, and not the 0, 2 or 5 area score
            // from AreaIndicatoriAziendali. A null return means at least one answer of that
            // indicator is missing.
            switch (indicatore)
            {
                case EQuesTipoDimensione.aziendali: return IndicatoriAziendali(quest);
                case EQuesTipoDimensione.funzione_cultura_organizzativa: return FunzioneCulturaOrganizzativa(quest);
                case EQuesTipoDimensione.ruolo_in_organizzazione: return RuoloInOrganizzazione(quest);
                case EQuesTipoDimensione.evoluzione_carriera: return EvoluzioneCarriera(quest);
                case EQuesTipoDimensione.autonomia_decisionale: return AutonomiaControlloLavoro(quest);
                case EQuesTipoDimensione.rapporti_interpersonali: return RapportiInterpersonali(quest);
                case EQuesTipoDimensione.interfaccia_casa_lavoro: return InterfacciaCasaLavoro(quest);
                case EQuesTipoDimensione.ambiente_attrezzature: return AmbienteAttrezzatureLavoro(quest);
                case EQuesTipoDimensione.pianificazione_compiti: return PianificazioneCompiti(quest);
                case EQuesTipoDimensione.carico_ritmo_lavoro: return CaricoRitmoLavoro(quest);
                case EQuesTipoDimensione.orario_lavoro: return OrarioLavoro(quest);
                // Reached by indefinito and by any value without a case. GetAreaIndicatore, by
                // contrast, maps those values to ETipoArea.indefinito without throwing.
                default: throw new Exception("caso non previsto in GetPUnteggioIndicatore");
            }
        }

        /// <summary>
        /// Turns the company-indicator band into a fixed area score of 0, 2 or 5 out of 5. Only the
        /// band matters, not the raw total. For example, a raw total of 12 on the standard
        /// checklist is medio and becomes 2. Null when any answer is missing.
        /// </summary>
        public static CRisultatoIndicatoreSpisal AreaIndicatoriAziendali(CQuestionarioSpisal quest)
        {
            // A null raw result, caused by any missing a.1.x answer, is passed straight on to the
            // caller.
            CRisultatoIndicatoreSpisal ind = IndicatoriAziendali(quest);
            if (ind == null) return null;
            CRisultatoIndicatoreSpisal at = new CRisultatoIndicatoreSpisal();
            // The 0-to-5 scale is used for both checklist variants, which is why the final totals
            // count this area as at most 5 points whatever the raw maximum was.
            at.MaxVal = 5;
            at.Fascia = ind.Fascia;
            // Worked example on ISPESL: a raw total of 25 is alto and becomes 5. On the standard
            // checklist a total of 25 is above the maximum of 20, so IndicatoriAziendali throws
            // before this point is reached.
            if (ind.Fascia == CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso)
            {
                at.Valore = 0;
            }
            else if (ind.Fascia == CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio)
            {
                at.Valore = 2;
            }
            else if (ind.Fascia == CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto)
            {
                at.Valore = 5;
            }
            else
            {
                throw new Exception("Caso non previsto in AreaIndicatoriAzienda");
            }
            return at;
        }

        /// <summary>
        /// Sums answers a.1.1 to a.1.10. Int? addition is null if any operand is null, so one
        /// unanswered question makes the whole result null instead of a partial sum.
        /// </summary>
        public static CRisultatoIndicatoreSpisal IndicatoriAziendali(CQuestionarioSpisal quest)
        {
            int? tot;
            //modalità per calcolare: tot risposte con valore 1 (è sempre 0/1 e non è parte di modelli)
            var r1 = quest.GetRispostaByCodice("a.1.1").Valore;
            var r2 = quest.GetRispostaByCodice("a.1.2").Valore;
            var r3 = quest.GetRispostaByCodice("a.1.3").Valore;
            var r4 = quest.GetRispostaByCodice("a.1.4").Valore;
            var r5 = quest.GetRispostaByCodice("a.1.5").Valore;
            var r6 = quest.GetRispostaByCodice("a.1.6").Valore;
            var r7 = quest.GetRispostaByCodice("a.1.7").Valore;
            var r8 = quest.GetRispostaByCodice("a.1.8").Valore;
            var r9 = quest.GetRispostaByCodice("a.1.9").Valore;
            var r10 = quest.GetRispostaByCodice("a.1.10").Valore;

            // The sum is evaluated only after all ten reads have run, so every code is looked up
            // even when an early one is unanswered.
            tot = r1 + r2 + r3 + r4 + r5 + r6 + r7 + r8 + r9 + r10;

            // Returning null here, rather than a result with Valore 0, lets
            // AreaIndicatoriAziendali and CalcolaStressLavoroCorrelato tell an incomplete
            // checklist apart from a low score.
            if (!tot.HasValue) return null;
            CRisultatoIndicatoreSpisal at = new CRisultatoIndicatoreSpisal();
            // The raw sum is kept in Valore; only Fascia and MaxVal depend on the variant.
            at.Valore = tot.Value;
            // The two checklist variants share question codes but use different maxima and band
            // limits (40 against 20 here).
            if ((quest is CQuestionarioISPESL))
            {
                // MaxVal feeds GetPercentualeFromRis. For example, 15 out of 40 reports 38% (37.5
                // rounded to even), while 15 on the standard checklist is out of 20 and gives 75%.
                at.MaxVal = 40;
                // Bands for the ISPESL variant: 0-10 basso, 11-20 medio, 21-40 alto. A total above
                // 40 or below 0 reaches the throw.
                if (at.Valore <= 10)
                {
                    // Any ISPESL total up to 10 lands here, including a negative one, because the
                    // test has no lower bound. For example, 10 is basso and 11 is medio.
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
                }
                else if (at.Valore >= 11 && at.Valore <= 20)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
                }
                else if (at.Valore >= 21 && at.Valore <= 40)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
                }
                else
                {
                    // Only ISPESL totals above 40 get here.
                    throw new Exception("caso non previsto in IndicatoriAziendali!");
                }
            }
            else
            {
                // Worked example: a total of 5 is basso and shows as 25%, while 6 is medio at 30%.
                at.MaxVal = 20;
                // Bands for the standard variant: 0-5 basso, 6-13 medio, 14-20 alto.
                if (at.Valore <= 5)
                {
                    // As in the ISPESL branch, a negative total would also fall here.
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
                }
                else if (at.Valore >= 6 && at.Valore <= 13)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
                }
                else if (at.Valore >= 14 && at.Valore <= 20)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
                }
                else
                {
                    // Only standard totals above 20 reach this throw.
                    throw new Exception("caso non previsto in IndicatoriAziendali!");
                }
            }
            return at;
        }

        /// <summary>
        /// Sums the six context indicators. InterfacciaCasaLavoro adds -1 or 0, so it can only
        /// lower the total. Any null indicator makes the area null.
        /// </summary>
        public static CRisultatoIndicatoreSpisal AreaContestoLavoro(CQuestionarioSpisal quest)
        {
            // All six indicators are computed before the null test. Every b question is therefore
            // read even if the first indicator is already incomplete, and an indicator that throws
            // on an out-of-range total stops the area as well.
            CRisultatoIndicatoreSpisal b1 = FunzioneCulturaOrganizzativa(quest);
            CRisultatoIndicatoreSpisal b2 = RuoloInOrganizzazione(quest);
            CRisultatoIndicatoreSpisal b3 = EvoluzioneCarriera(quest);
            CRisultatoIndicatoreSpisal b4 = AutonomiaControlloLavoro(quest);
            CRisultatoIndicatoreSpisal b5 = RapportiInterpersonali(quest);
            CRisultatoIndicatoreSpisal b6 = InterfacciaCasaLavoro(quest);

            // One incomplete indicator voids the whole area; no partial sum is returned.
            if (b1 == null || b2 == null || b3 == null || b4 == null || b5 == null || b6 == null) return null;
            CRisultatoIndicatoreSpisal at = new CRisultatoIndicatoreSpisal();
            // Only Valore is summed; the indicators' own bands and MaxVal values are ignored here.
            // Worked example on the standard checklist: 3 + 2 + 4 + 3 + 2 + (-1) = 13, which is
            // medio.
            int res = b1.Valore + b2.Valore + b3.Valore + b4.Valore + b5.Valore + b6.Valore;
            at.Valore = res;
            if ((quest is CQuestionarioISPESL))
            {
                // 26 is the sum of the ISPESL indicator maxima 11 + 4 + 3 + 5 + 3, with
                // InterfacciaCasaLavoro adding at most 0.
                at.MaxVal = 26;
                // ISPESL bands: up to 8 basso, 9-17 medio, 18-26 alto. A sum below 0 also falls in
                // basso, because the first test has no lower bound.
                if (res <= 8)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
                }
                else if (res >= 9 && res <= 17)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
                }
                else if (res >= 18 && res <= 26)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
                }
                else
                {
                    // Only ISPESL sums above 26 get here.
                    throw new Exception("caso non previsto in AreaContestoLavoro!");
                }
            }
            else
            {
                // 27 is the sum of the standard indicator maxima 9 + 4 + 6 + 5 + 3, with
                // InterfacciaCasaLavoro adding at most 0.
                at.MaxVal = 27;
                // Standard bands: up to 7 basso, 8-14 medio, 15-27 alto.
                if (res <= 7)
                {
                    // Reached by any sum up to 7, including a negative one such as -1, which
                    // results when all other indicators are 0 and InterfacciaCasaLavoro gives -1.
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
                }
                else if (res >= 8 && res <= 14)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
                }
                else if (res >= 15 && res <= 27)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
                }
                else
                {
                    // Only standard sums above 27 get here.
                    throw new Exception("caso non previsto in AreaContestoLavoro!");
                }
            }
            return at;
        }
        /// <summary>
        /// ISPESL reads 11 answers (b.1.1 to b.1.11) in a loop; the standard checklist reads 9. The
        /// loop keeps the same null rule, since tot + null is null.
        /// </summary>
        public static CRisultatoIndicatoreSpisal FunzioneCulturaOrganizzativa(CQuestionarioSpisal quest)
        {
            int? tot; //result

            // Computed once and reused for both the reads and the band choice, so the question
            // count and the limits always belong to the same variant.
            bool isIspesl = (quest is CQuestionarioISPESL);
            if (isIspesl)
            {
                // The first answer seeds tot, so a null here already fixes the result as null,
                // whatever the loop adds.
                tot = quest.GetRispostaByCodice("b.1.1").Valore;
                // ind runs from 2 to 11 inclusive and builds the codes b.1.2 to b.1.11 by string
                // concatenation; together with b.1.1 that makes 11 reads.
                for (int ind = 2; ind <= 11; ind++)
                {
                    // Every code is still read after tot becomes null, because lifted addition
                    // simply keeps it null.
                    tot = tot + quest.GetRispostaByCodice("b.1." + ind).Valore;
                }
            }
            else
            {
                // The standard checklist stops at b.1.9, so answers b.1.10 and b.1.11 are not read
                // here even if they exist.
                var r1 = quest.GetRispostaByCodice("b.1.1").Valore;
                var r2 = quest.GetRispostaByCodice("b.1.2").Valore;
                var r3 = quest.GetRispostaByCodice("b.1.3").Valore;
                var r4 = quest.GetRispostaByCodice("b.1.4").Valore;
                var r5 = quest.GetRispostaByCodice("b.1.5").Valore;
                var r6 = quest.GetRispostaByCodice("b.1.6").Valore;
                var r7 = quest.GetRispostaByCodice("b.1.7").Valore;
                var r8 = quest.GetRispostaByCodice("b.1.8").Valore;
                var r9 = quest.GetRispostaByCodice("b.1.9").Valore;

                tot = r1 + r2 + r3 + r4 + r5 + r6 + r7 + r8 + r9;
            }
            if (!tot.HasValue) return null;
            CRisultatoIndicatoreSpisal at = new CRisultatoIndicatoreSpisal();
            at.Valore = tot.Value;
            // ISPESL: 0-4 basso, 5-7 medio, 8-11 alto. Standard: 0-2 basso, 3-5 medio, 6-9 alto.
            if (isIspesl)
            {
                // Worked example: an ISPESL total of 7 is medio and 8 is alto. A standard total of
                // 7 is already alto, because the standard limits are lower.
                at.MaxVal = 11;
                if (at.Valore <= 4)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
                }
                else if (at.Valore >= 5 && at.Valore <= 7)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
                }
                else if (at.Valore >= 8 && at.Valore <= 11)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
                }
                else
                {
                    // Only ISPESL totals above 11 reach this throw; totals at or below 4,
                    // negatives included, are basso.
                    throw new Exception("caso non previsto in FunzioneCulturaOrganizzativa!");
                }
            }
            else
            {
                // MaxVal 9 matches the nine answers read in the standard branch.
                at.MaxVal = 9;
                if (at.Valore <= 2)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
                }
                else if (at.Valore >= 3 && at.Valore <= 5)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
                }
                else if (at.Valore >= 6 && at.Valore <= 9)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
                }
                else
                {
                    // Only standard totals above 9 get here.
                    throw new Exception("caso non previsto in FunzioneCulturaOrganizzativa!");
                }
            }
            return at;
        }
        /// <summary>
        /// Same four questions and bands in both variants: 0-1 basso, 2-3 medio, only 4 is alto.
        /// </summary>
        public static CRisultatoIndicatoreSpisal RuoloInOrganizzazione(CQuestionarioSpisal quest)
        {
            int? tot; //result

            //modalità per calcolare: tot risposte con valore 1 È sempre 0...1 (NON nel modello...)
            var r1 = quest.GetRispostaByCodice("b.2.1").Valore;
            var r2 = quest.GetRispostaByCodice("b.2.2").Valore;
            var r3 = quest.GetRispostaByCodice("b.2.3").Valore;
            var r4 = quest.GetRispostaByCodice("b.2.4").Valore;

            // Both variants read the same four codes, b.2.1 to b.2.4, so unlike most of its
            // neighbours this method never tests the checklist type.
            tot = r1 + r2 + r3 + r4;

            if (!tot.HasValue) return null;
            CRisultatoIndicatoreSpisal at = new CRisultatoIndicatoreSpisal();
            at.Valore = tot.Value;
            // With MaxVal 4, a total of 3 shows as 75% but is still only medio, because alto needs
            // exactly 4.
            at.MaxVal = 4;
            if (at.Valore <= 1)
            {
                at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
            }
            else if (at.Valore >= 2 && at.Valore <= 3)
            {
                at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
            }
            else if (at.Valore == 4)
            {
                // This is an equality test, not a range, so a total of 5 or more falls through to
                // the throw.
                at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
            }
            else
            {
                throw new Exception("caso non previsto in RuoloInOrganizzazione!");
            }
            return at;
        }
        /// <summary>
        /// ISPESL reads three questions (b.3.1 to b.3.3), the standard checklist six.
        /// </summary>
        public static CRisultatoIndicatoreSpisal EvoluzioneCarriera(CQuestionarioSpisal quest)
        {
            int? tot; //result

            // The ISPESL variant reads only b.3.1 to b.3.3; b.3.4 to b.3.6 are read only for the
            // standard checklist.
            bool isIspesl = (quest is CQuestionarioISPESL);
            if (isIspesl)
            {
                var r1 = quest.GetRispostaByCodice("b.3.1").Valore;
                var r2 = quest.GetRispostaByCodice("b.3.2").Valore;
                var r3 = quest.GetRispostaByCodice("b.3.3").Valore;

                tot = r1 + r2 + r3;
            }
            else
            {
                //modalità per calcolare: tot risposte con valore 1 È sempre 0...1 (NON nel modello...)
                var r1 = quest.GetRispostaByCodice("b.3.1").Valore;
                var r2 = quest.GetRispostaByCodice("b.3.2").Valore;
                var r3 = quest.GetRispostaByCodice("b.3.3").Valore;
                var r4 = quest.GetRispostaByCodice("b.3.4").Valore;
                var r5 = quest.GetRispostaByCodice("b.3.5").Valore;
                var r6 = quest.GetRispostaByCodice("b.3.6").Valore;

                // Worked example: standard answers summing to 4 give medio, shown as 67% of 6.
                tot = r1 + r2 + r3 + r4 + r5 + r6;
            }

            if (!tot.HasValue) return null;
            CRisultatoIndicatoreSpisal at = new CRisultatoIndicatoreSpisal();
            at.Valore = tot.Value;
            if (isIspesl)
            {
                // With a maximum of 3, each score has its own band: 0-1 basso, 2 medio, 3 alto.
                at.MaxVal = 3;
                if (at.Valore <= 1)
                {
                    // Totals of 0 and 1 share this band, so on ISPESL a single point out of three
                    // (33%) is still basso.
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
                }
                else if (at.Valore >= 2 && at.Valore <= 2)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
                }
                else if (at.Valore >= 3 && at.Valore <= 3)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
                }
                else
                {
                    // Only ISPESL totals above 3 reach this throw.
                    throw new Exception("caso non previsto in EvoluzioneCarriera!");
                }
            }
            else
            {
                // Standard: 0-2 basso, 3-4 medio, 5-6 alto.
                at.MaxVal = 6;
                // Standard worked example: 2 is basso (33%), 3 is medio (50%) and 5 is alto (83%).
                if (at.Valore <= 2)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
                }
                else if (at.Valore >= 3 && at.Valore <= 4)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
                }
                else if (at.Valore >= 5 && at.Valore <= 6)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
                }
                else
                {
                    // Only standard totals above 6 get here.
                    throw new Exception("caso non previsto in EvoluzioneCarriera!");
                }
            }
            return at;
        }
        /// <summary>
        /// Five questions in both variants: 0-1 basso, 2-3 medio, 4-5 alto.
        /// </summary>
        public static CRisultatoIndicatoreSpisal AutonomiaControlloLavoro(CQuestionarioSpisal quest)
        {
            int? tot; //result

            //modalità per calcolare: tot risposte con valore 1 È sempre 0...1 (NON nel modello...)
            var r1 = quest.GetRispostaByCodice("b.4.1").Valore;
            var r2 = quest.GetRispostaByCodice("b.4.2").Valore;
            var r3 = quest.GetRispostaByCodice("b.4.3").Valore;
            var r4 = quest.GetRispostaByCodice("b.4.4").Valore;
            var r5 = quest.GetRispostaByCodice("b.4.5").Valore;

            // Both variants read the same five codes, b.4.1 to b.4.5; any unanswered one makes tot
            // null.
            tot = r1 + r2 + r3 + r4 + r5;

            if (!tot.HasValue) return null;
            CRisultatoIndicatoreSpisal at = new CRisultatoIndicatoreSpisal();
            at.Valore = tot.Value;
            // Worked example: a total of 3 shows as 60% yet is medio; 4 reaches alto at 80%.
            at.MaxVal = 5;
            if (at.Valore <= 1)
            {
                at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
            }
            else if (at.Valore >= 2 && at.Valore <= 3)
            {
                at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
            }
            else if (at.Valore >= 4 && at.Valore <= 5)
            {
                at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
            }
            else
            {
                // Only totals above 5 reach this throw; totals at or below 1, negatives included,
                // are basso.
                throw new Exception("caso non previsto in AutonomiaControlloLavoro!");
            }
            return at;
        }
        /// <summary>
        /// Three questions in both variants: 0-1 basso, 2 medio, 3 alto.
        /// </summary>
        public static CRisultatoIndicatoreSpisal RapportiInterpersonali(CQuestionarioSpisal quest)
        {
            int? tot; //result

            //modalità per calcolare: tot risposte con valore 1 È sempre 0...1 (NON nel modello...)
            var r1 = quest.GetRispostaByCodice("b.5.1").Valore;
            var r2 = quest.GetRispostaByCodice("b.5.2").Valore;
            var r3 = quest.GetRispostaByCodice("b.5.3").Valore;

            // Both variants read b.5.1 to b.5.3; tot is null when any of the three is unanswered.
            tot = r1 + r2 + r3;

            if (!tot.HasValue) return null;
            CRisultatoIndicatoreSpisal at = new CRisultatoIndicatoreSpisal();
            at.Valore = tot.Value;
            // With MaxVal 3, the percentages shown for totals 0 to 3 are 0%, 33%, 67% and 100%.
            at.MaxVal = 3;
            if (at.Valore <= 1)
            {
                at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
            }
            else if (at.Valore == 2)
            {
                at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
            }
            else if (at.Valore == 3)
            {
                at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
            }
            else
            {
                // Only totals above 3 get here.
                throw new Exception("caso non previsto in RapportiInterpersonali!");
            }
            return at;
        }
        /// <summary>
        /// Scored as a correction, not a band. A total of 0 gives -1, any other total gives 0. The
        /// band is always indefinito and MaxVal is -1, so GetPercentualeFromRis returns null for
        /// it.
        /// </summary>
        public static CRisultatoIndicatoreSpisal InterfacciaCasaLavoro(CQuestionarioSpisal quest)
        {
            int? tot; //result

            // ISPESL also reads b.6.4, and that answer enters the same total that the zero test
            // below checks.
            bool isIspesl = (quest is CQuestionarioISPESL);
            if (isIspesl)
            {
                var r1 = quest.GetRispostaByCodice("b.6.1").Valore;
                var r2 = quest.GetRispostaByCodice("b.6.2").Valore;
                var r3 = quest.GetRispostaByCodice("b.6.3").Valore;
                var r4 = quest.GetRispostaByCodice("b.6.4").Valore;

                tot = r1 + r2 + r3 + r4;
            }
            else
            {
                //modalità per calcolare: tot risposte con valore 1 È sempre 0...1 (NON nel modello...)
                var r1 = quest.GetRispostaByCodice("b.6.1").Valore;
                var r2 = quest.GetRispostaByCodice("b.6.2").Valore;
                var r3 = quest.GetRispostaByCodice("b.6.3").Valore;

                tot = r1 + r2 + r3;
            }

            // A missing answer still gives null here, which voids AreaContestoLavoro even though
            // this indicator can only be -1 or 0.
            if (!tot.HasValue) return null;
            CRisultatoIndicatoreSpisal at = new CRisultatoIndicatoreSpisal();
            // MaxVal -1 marks that no percentage applies.
            at.MaxVal = -1;
            // Worked example: three standard answers of 0 give a total of 0 and a Valore of -1,
            // while answers 0, 1, 0 give 0. The raw total itself is not kept anywhere in the
            // result.
            if (tot.Value == 0)
            {
                at.Valore = -1;
            }
            else
            {
                at.Valore = 0;
            }
            // With indefinito, GetColoreFascia returns white and GetDescrizioneFascia and
            // GetNoteFascia return empty strings for this indicator.
            at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.indefinito;
            return at;
        }

        /// <summary>
        /// Sums the four content indicators; any null indicator makes the area null.
        /// </summary>
        public static CRisultatoIndicatoreSpisal AreaContenutoLavoro(CQuestionarioSpisal quest)
        {

            // As in AreaContestoLavoro, all four indicators run before the null test, so an
            // out-of-range total in any of them throws even when another one is incomplete.
            CRisultatoIndicatoreSpisal b1 = AmbienteAttrezzatureLavoro(quest);
            CRisultatoIndicatoreSpisal b2 = PianificazioneCompiti(quest);
            CRisultatoIndicatoreSpisal b3 = CaricoRitmoLavoro(quest);
            CRisultatoIndicatoreSpisal b4 = OrarioLavoro(quest);

            if (b1 == null || b2 == null || b3 == null || b4 == null) return null;
            CRisultatoIndicatoreSpisal at = new CRisultatoIndicatoreSpisal();
            // Worked example on ISPESL: 6 + 3 + 5 + 4 = 18, which is medio and shows as 50% of 36.
            int res = b1.Valore + b2.Valore + b3.Valore + b4.Valore;
            at.Valore = res;
            if ((quest is CQuestionarioISPESL))
            {
                // 36 is the sum of the ISPESL indicator maxima 13 + 6 + 9 + 8.
                at.MaxVal = 36;
                // ISPESL bands: up to 13 basso, 14-25 medio, 26-36 alto.
                if (res <= 13)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
                }
                else if (res >= 14 && res <= 25)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
                }
                else if (res >= 26 && res <= 36)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
                }
                else
                {
                    // Only ISPESL sums above 36 get here.
                    throw new Exception("caso non previsto in AreaContenutoLavoro!");
                }
            }
            else
            {
                // 32 is the sum of the standard indicator maxima 11 + 5 + 8 + 8.
                at.MaxVal = 32;
                // Standard bands: up to 8 basso, 9-16 medio, 17-32 alto.
                if (res <= 8)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
                }
                else if (res >= 9 && res <= 16)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
                }
                else if (res >= 17 && res <= 32)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
                }
                else
                {
                    // Only standard sums above 32 get here.
                    throw new Exception("caso non previsto in AreaContenutoLavoro!");
                }
            }
            return at;
        }
        /// <summary>
        /// ISPESL reads 13 questions (c.1.1 to c.1.13), the standard checklist 11.
        /// </summary>
        public static CRisultatoIndicatoreSpisal AmbienteAttrezzatureLavoro(CQuestionarioSpisal quest)
        {
            int? tot; //result

            // The ISPESL branch adds c.1.12 and c.1.13; the standard branch never reads them.
            bool isIspesl = (quest is CQuestionarioISPESL);
            if (isIspesl)
            {
                var r01 = quest.GetRispostaByCodice("c.1.1").Valore;
                var r02 = quest.GetRispostaByCodice("c.1.2").Valore;
                var r03 = quest.GetRispostaByCodice("c.1.3").Valore;
                var r04 = quest.GetRispostaByCodice("c.1.4").Valore;
                var r05 = quest.GetRispostaByCodice("c.1.5").Valore;
                var r06 = quest.GetRispostaByCodice("c.1.6").Valore;
                var r07 = quest.GetRispostaByCodice("c.1.7").Valore;
                var r08 = quest.GetRispostaByCodice("c.1.8").Valore;
                var r09 = quest.GetRispostaByCodice("c.1.9").Valore;
                var r10 = quest.GetRispostaByCodice("c.1.10").Valore;
                var r11 = quest.GetRispostaByCodice("c.1.11").Valore;
                var r12 = quest.GetRispostaByCodice("c.1.12").Valore;
                var r13 = quest.GetRispostaByCodice("c.1.13").Valore;

                tot = r01 + r02 + r03 + r04 + r05 + r06 + r07 + r08 + r09 + r10 + r11 + r12 + r13;
            }
            else
            {
                //modalità per calcolare: tot risposte con valore 1 È sempre 0...1 (NON nel modello...)
                var r01 = quest.GetRispostaByCodice("c.1.1").Valore;
                var r02 = quest.GetRispostaByCodice("c.1.2").Valore;
                var r03 = quest.GetRispostaByCodice("c.1.3").Valore;
                var r04 = quest.GetRispostaByCodice("c.1.4").Valore;
                var r05 = quest.GetRispostaByCodice("c.1.5").Valore;
                var r06 = quest.GetRispostaByCodice("c.1.6").Valore;
                var r07 = quest.GetRispostaByCodice("c.1.7").Valore;
                var r08 = quest.GetRispostaByCodice("c.1.8").Valore;
                var r09 = quest.GetRispostaByCodice("c.1.9").Valore;
                var r10 = quest.GetRispostaByCodice("c.1.10").Valore;
                var r11 = quest.GetRispostaByCodice("c.1.11").Valore;

                tot = r01 + r02 + r03 + r04 + r05 + r06 + r07 + r08 + r09 + r10 + r11;
            }

            if (!tot.HasValue) return null;
            CRisultatoIndicatoreSpisal at = new CRisultatoIndicatoreSpisal();
            at.Valore = tot.Value;
            if (isIspesl)
            {
                // ISPESL: 0-5 basso, 6-9 medio, 10-13 alto. Standard: 0-3 basso, 4-7 medio, 8-11
                // alto.
                at.MaxVal = 13;
                // Worked example: a total of 7 is medio on ISPESL (54% of 13) and also medio on
                // the standard checklist (64% of 11). A total of 8 is still medio on ISPESL but
                // alto on the standard checklist.
                if (at.Valore <= 5)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
                }
                else if (at.Valore >= 6 && at.Valore <= 9)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
                }
                else if (at.Valore >= 10 && at.Valore <= 13)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
                }
                else
                {
                    // Only ISPESL totals above 13 reach this throw.
                    throw new Exception("caso non previsto in AmbienteAttrezzatureLavoro!");
                }
            }
            else
            {
                at.MaxVal = 11;
                if (at.Valore <= 3)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
                }
                else if (at.Valore >= 4 && at.Valore <= 7)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
                }
                else if (at.Valore >= 8 && at.Valore <= 11)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
                }
                else
                {
                    // Only standard totals above 11 get here.
                    throw new Exception("caso non previsto in AmbienteAttrezzatureLavoro!");
                }
            }
            return at;
        }
        /// <summary>
        /// ISPESL reads six questions, the standard checklist five. Only MaxVal differs; both
        /// variants share the bands below.
        /// </summary>
        public static CRisultatoIndicatoreSpisal PianificazioneCompiti(CQuestionarioSpisal quest)
        {
            int? tot; //result

            // Here the flag picks only the question count and MaxVal; the banding below is the
            // same for both variants.
            bool isIspesl = (quest is CQuestionarioISPESL);
            if (isIspesl)
            {
                var r1 = quest.GetRispostaByCodice("c.2.1").Valore;
                var r2 = quest.GetRispostaByCodice("c.2.2").Valore;
                var r3 = quest.GetRispostaByCodice("c.2.3").Valore;
                var r4 = quest.GetRispostaByCodice("c.2.4").Valore;
                var r5 = quest.GetRispostaByCodice("c.2.5").Valore;
                var r6 = quest.GetRispostaByCodice("c.2.6").Valore;
                tot = r1 + r2 + r3 + r4 + r5 + r6;
            }
            else
            {
                //modalità per calcolare: tot risposte con valore 1 È sempre 0...1 (NON nel modello...)
                var r1 = quest.GetRispostaByCodice("c.2.1").Valore;
                var r2 = quest.GetRispostaByCodice("c.2.2").Valore;
                var r3 = quest.GetRispostaByCodice("c.2.3").Valore;
                var r4 = quest.GetRispostaByCodice("c.2.4").Valore;
                var r5 = quest.GetRispostaByCodice("c.2.5").Valore;

                tot = r1 + r2 + r3 + r4 + r5;
            }

            if (!tot.HasValue) return null;
            CRisultatoIndicatoreSpisal at = new CRisultatoIndicatoreSpisal();
            at.Valore = tot.Value;
            if (isIspesl)
            {
                // Worked example: a total of 5 is alto in both variants, but it shows as 83% of 6
                // on ISPESL and as 100% of 5 on the standard checklist.
                at.MaxVal = 6;
            }
            else // NON È "checklist specifica per ISPESL"
            {
                at.MaxVal = 5;
            }
            // Shared bands: 0-2 basso, 3-4 medio, 5-6 alto. On the standard checklist the maximum
            // is 5, so only 5 reaches alto.
            if (at.Valore <= 2)
            {
                at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
            }
            else if (at.Valore >= 3 && at.Valore <= 4)
            {
                at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
            }
            else if (at.Valore >= 5 && at.Valore <= 6)
            {
                at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
            }
            else
            {
                // Only totals above 6 get here, in either variant.
                throw new Exception("caso non previsto in PianificazioneCompiti!");
            }
            return at;
        }
        /// <summary>
        /// ISPESL reads nine questions, the standard checklist eight.
        /// </summary>
        public static CRisultatoIndicatoreSpisal CaricoRitmoLavoro(CQuestionarioSpisal quest)
        {
            int? tot; //result

            // ISPESL also reads c.3.9; both branches leave tot null if any answer they read is
            // missing.
            bool isIspesl = (quest is CQuestionarioISPESL);
            if (isIspesl)
            {
                var r1 = quest.GetRispostaByCodice("c.3.1").Valore;
                var r2 = quest.GetRispostaByCodice("c.3.2").Valore;
                var r3 = quest.GetRispostaByCodice("c.3.3").Valore;
                var r4 = quest.GetRispostaByCodice("c.3.4").Valore;
                var r5 = quest.GetRispostaByCodice("c.3.5").Valore;
                var r6 = quest.GetRispostaByCodice("c.3.6").Valore;
                var r7 = quest.GetRispostaByCodice("c.3.7").Valore;
                var r8 = quest.GetRispostaByCodice("c.3.8").Valore;
                var r9 = quest.GetRispostaByCodice("c.3.9").Valore;

                tot = r1 + r2 + r3 + r4 + r5 + r6 + r7 + r8 + r9;
            }
            else
            {
                //modalità per calcolare: tot risposte con valore 1 È sempre 0...1 (NON nel modello...)
                var r1 = quest.GetRispostaByCodice("c.3.1").Valore;
                var r2 = quest.GetRispostaByCodice("c.3.2").Valore;
                var r3 = quest.GetRispostaByCodice("c.3.3").Valore;
                var r4 = quest.GetRispostaByCodice("c.3.4").Valore;
                var r5 = quest.GetRispostaByCodice("c.3.5").Valore;
                var r6 = quest.GetRispostaByCodice("c.3.6").Valore;
                var r7 = quest.GetRispostaByCodice("c.3.7").Valore;
                var r8 = quest.GetRispostaByCodice("c.3.8").Valore;

                tot = r1 + r2 + r3 + r4 + r5 + r6 + r7 + r8;
            }
            if (!tot.HasValue) return null;
            CRisultatoIndicatoreSpisal at = new CRisultatoIndicatoreSpisal();
            at.Valore = tot.Value;
            // ISPESL: 0-4 basso, 5-7 medio, 8-9 alto. Standard: 0-2 basso, 3-5 medio, 6-8 alto.
            if (isIspesl)
            {
                // Worked example: 5 is medio on ISPESL (56% of 9) and also medio on the standard
                // checklist (62% of 8, since 62.5 rounds to even). A total of 6 is medio on ISPESL
                // but alto on the standard checklist.
                at.MaxVal = 9;
                if (at.Valore <= 4)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
                }
                else if (at.Valore >= 5 && at.Valore <= 7)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
                }
                else if (at.Valore >= 8 && at.Valore <= 9)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
                }
                else
                {
                    // Only ISPESL totals above 9 reach this throw.
                    throw new Exception("caso non previsto in CaricoRitmoLavoro!");
                }
            }
            else
            {
                at.MaxVal = 8;
                if (at.Valore <= 2)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
                }
                else if (at.Valore >= 3 && at.Valore <= 5)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
                }
                else if (at.Valore >= 6 && at.Valore <= 8)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
                }
                else
                {
                    // Only standard totals above 8 reach this throw.
                    throw new Exception("caso non previsto in CaricoRitmoLavoro!");
                }
            }
            return at;
        }
        /// <summary>
        /// Eight questions in both variants: 0-2 basso, 3-5 medio, 6-8 alto.
        /// </summary>
        public static CRisultatoIndicatoreSpisal OrarioLavoro(CQuestionarioSpisal quest)
        {
            int? tot; //result

            //modalità per calcolare: tot risposte con valore 1 (è sempre 0/1 e non è parte di modelli)
            var r1 = quest.GetRispostaByCodice("c.4.1").Valore;
            var r2 = quest.GetRispostaByCodice("c.4.2").Valore;
            var r3 = quest.GetRispostaByCodice("c.4.3").Valore;
            var r4 = quest.GetRispostaByCodice("c.4.4").Valore;
            var r5 = quest.GetRispostaByCodice("c.4.5").Valore;
            var r6 = quest.GetRispostaByCodice("c.4.6").Valore;
            var r7 = quest.GetRispostaByCodice("c.4.7").Valore;
            var r8 = quest.GetRispostaByCodice("c.4.8").Valore;

            // Both variants read the same eight codes, c.4.1 to c.4.8, so there is no variant
            // test.
            tot = r1 + r2 + r3 + r4 + r5 + r6 + r7 + r8;

            if (!tot.HasValue) return null;
            CRisultatoIndicatoreSpisal at = new CRisultatoIndicatoreSpisal();
            at.Valore = tot.Value;
            // Worked example: a total of 5 is medio at 62% (62.5 rounded to even), and 6 is alto
            // at 75%.
            at.MaxVal = 8;
            if (at.Valore <= 2)
            {
                at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
            }
            else if (at.Valore >= 3 && at.Valore <= 5)
            {
                at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
            }
            else if (at.Valore >= 6 && at.Valore <= 8)
            {
                at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
            }
            else
            {
                // Only totals above 8 get here.
                throw new Exception("caso non previsto in OrarioLavoro!");
            }
            return at;
        }
        /// <summary>
        /// Serve per la versione pubblica del modello, 
        /// in cui le molestie probabilmente vogliono dire alto rischio sempre...
        /// </summary>
        /// <param name="quest"></param>
        /// <returns></returns>
        public static bool EsistonoIstanzePerMolestie(CQuestionarioBase quest)
        {
            // A null checklist gives false rather than an exception.
            if (quest == null) return false;
            // ISPESL checklists never report harassment here, which matches
            // CalcolaStressLavoroCorrelato setting Molestie to false in both of its ISPESL
            // branches.
            if (quest is CQuestionarioISPESL) return false;
            // Uses the base-type lookup, so any CQuestionarioBase can be checked; a null answer
            // object for a.1.11 means no harassment.
            CRispostaBase rispCheck = quest.GetRispostaByCodice("a.1.11");
            if (rispCheck != null)
            {
                // Indice is read here, not Valore, so the scoring value of a.1.11 plays no part in
                // this check.
                int? indice= rispCheck.Indice;
                // True only when Indice holds exactly 1; a null Indice, 0 or any other value gives
                // false.
                if (indice.GetValueOrDefault() == 1  && indice != null)
                {
                    return true;
                }
            }
            return false;
        }
        /// <summary>
        /// Calcola il totale dello stress lavoro correlato (somma delle aree)
        /// </summary>
        /// <param name="quest"></param>qualsiasi tipo di checklist...sia generale, sia ISPESL
        /// <returns></returns>
        public static CRisultatoFinaleStressSpisal CalcolaStressLavoroCorrelato(CQuestionarioSpisal quest, bool finoA10)
        {
            // All three areas are computed first for both variants, even when the ISPESL up-to-10
            // path later uses only the first. An out-of-range total in the context or content area
            // therefore throws on that path too.
            CRisultatoIndicatoreSpisal rai = AreaIndicatoriAziendali(quest);
            CRisultatoIndicatoreSpisal rcl = AreaContestoLavoro(quest);
            CRisultatoIndicatoreSpisal rcont = AreaContenutoLavoro(quest);
            // The result object is built before the null checks; on each null return below it is
            // simply dropped.
            CRisultatoFinaleStressSpisal at = new CRisultatoFinaleStressSpisal();
            if ((quest is CQuestionarioISPESL))
            {
                // On ISPESL, a missing company-indicator answer returns null before the up-to-10
                // shortcut is even considered.
                if (rai == null) return null;
                // ISPESL with finoA10: an area-indicator score of 0 or 2 (the only values
                // AreaIndicatoriAziendali gives that are 2 or less) decides the result alone, on a
                // 0-5 scale. The context and content areas are then not required.
                if (finoA10 && rai.Valore <= 2)
                {
                    at.Molestie = false;
                    at.Valore = rai.Valore;
                    // Inside this branch finoA10 is already true, so MaxVal is always 5 and
                    // GetPercentualeFromRis gives either 0% or 40%.
                    at.MaxVal = (finoA10) ? 5 : -1;
                    int res = at.Valore;
                    // 0 gives basso and 2 gives medio. The alto branch is reached only by 5, which
                    // the outer test excludes.
                    if (res < 2)
                    {
                        // Worked example: a rai.Valore of 0 lands here as basso; a value of 2
                        // fails res < 2 and becomes medio.
                        at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
                    }
                    else if (res < 5)
                    {
                        at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
                    }
                    else if (res <=5)
                    {
                        at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
                    }
                    else
                    {
                        throw new Exception("caso non previsto in CalcolaStressLavoroCorrelato!");
                    }
                }
                else
                {
                    // Full ISPESL sum out of 67 (5 + 26 + 36): up to 17 basso, 18-34 medio, 35-67
                    // alto. For example, 2 + 10 + 15 = 27 is medio. Harassment is never set for
                    // ISPESL.
                    if (rcl == null || rcont == null) return null;
                    at.Molestie = false;
                    int res = rai.Valore + rcl.Valore + rcont.Valore;
                    at.Valore = res;
                    at.MaxVal = 67;
                    if (res <= 17)
                    {
                        at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
                    }
                    else if (res >= 18 && res <= 34)
                    {
                        at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
                    }
                    else if (res >= 35 && res <= 67)
                    {
                        at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
                    }
                    else
                    {
                        // Only an ISPESL sum above 67 gets here.
                        throw new Exception("caso non previsto in CalcolaStressLavoroCorrelato!");
                    }
                }
            }
            else
            {
                // Standard checklist: the sum out of 64 (5 + 27 + 32) is always kept in Valore,
                // even when harassment forces the band to alto.
                if (rai == null || rcl == null || rcont == null) return null;
                // On the standard checklist finoA10 is ignored, and all three areas are always
                // summed.
                int res = rai.Valore + rcl.Valore + rcont.Valore;
                at.Valore = res;
                // With MaxVal 64, the limits 16 and 32 below are exactly 25% and 50%, the
                // thresholds that GetDescrizioneFascia quotes.
                at.MaxVal = 64;
                // Checked after the score is known but before banding, so harassment can replace
                // the band without changing Valore.
                bool molestie = EsistonoIstanzePerMolestie(quest);
                // Reported harassment overrides the score, so a sum of 10 with harassment is still
                // alto.
                if (molestie)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
                }
                else if (res <= 16)
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso;
                }
                else if (res > 16 && res <= 32)
                {
                    // The strict > 16 mirrors the <= 16 of the previous test, so 16 is basso and
                    // 17 is medio.
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio;
                }
                else if (res > 32 && res <= 64) 
                {
                    at.Fascia = CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto;
                }
                else
                {
                    // Only a sum above 64 reaches this throw. A checklist with harassment never
                    // gets here, because the first test catches it first.
                    throw new Exception("caso non previsto in CalcolaStressLavoroCorrelato!");
                }
                // Stored on the result so that callers can tell an alto caused by harassment from
                // one caused by the score.
                at.Molestie = molestie;
            }
            //aggiungo note automatiche
            at.Note = GetNoteFascia(at.Fascia);
            // Note and Descrizione both come from the final band, so a harassment override also
            // switches them to the alto texts. They are empty only for indefinito, which this
            // method never assigns.
            at.Descrizione = GetDescrizioneFascia(at.Fascia);
            return at;
        }
        /// <summary>
        /// Returns the percentage with no decimals and a % sign, or "--" when no percentage
        /// applies.
        /// </summary>
        public static string GetPercentualeFromRisAsString(CRisultatoIndicatoreSpisal ris)
        {
            // Leaves the null and zero-maximum cases to GetPercentualeFromRis, so both a null
            // result and the MaxVal of -1 from InterfacciaCasaLavoro print "--".
            decimal? perc = GetPercentualeFromRis(ris);
            if (perc != null)
            {
                // The "##0" format always prints at least one digit, so 0 becomes "0%" and 40
                // becomes "40%". The value is already whole, so nothing is rounded at this step.
                return perc.Value.ToString("##0") + "%";                        
            }
            return "--";
        }
        /// <summary>
        /// Percentage of Valore over MaxVal, rounded with decimal.Round (banker's rounding, so 12.5
        /// becomes 12). For example, 27 of 67 is 40.298..., which gives 40. Null for a null result
        /// or a MaxVal of 0 or less, which avoids division by zero.
        /// </summary>
        public static decimal? GetPercentualeFromRis(CRisultatoIndicatoreSpisal ris)
        {
            // The MaxVal > 0 guard also covers the -1 marker set by InterfacciaCasaLavoro.
            if (ris != null && ris.MaxVal > 0)
            {
                decimal valInt = Convert.ToDecimal(ris.Valore);
                decimal maxInt = Convert.ToDecimal(ris.MaxVal);
                // The division happens before the multiplication by 100, in decimal arithmetic.
                // For 13 of 27 that is 0.48148... times 100, which is then rounded to 48.
                decimal rapp = valInt / maxInt * 100;
                return decimal.Round(rapp);
            }
            return null;
        }
            
        /// <summary>
        /// Although this is an instance method, it reads no instance state. It only forwards to the
        /// given area model, so the area passed in, not this object's child models, decides which
        /// questions are returned.
        /// </summary>
        public IList<CQuesito> GetQuesitiIndicatore(CQuestionarioModelloArea modelloArea, EQuesTipoDimensione indicatore)
        {
            return modelloArea.GetQuesitiIndicatore(indicatore);
        }
        /// <summary>
        /// Trova la checklist col punteggio maggiore di stress lavoro correlato 
        /// (e un rischio di molestie, emerso almeno una volta)
        /// </summary>
        /// <param name="listaChecklist"></param>
        /// <param name="presentiMolestie"></param>
        /// <returns></returns>
        public static CQuestionarioSpisal GetWorstCheckList(IList<CQuestionarioSpisal> listaChecklist, out bool presentiMolestie, bool finoA10)
        {
            // Stays null if the list is empty or every checklist yields a null result, so callers
            // must handle a null return.
            CQuestionarioSpisal quest = null;
            // Scores are compared as a share of their own maximum, because an ISPESL checklist up to
            // 10 workers may be scored out of 5 while another is scored out of 67.
            decimal maxVal = decimal.MinValue;
            // Harassment is accumulated over every checklist, not only the one finally chosen, so
            // presentiMolestie can be true while the chosen checklist has no harassment itself.
            bool molestiePresenti = false;
            foreach (CQuestionarioSpisal q in listaChecklist)
            {
                // Once molestiePresenti is true, || short-circuits and later checklists are not
                // checked for harassment again.
                molestiePresenti = molestiePresenti || CQuestionarioModelloSpisal.EsistonoIstanzePerMolestie(q);
                // Every checklist is scored with the same finoA10 flag; one that throws on an
                // out-of-range total aborts the whole search.
                CRisultatoFinaleStressSpisal ris = CQuestionarioModelloSpisal.CalcolaStressLavoroCorrelato(q, finoA10);
                // MaxVal is 5, 64 or 67 for every non-null result of CalcolaStressLavoroCorrelato,
                // so this never divides by zero. The strict > keeps the earlier checklist on a
                // tie. Example: an ISPESL score of 2 of 5 (0.4) loses to a standard score of 30 of
                // 64 (0.46875).
                if (ris != null && (decimal)ris.Valore / ris.MaxVal > maxVal)
                {
                    maxVal = (decimal)ris.Valore / ris.MaxVal;
                    quest = q;
                }
            }
            // The out value is set only after the loop completes.
            presentiMolestie = molestiePresenti;
            return quest;
        }
        #region IQuestionarioModello Members

        /// <summary>
        /// Routes by the first character of the code. An empty code makes Substring throw, and a
        /// null code throws NullReferenceException.
        /// </summary>
        public override CQuesito GetQuesitoByCodice(string codice)
        {
            // The comparison is ordinal and case-sensitive, so a code starting with "A" matches
            // none of the branches.
            if (codice.Substring(0, 1) == "a")
            {
                return m_ModelloIndGenerali.GetQuesitoByCodice(codice);
            }
            else if (codice.Substring(0, 1) == "b")
            {
                return m_ModelloContesto.GetQuesitoByCodice(codice);
            }
            else if (codice.Substring(0, 1) == "c")
            {
                return m_ModelloContenuto.GetQuesitoByCodice(codice);
            }
            else
            {
                // Codes outside the a, b and c groups give null rather than an exception.
                return null;
            }
        }

        #endregion
        /// <summary>
        /// Indefinito and unknown bands both get white.
        /// </summary>
        public static Color GetColoreFascia(CRisultatoIndicatoreSpisal.ETipoFasciaSpisal fascia)
        {
            switch (fascia)
            {
                case CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso: return BACKCOLOR_BASSO;
                case CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio: return BACKCOLOR_MEDIO;
                case CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto: return BACKCOLOR_ALTO;
                case CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.indefinito: return BACKCOLOR_INDEF;
                default: return BACKCOLOR_INDEF;
            }
        }
        /// <summary>
        /// Returns the advice text that CalcolaStressLavoroCorrelato stores in Note. Paragraphs are
        /// joined with Environment.NewLine, so the line breaks follow the running platform.
        /// </summary>
        public static string GetNoteFascia(CRisultatoIndicatoreSpisal.ETipoFasciaSpisal fascia)
        {
            switch (fascia)
            {
                case CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso:
                    return
                    "L’analisi degli indicatori non evidenzia particolari condizioni organizzative che possono determinare la presenza di stress correlato allavoro, " +
                    "si consiglia di monitorare l’organizzazione ogni due anni (in assenza di cambiamenti organizzativi)." + Environment.NewLine +
                    "Per ogni eventuale condizione identificata in zona di rischio medio, è comunque consigliabile adottare le azioni di miglioramento evidenziate.";
                case CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio:
                    return
                    "L’analisi degli indicatori evidenzia condizioni organizzative che possono determinare la presenza di stress correlato al lavoro." + Environment.NewLine +
                    "Per ogni condizione identificata si devono adottare comunque le azioni di miglioramento mirate." + Environment.NewLine +
                    "Si consiglia di attuare una politica di prevenzione per lo stress al lavoro e di coinvolgere attivamente il medico competente ed i preposti. " +
                    "Monitoraggio annuale degli indicatori." + Environment.NewLine +
                    "Se le azioni di miglioramento non determinano un miglioramento entro un anno, sarà necessaria la somministrazione di questionari soggettivi.";
                case CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto:
                    return
                    "L’analisi degli indicatori evidenzia condizioni organizzative che indicano la presenza di stress correlato al lavoro." +
                    " Si deve effettuare una valutazione della percezione dello stress dei lavoratori, coinvolgendo il medico competente o altre figure specializzate." + Environment.NewLine +
                    "Monitoraggio delle condizioni di stress e dell’efficacia delle azioni di miglioramento.";
                case CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.indefinito:
                    return "";
                default: return "";
            }
        }
        /// <summary>
        /// Appends the percentage range of the band to its short label. Indefinito and unknown
        /// bands give an empty string.
        /// </summary>
        public static string GetDescrizioneFascia(CRisultatoIndicatoreSpisal.ETipoFasciaSpisal fascia)
        {
            // The short label is fetched for every band, but for indefinito and unknown values the
            // switch discards it.
            string initial = GetDescrizioneBreveFascia(fascia);

            switch (fascia)
            {
                case CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso:
                    // Example: basso gives "RISCHIO BASSO " followed by a line break and the range
                    // text, so the trailing space of the short label sits just before the break.
                    return initial + Environment.NewLine + "minore o uguale al 25%";
                case CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio:
                    return initial + Environment.NewLine + "maggiore di 25% e minore uguale del 50%";
                case CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto:
                    return initial + Environment.NewLine + "maggiore del 50%";
                case CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.indefinito:
                    return "";
                default: return "";
            }
        }
        /// <summary>
        /// Gives the short uppercase label for each band, which also forms the first line of
        /// GetDescrizioneFascia.
        /// </summary>
        public static string GetDescrizioneBreveFascia(CRisultatoIndicatoreSpisal.ETipoFasciaSpisal fascia)
        {
            switch (fascia)
            {
                case CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso:
                    // The trailing space is part of the returned label.
                    return "RISCHIO BASSO ";
                case CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio:
                  return "RISCHIO MEDIO";
                case CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto:
                    return "RISCHIO ALTO";
                case CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.indefinito:
                    return "";
                default: return "";
            }
        }


        /// <summary>
        /// Maps an indicator to its area (a, b or c question group), not to a risk band.
        /// </summary>
        public static CQuestionarioModelloSpisal.ETipoArea GetAreaIndicatore(EQuesTipoDimensione indicatore)
        {
            // The groups match the indicator sets summed by AreaIndicatoriAziendali,
            // AreaContestoLavoro and AreaContenutoLavoro, so indicators of the same area share a
            // colour in GetColoreIndicatore.
            switch (indicatore)
            {
                case EQuesTipoDimensione.aziendali: return CQuestionarioModelloSpisal.ETipoArea.indicatoriaziendali;
                case EQuesTipoDimensione.funzione_cultura_organizzativa: 
                case EQuesTipoDimensione.ruolo_in_organizzazione: 
                case EQuesTipoDimensione.evoluzione_carriera: 
                case EQuesTipoDimensione.autonomia_decisionale:
                case EQuesTipoDimensione.rapporti_interpersonali:
                case EQuesTipoDimensione.interfaccia_casa_lavoro: return CQuestionarioModelloSpisal.ETipoArea.contestolavoro;
                case EQuesTipoDimensione.ambiente_attrezzature:
                case EQuesTipoDimensione.pianificazione_compiti:
                case EQuesTipoDimensione.carico_ritmo_lavoro:
                case EQuesTipoDimensione.orario_lavoro: return CQuestionarioModelloSpisal.ETipoArea.contenutolavoro;
                case EQuesTipoDimensione.indefinito: return CQuestionarioModelloSpisal.ETipoArea.indefinito;
                // Unlike GetPunteggioIndicatore, an unknown indicator does not throw here.
                default  : return CQuestionarioModelloSpisal.ETipoArea.indefinito;
            }
        }
        /// <summary>
        /// Area colour for an indicator; an unmapped indicator gets gray.
        /// </summary>
        public static Color GetColoreIndicatore(EQuesTipoDimensione indicatore)
        {
            // The colour depends on the area only, so, for example, orario_lavoro and
            // ambiente_attrezzature both get BACKCOLOR_CONTENUTOLAVORO.
            ETipoArea areaInd = GetAreaIndicatore(indicatore);
            switch (areaInd)
            {
                case ETipoArea.indicatoriaziendali: return BACKCOLOR_INDIAZIENDALI;
                case ETipoArea.contestolavoro: return BACKCOLOR_CONTESTOLAVORO;
                case ETipoArea.contenutolavoro: return BACKCOLOR_CONTENUTOLAVORO;
                // Gray is not one of the static colour fields, so assigning to those fields does
                // not change it.
                case ETipoArea.indefinito: return Color.Gray;
                default: return Color.Gray;
            }
        }
    }


}
