/*
 * Checks the work-related stress calculations end to end with xUnit: Karasek scores with their
 * group distribution and statistics, the demographic filters that split questionnaires into
 * buckets, SPISAL and ISPESL checklist totals and risk bands, and the homogeneous-group nodes that
 * turn checklists into a risk level, a psychologist flag, automatic considerations and measure
 * indices. Questionnaires come from the private helpers. Karasek answers only the scored items,
 * with one index per scale. Spisal and Ispesl pass a list of high areas to Checklist.Compila,
 * which answers every item with its highest or lowest scoring option. Each test builds its own
 * model and questionnaires, so tests share no state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DvrDesign.Core.Domain;
using DvrDesign.Core.Domain.Stress;
using DvrDesign.Core.Domain.VRSLC;
using Xunit;
using Fascia = DvrDesign.Core.Domain.Stress.CRisultatoIndicatoreSpisal.ETipoFasciaSpisal;
using Distr = DvrDesign.Core.Domain.Stress.CQuestionarioModelloKarasek.CKarasekDistrubuzione;

namespace DvrDesign.Tests.Calc
{
    /// <summary>Work-related stress: Karasek questionnaire, SPISAL/ISPESL checklists, homogeneous groups.</summary>
    public class CalcStressTests
    {
        /// <summary>
        /// Nine scored decision latitude codes; the helper gives each of them the same index,
        /// reversed items included, so any reversal happens in the model's scoring.
        /// </summary>
        static readonly string[] ItemDL = { "3", "4", "5", "7", "9", "11", "6", "8", "10" };
        /// <summary>
        /// Fourteen scored job demand codes, all set to one shared index by the helper.
        /// </summary>
        static readonly string[] ItemJD = { "19", "20", "22", "23", "26", "27", "28", "29", "32", "21", "24", "25", "30", "31" };
        /// <summary>
        /// Eight scored social support codes, all set to one shared index by the helper.
        /// </summary>
        static readonly string[] ItemSS = { "48", "49", "51", "52", "53", "54", "56", "58" };

        /// <summary>Answers the scored Karasek items with one agreement index per scale (1-4).</summary>
        static CQuestionario Karasek(CQuestionarioModelloKarasek m, int dl, int jd, int ss)
        {
            CQuestionario q = new CQuestionario(m);
            // GetRispostaByCodice must find each listed code in the model; items outside the three
            // arrays stay unanswered.
            foreach (string c in ItemDL) q.GetRispostaByCodice(c).SetIndice(dl);
            foreach (string c in ItemJD) q.GetRispostaByCodice(c).SetIndice(jd);
            foreach (string c in ItemSS) q.GetRispostaByCodice(c).SetIndice(ss);
            return q;
        }

        static CQuestionarioSpisal Spisal(params string[] areeAlte)
        {
            // Aree turns the prefixes into a code predicate ("b" matches "b" and "b.x" but not
            // "b1"); with no prefixes every item gets its lowest-scoring answer.
            return Checklist.Compila(new CQuestionarioSpisal(), Checklist.Aree(areeAlte));
        }

        static CQuestionarioISPESL Ispesl(params string[] areeAlte)
        {
            return Checklist.Compila(new CQuestionarioISPESL(), Checklist.Aree(areeAlte));
        }

        [Fact]
        public void Karasek_PunteggiEDistribuzioneDelGruppo()
        {
            CQuestionarioModelloKarasek m = new CQuestionarioModelloKarasek();
            // Index 3 everywhere; its own DL, JD and SS scores are used later as the
            // distribution's cut points, so it sits on the medium line of every scale.
            CQuestionario medio = Karasek(m, 3, 3, 3);
            // Low latitude, high demand and low support: the high strain respondent.
            CQuestionario highStrain = Karasek(m, 1, 4, 1);
            CQuestionario lowStrain = Karasek(m, 4, 1, 4);
            // No answers at all, so every score is null and it counts only in the totals.
            CQuestionario vuoto = new CQuestionario(m);

            // DL = (6 + 10 + reversed 8) × 4 + (3 + 5 + 7 + 9 + 11 + reversed 4) × 2
            Assert.Equal(66M, m.DecisionLatitude(medio));
            // The same formula at index 1, with reversed items worth 4: (1 + 1 + 4) × 4 + (5 × 1 +
            // 4) × 2 = 24 + 18 = 42; at index 4 it gives (4 + 4 + 1) × 4 + (5 × 4 + 1) × 2 = 36 +
            // 42 = 78, and at index 3 it gives 32 + 34 = 66.
            Assert.Equal(42M, m.DecisionLatitude(highStrain));
            Assert.Equal(78M, m.DecisionLatitude(lowStrain));
            // JD = psychological (23 reversed) + physical
            Assert.Equal(41M, m.JobDemand(medio));
            // Each step of the shared index moves JD by 12: 17 at index 1, 41 at index 3, 53 at
            // index 4.
            Assert.Equal(53M, m.JobDemand(highStrain));
            Assert.Equal(17M, m.JobDemand(lowStrain));
            // Eight SS items at index 3 give 24, a plain sum.
            Assert.Equal(24M, m.SocialSupport(medio));
            // Unanswered scored items yield null, not zero.
            Assert.Null(m.DecisionLatitude(vuoto));

            // The cut points 41, 66 and 24 are the medium respondent's own scores, so only the
            // other two fall clearly low or high.
            Distr d = m.EstraiDistibuzione(new List<CQuestionario> { medio, highStrain, lowStrain, vuoto }, 41f, 66f, 24f);
            Assert.Equal(4, d.Totali);
            // The empty questionnaire counts in Totali but has no defined strain, so PercValidi is
            // 3 of 4 = 75, and one high strain among three valid gives 100/3.
            Assert.Equal(3, d.TotaliStrainDefinito);
            Assert.Equal(75M, d.PercValidi);
            Assert.Equal(100M / 3M, d.PercHighStrainSuValidi);
            Assert.Equal(new int[,] { { 0, 1, 1 }, { 1, 0, 0 } }, d.GetMatrix2x3());
            // The empty questionnaire is the only one whose JD is undefined.
            Assert.Equal(1, d.NumOf(Distr.EJDRanges.undefJD));
            // Only the high strain respondent is high strain, and its index-1 support lies below
            // the cut of 24.
            Assert.Equal(1, d.GetHighStrainSocialSupport(Distr.ESSRanges.lowSS));
            Assert.Equal(0, d.GetHighStrainSocialSupport(Distr.ESSRanges.highSS));
            // Only the low strain respondent has low JD and high DL once the medium band is folded
            // away; 1 of all 4 questionnaires is 25, so this percentage is taken over Totali, the
            // empty one included.
            Assert.Equal(25M, d.PercOfNoMedium(Distr.EJDRanges.lowJD, Distr.EDLRanges.highDL));
            // with medium excluded, the medium respondent counts on the low side
            Assert.Equal(1, d.NumOfNoMedium(Distr.EJDRanges.lowJD, Distr.EDLRanges.lowDL));
        }

        [Fact]
        public void Karasek_StatisticheSuiQuestionariValidi()
        {
            CQuestionarioModelloKarasek m = new CQuestionarioModelloKarasek();
            // Three valid questionnaires and one empty one, which the statistics must skip and
            // report as not valid.
            List<CQuestionario> lista = new List<CQuestionario> { Karasek(m, 3, 3, 3), Karasek(m, 1, 4, 1), Karasek(m, 4, 1, 4), new CQuestionario(m) };

            // The third argument names the score to average. Calculate returns (66 + 42 + 78) / 3
            // = 62 and reports the skipped empty questionnaire in nonValidi.
            CPropMedia media = new CPropMedia(m, "Decision latitude", "DecisionLatitude");
            int nonValidi;
            Assert.Equal(62M, media.Calculate(lista, out nonValidi));
            Assert.Equal(1, nonValidi);
            Assert.Equal(42M, media.Minimo);
            Assert.Equal(78M, media.Massimo);

            // population deviation of 66, 42, 78: √224
            CPropDevStandard dev = new CPropDevStandard(m, "Decision latitude", "DecisionLatitude");
            // Population formula: the deviations 4, −20 and 16 square to 16, 400 and 256; their
            // mean, 224, has root 14.9666. ErroreStandard divides that by √3 for the three valid
            // values, giving 8.641.
            Assert.Equal(14.9666M, Math.Round(dev.Calculate(lista, out nonValidi).Value, 4));
            Assert.Equal(8.641M, Math.Round(dev.ErroreStandard.Value, 3));
            // With no valid questionnaire both the deviation and the standard error come back
            // null, not zero, so each Calculate call resets the error.
            Assert.Null(dev.Calculate(new List<CQuestionario> { new CQuestionario(m) }, out nonValidi));
            Assert.Null(dev.ErroreStandard);

            CQuestionarioModelloTotali totali = new CQuestionarioModelloTotali();
            // Calcola works from the question list copied over from the Karasek model.
            totali.Quesiti = m.Quesiti;
            totali.Calcola(lista);
            IList<CValoreQuesito> range = totali.GetQuesitoByCodice("3").Range;
            // Slot i of the range counts answers with index i: item 3 was answered 3, 1 and 4, and
            // the empty questionnaire adds nothing, not even to slot 0.
            Assert.Equal(new[] { 0, 1, 0, 1, 1 }, range.Select(v => v.Totale).ToArray());
        }

        [Fact]
        public void Karasek_FiltriPerGruppo()
        {
            CQuestionarioModelloKarasek m = new CQuestionarioModelloKarasek();
            CQuestionario a = new CQuestionario(m) { SessoF = true, Eta = EQuesTipoEta.anni25_34, Scolarita = EQuesTipoScolarita.laurea,
                AnzianitaMansione = EQuesTipoAnzianitaMansione.da_10, CompartoLavorativo = "Metalmeccanico", ProfessioneAttuale = "Operaio" };
            CQuestionario b = new CQuestionario(m) { SessoF = false, Eta = EQuesTipoEta.anni25_34, CompartoLavorativo = "Metalmeccanico" };
            CQuestionario c = new CQuestionario(m);
            List<CQuestionario> lista = new List<CQuestionario> { a, b, c };

            // Buckets come out as undefined, male and female, in that order; a questionnaire
            // without SessoF falls in the first one, which is marked UndefSet.
            List<InsiemeQuestionari> sesso = new CFilterSesso().Apply(lista);
            Assert.Equal(new[] { 1, 1, 1 }, sesso.Select(s => s.Count).ToArray());
            Assert.Same(b, sesso[1].Single());
            Assert.Same(a, sesso[2].Single());
            Assert.True(sesso[0].UndefSet);

            // Age, schooling and seniority buckets are indexed by their enum values; the
            // indefinito value collects questionnaires where the field was never set.
            List<InsiemeQuestionari> eta = new CFilterEta().Apply(lista);
            Assert.Equal(2, eta[(int)EQuesTipoEta.anni25_34].Count);
            Assert.Same(c, eta[(int)EQuesTipoEta.indefinito].Single());
            Assert.Same(a, new CFilterScolarita().Apply(lista)[(int)EQuesTipoScolarita.laurea].Single());
            Assert.Same(a, new CFilterAnzianitaMansione().Apply(lista)[(int)EQuesTipoAnzianitaMansione.da_10].Single());

            // Text fields are bucketed by value and found by Titolo; questionnaires without a
            // value go to a bucket titled indefinito.
            List<InsiemeQuestionari> comparto = new CFilterCompartoLav().Apply(lista);
            Assert.Equal(2, comparto.Single(s => s.Titolo == "Metalmeccanico").Count);
            Assert.True(comparto.Single(s => s.Titolo == "indefinito").UndefSet);
            // Neither b nor c gives a profession, so both fall in indefinito.
            Assert.Equal(2, new CFilterProfAttuale().Apply(lista).Single(s => s.Titolo == "indefinito").Count);

            CDvrAttivita saldatura = new CDvrAttivita("Saldatura", 1, 1) { ID = 7 };
            a.IdAttLavAttualmenteSvolta = 7;
            b.IdAttLavAttualmenteSvolta = 8; // unknown activity: undefined bucket
            // The activity filter matches IdAttLavAttualmenteSvolta against the IDs of the given
            // activities; ID 8 matches none and c has no ID, so both join indefinito.
            List<InsiemeQuestionari> att = new CFilterAttivitaLav(new List<CDvrAttivita> { saldatura }).Apply(lista);
            Assert.Same(a, att.Single(s => s.Titolo == "Saldatura").Single());
            Assert.Equal(2, att.Single(s => s.Titolo == "indefinito").Count);
        }

        [Fact]
        public void Spisal_ChecklistCompleta()
        {
            // With every item at its highest option, the area scores 5, 27 and 32 add up to the
            // full 64, which is also MaxVal, so the percentage is 100.
            CQuestionarioSpisal q = Spisal("a", "b", "c");
            Assert.Equal(5, CQuestionarioModelloSpisal.AreaIndicatoriAziendali(q).Valore);
            Assert.Equal(27, CQuestionarioModelloSpisal.AreaContestoLavoro(q).Valore);
            Assert.Equal(32, CQuestionarioModelloSpisal.AreaContenutoLavoro(q).Valore);

            CRisultatoFinaleStressSpisal r = CQuestionarioModelloSpisal.CalcolaStressLavoroCorrelato(q, false);
            Assert.Equal(64, r.Valore);
            Assert.Equal(64, r.MaxVal);
            Assert.Equal(Fascia.alto, r.Fascia);
            Assert.False(r.Molestie);
            Assert.Equal(100M, CQuestionarioModelloSpisal.GetPercentualeFromRis(r));
            Assert.Equal(CQuestionarioModelloSpisal.GetNoteFascia(Fascia.alto), r.Note);

            // The ISPESL checklist, answered the same way, reaches 67 out of 67.
            CRisultatoFinaleStressSpisal ri = CQuestionarioModelloSpisal.CalcolaStressLavoroCorrelato(Ispesl("a", "b", "c"), false);
            Assert.Equal(67, ri.Valore);
            Assert.Equal(67, ri.MaxVal);
            Assert.Equal(Fascia.alto, ri.Fascia);

            // All items start at their lowest option; the single change on b.3.2 lifts the career
            // development subarea from 0 to 1.
            CQuestionarioSpisal soloDirigenti = Spisal();
            soloDirigenti.GetRispostaByCodice("b.3.2").SetIndice(1); // development plan only for managers: "sì"
            Assert.Equal(1, CQuestionarioModelloSpisal.EvoluzioneCarriera(soloDirigenti).Valore);
        }

        [Theory]
        [InlineData(false, 16, Fascia.basso, "b.6", "c.3", "c.4")]
        [InlineData(false, 17, Fascia.medio, "b.6", "c.3", "c.4", "b.1.1")]
        [InlineData(false, 33, Fascia.alto, "b.6", "c", "b.1.1")]
        [InlineData(true, 17, Fascia.basso, "b.6", "c.3", "c.4")]
        [InlineData(true, 18, Fascia.medio, "b.6", "c.3", "c.4", "b.1.1")]
        [InlineData(true, 35, Fascia.alto, "b.6", "b.2", "c.1", "c.3", "c.4", "b.1.1")]
        public void Spisal_FasceDelPunteggio(bool ispesl, int valore, Fascia fascia, params string[] areeAlte)
        {
            // Together with the group test below, these cases fix the SPISAL edges: 16 is basso,
            // 17 and 32 are medio, 33 is alto; for ISPESL, 17 is basso, 18 medio and 35 alto.
            CQuestionarioSpisal q = ispesl ? Ispesl(areeAlte) : Spisal(areeAlte);
            CRisultatoFinaleStressSpisal r = CQuestionarioModelloSpisal.CalcolaStressLavoroCorrelato(q, false);
            Assert.Equal(valore, r.Valore);
            Assert.Equal(fascia, r.Fascia);
        }

        [Fact]
        public void Spisal_MolestieEChecklistIncompleta()
        {
            // Lowest options everywhere; the only yes is on the harassment item.
            CQuestionarioSpisal q = Spisal();
            q.GetRispostaByCodice("a.1.11").SetIndice(1); // harassment lawsuits: "sì"
            CRisultatoFinaleStressSpisal r = CQuestionarioModelloSpisal.CalcolaStressLavoroCorrelato(q, false);
            Assert.True(r.Molestie);
            Assert.Equal(Fascia.alto, r.Fascia);
            // Harassment forces the alto band on its own, even though a score of −1 would
            // otherwise be basso.
            Assert.Equal(-1, r.Valore);

            q.GetRispostaByCodice("c.2.3").SetIndice(0); // "indefinito"
            // One undefined answer makes its subarea, the area above it and the final result null,
            // while the other areas still compute; callers of CalcolaStressLavoroCorrelato must
            // handle null.
            Assert.Null(CQuestionarioModelloSpisal.PianificazioneCompiti(q));
            Assert.Null(CQuestionarioModelloSpisal.AreaContenutoLavoro(q));
            Assert.Null(CQuestionarioModelloSpisal.CalcolaStressLavoroCorrelato(q, false));
            Assert.NotNull(CQuestionarioModelloSpisal.AreaIndicatoriAziendali(q));
        }

        [Fact]
        public void Ispesl_FinoA10LavoratoriBastanoGliIndicatoriAziendali()
        {
            // company indicators 20/40 (medio): area score 2 of 5
            CQuestionarioISPESL q = Ispesl("a.1.1", "a.1.2", "a.1.3", "a.1.4", "a.1.5");
            // With fino10 true only the company indicator area is reported: 2 out of 5, band
            // medio.
            CRisultatoFinaleStressSpisal fino10 = CQuestionarioModelloSpisal.CalcolaStressLavoroCorrelato(q, true);
            Assert.Equal(2, fino10.Valore);
            Assert.Equal(5, fino10.MaxVal);
            Assert.Equal(Fascia.medio, fino10.Fascia);

            // With fino10 false the whole checklist counts, and the same answers give 1 out of 67,
            // band basso.
            CRisultatoFinaleStressSpisal oltre10 = CQuestionarioModelloSpisal.CalcolaStressLavoroCorrelato(q, false);
            Assert.Equal(1, oltre10.Valore); // 2 + (−1) + 0
            Assert.Equal(67, oltre10.MaxVal);
            Assert.Equal(Fascia.basso, oltre10.Fascia);

            // with company indicators alto the whole checklist counts again
            Assert.Equal(67, CQuestionarioModelloSpisal.CalcolaStressLavoroCorrelato(Ispesl("a", "b", "c"), true).MaxVal);

            // the worst checklist is the medio 2 of 5, not a basso one scored out of 67
            CQuestionarioISPESL intera = Ispesl("a");
            // Area a is fully alto, so even with fino10 true the whole checklist is scored, and it
            // comes out basso.
            Assert.Equal(Fascia.basso, CQuestionarioModelloSpisal.CalcolaStressLavoroCorrelato(intera, true).Fascia);
            bool molestie;
            // GetWorstCheckList ranks by band, not by raw value: q's medio 2 of 5 beats intera's
            // basso total.
            Assert.Same(q, CQuestionarioModelloSpisal.GetWorstCheckList(new List<CQuestionarioSpisal> { intera, q }, out molestie, true));
        }

        [Fact]
        public void Vrslc_GruppoOmogeneoValutatoDalleChecklist()
        {
            CDvrSezioneVRSLC sez = new CDvrSezioneVRSLC();
            sez.CreateDefaultSubTree(null, new CBinManager());
            // CreateDefaultSubTree builds the section's children, exactly one of which is the
            // homogeneous groups container.
            CDvrValGruppiOmogeneiSLC gruppi = sez.Nodi.OfType<CDvrValGruppiOmogeneiSLC>().Single();
            // Each new group gets three children, in this order: checklist, considerations and
            // measures.
            CDvrValGruppoOmogeneoSLC gruppo = gruppi.AddGruppoOmogeneo("Magazzino");
            Assert.Equal(new[] { typeof(CDvrGruppoOmogeneoCheckList), typeof(CDvrGruppoOmogeneoConsiderazioni), typeof(CDvrGruppoOmogeneoMPP) },
                gruppo.Nodi.Select(n => n.GetType()).ToArray());

            CDvrGruppoOmogeneoCheckList cl = gruppo.GetNodoCheckList();
            CDvrGruppoOmogeneoConsiderazioni cons = gruppo.Nodi.OfType<CDvrGruppoOmogeneoConsiderazioni>().Single();
            // A group without checklists has band indefinito.
            Assert.Equal(Fascia.indefinito, cl.LivelloRischio(false));

            cl.Questionari.Add(Spisal("b.6", "c"));           // 32 medio
            cl.Questionari.Add(Spisal("b.6", "c", "b.1.1"));  // 33 alto: the worst decides
            Assert.Equal(Fascia.alto, cl.LivelloRischio(false));
            // The alto band makes the psychologist necessary.
            Assert.True(cl.IsPsicologoNecessario(cl.Questionari, false));
            // For an alto group with no extra options, the considerations text is just the alto
            // note.
            StringBuilder testo = cons.ConsiderazioniAutomatiche(cl.Questionari.ToList(), null, null, false);
            Assert.Equal(CQuestionarioModelloSpisal.GetNoteFascia(Fascia.alto), testo.ToString());

            // measures: index = worst, over their questions, of the mean answer as % of its maximum
            CDvrGruppoOmogeneoMPP mpp = gruppo.Nodi.OfType<CDvrGruppoOmogeneoMPP>().Single();
            // m1 covers c.3.1 and b.2.1, m2 covers only b.2.1, and m3 covers no question at all.
            CMisuraStress m1 = new CMisuraStress { CodiciQuesiti = new List<string> { "c.3.1", "b.2.1" } };
            CMisuraStress m2 = new CMisuraStress { CodiciQuesiti = new List<string> { "b.2.1" } };
            CMisuraStress m3 = new CMisuraStress();
            mpp.Misure.Add(m1);
            mpp.Misure.Add(m2);
            mpp.Misure.Add(m3);
            cl.Questionari[0].GetRispostaByCodice("c.3.1").SetIndice(1); // 0 of 1; the other checklist has 1
            // c.3.1 averages 0 and 1 over the two checklists, 50% of its maximum, and b.2.1 sits
            // at its lowest in both, 0%. m1 takes the worse of the two, 50, band media; m2 gets 0,
            // bassa; m3 has nothing to average, so it gets null and _undef.
            new CalcolaOpportunitaMPP(cl.Questionari, false).ImpostaIndiceOpportunita(mpp.Misure);
            Assert.Equal(50, m1.IndiceOpportunita);
            Assert.Equal(CMisuraStressArchivio.EFasciaOpportunita.media, m1.FasciaOpportunita);
            Assert.Equal(0, m2.IndiceOpportunita);
            Assert.Equal(CMisuraStressArchivio.EFasciaOpportunita.bassa, m2.FasciaOpportunita);
            Assert.Null(m3.IndiceOpportunita);
            Assert.Equal(CMisuraStressArchivio.EFasciaOpportunita._undef, m3.FasciaOpportunita);
        }

        [Theory]
        [InlineData(33, CMisuraStressArchivio.EFasciaOpportunita.bassa)]
        [InlineData(34, CMisuraStressArchivio.EFasciaOpportunita.media)]
        [InlineData(68, CMisuraStressArchivio.EFasciaOpportunita.alta)]
        public void Vrslc_FasceDiOpportunita(int indice, CMisuraStressArchivio.EFasciaOpportunita fascia)
        {
            // FasciaOpportunita follows IndiceOpportunita: 33 is still bassa, 34 is already media
            // and 68 is alta.
            Assert.Equal(fascia, new CMisuraStress { IndiceOpportunita = indice }.FasciaOpportunita);
        }

        [Fact]
        public void Vrslc_NecessitaDelloPsicologo()
        {
            CDvrGruppoOmogeneoCheckList cl = new CDvrGruppoOmogeneoCheckList("Checklist");
            // best answers everywhere: total −1 (home-work correction); it was skipped as "no checklist"
            CQuestionarioSpisal migliore = Spisal();
            cl.Questionari.Add(migliore);
            bool molestiePresenti;
            // The best-answered checklist, scoring −1, must still be returned as the worst of a
            // one-item list.
            Assert.Same(migliore, CQuestionarioModelloSpisal.GetWorstCheckList(cl.Questionari, out molestiePresenti, false));
            Assert.Equal(Fascia.basso, cl.LivelloRischio(false));
            Assert.False(cl.IsPsicologoNecessario(cl.Questionari, false));

            List<CQuestionarioSpisal> medio = new List<CQuestionarioSpisal> { Spisal("b.6", "c") };
            // A medio checklist does not call for the psychologist; an empty list gives null
            // rather than false.
            Assert.False(cl.IsPsicologoNecessario(medio, false));
            Assert.Null(cl.IsPsicologoNecessario(new List<CQuestionarioSpisal>(), false));

            CQuestionarioSpisal molestie = Spisal();
            molestie.GetRispostaByCodice("a.1.11").SetIndice(1);
            // One checklist with harassment is enough, even when the other one is best-answered.
            Assert.True(cl.IsPsicologoNecessario(new List<CQuestionarioSpisal> { molestie, Spisal() }, false));

            // SetPsicologo overrides the computed answer either way: si turns the medio list to
            // true, and no turns the harassment list to false.
            cl.SetPsicologo(CDvrGruppoOmogeneoCheckList.EPsicologoNecessario.si);
            Assert.True(cl.IsPsicologoNecessario(medio, false));
            cl.SetPsicologo(CDvrGruppoOmogeneoCheckList.EPsicologoNecessario.no);
            Assert.False(cl.IsPsicologoNecessario(new List<CQuestionarioSpisal> { molestie }, false));
        }

        [Fact]
        public void Vrslc_ConsiderazioniAutomatiche()
        {
            CDvrGruppoOmogeneoConsiderazioni cons = new CDvrGruppoOmogeneoConsiderazioni("Considerazioni");
            // With no checklist, the text is the fixed message for a missing evaluation.
            Assert.StartsWith("L'assenza della valutazione", cons.ConsiderazioniAutomatiche(new List<CQuestionarioSpisal>(), null, null, false).ToString());

            List<CQuestionarioSpisal> medio = new List<CQuestionarioSpisal> { Spisal("b.6", "c") };
            // With false as the second argument the medio note stands alone; true appends a
            // closing sentence after it.
            Assert.Equal(CQuestionarioModelloSpisal.GetNoteFascia(Fascia.medio), cons.ConsiderazioniAutomatiche(medio, false, null, false).ToString());
            string conSoggettiva = cons.ConsiderazioniAutomatiche(medio, true, null, false).ToString();
            Assert.StartsWith(CQuestionarioModelloSpisal.GetNoteFascia(Fascia.medio), conSoggettiva);
            Assert.EndsWith("coinvolgendo il medico competente o altre figure specializzate.", conSoggettiva);

            CQuestionarioSpisal molestie = Spisal();
            molestie.GetRispostaByCodice("a.1.11").SetIndice(1);
            // Harassment yields the alto note followed by a sentence naming it.
            string testo = cons.ConsiderazioniAutomatiche(new List<CQuestionarioSpisal> { molestie }, null, null, false).ToString();
            Assert.StartsWith(CQuestionarioModelloSpisal.GetNoteFascia(Fascia.alto), testo);
            Assert.Contains("molestie morali/sessuali", testo);
        }

        [Fact]
        public void VrslcIspesl_GruppoConCasiParticolari()
        {
            CDvrSezioneVRSLCIspesl sez = new CDvrSezioneVRSLCIspesl();
            sez.CreateDefaultSubTree(null, new CBinManager());
            CDvrValGruppiOmogeneiISPESL_SLC gruppi = sez.Nodi.OfType<CDvrValGruppiOmogeneiISPESL_SLC>().Single();
            gruppi.Fino10Lavoratori = true;
            // The ISPESL section creates ISPESL-specific group and checklist nodes; Assert.IsType
            // checks this and returns the typed node.
            CDvrValGruppoOmogeneoSLCIspesl gruppo = Assert.IsType<CDvrValGruppoOmogeneoSLCIspesl>(gruppi.AddGruppoOmogeneo("Uffici"));
            CDvrGruppoOmogeneoCheckList cl = Assert.IsType<CDvrGruppoOmogeneoCheckListIspesl>(gruppo.GetNodoCheckList());
            CDvrGruppoOmogeneoConsiderazioni cons = gruppo.Nodi.OfType<CDvrGruppoOmogeneoConsiderazioni>().Single();

            cl.Questionari.Add(Ispesl());
            // Best answers give basso; with the group passed in, the ISPESL note is used rather
            // than the SPISAL one.
            Assert.Equal(Fascia.basso, cl.LivelloRischio(gruppi.Fino10Lavoratori));
            List<CQuestionarioSpisal> lista = cl.Questionari.ToList();
            Assert.Equal(CQuestionarioModelloIspesl.GetNoteFasciaIspesl(Fascia.basso),
                cons.ConsiderazioniAutomatiche(lista, null, gruppo, true).ToString());

            // SetCasoPresente reports whether the flag changed: setting case 2 twice gives true,
            // then false. Setting and then clearing case 8 gives true both times, which leaves
            // only case 2 present.
            Assert.True(gruppo.SetCasoPresente(2, true));
            Assert.False(gruppo.SetCasoPresente(2, true));
            Assert.True(gruppo.SetCasoPresente(8, true));
            Assert.True(gruppo.SetCasoPresente(8, false));
            // A present case turns the text into a warning that opens with a fixed sentence and
            // lists the case on a dash line after a newline.
            string testo = cons.ConsiderazioniAutomatiche(lista, null, gruppo, true).ToString();
            Assert.StartsWith("Nonostante l'analisi degli indicatori non evidenzi", testo);
            Assert.EndsWith(Environment.NewLine + "- presenza di una o più istanze giudiziarie per molestie morali e/o sessuali.", testo);
        }
    }
}
