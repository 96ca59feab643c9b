/*
 * Checks the chemical-risk calculations and the generic risk ratings by building evaluations in
 * memory and asserting their intermediate factors, final values, text bands and colours. Two
 * helpers fix every inhalation input except the substance index P, so each test varies only P or a
 * single field. The first test attaches several evaluations to a chemical-agents node and watches
 * the node's overall irrelevance verdict change as each evaluation is added. Missing inputs are
 * expected to give null values and the "indefinito" text, not exceptions. The PxD and list ratings
 * are checked through the type selector, which decides which of the two values the risk reports.
 */
using System;
using System.Drawing;
using DvrDesign.Core.Domain;
using DvrDesign.Core.DomainDB;
using Xunit;
using Inal = DvrDesign.Core.DomainDB.CRischioChimicoInalazione;

namespace DvrDesign.Tests.Calc
{
    /// <summary>Chemical risk (MoVaRisCh variants on the chemical-agents node) and generic ratings.</summary>
    public class CalcChimicoValutazioniTests
    {
        /// <summary>
        /// Builds a substance whose hazard index is the only varying input. A null index models an
        /// unclassified substance, and the tests expect it to leave the whole evaluation undefined.
        /// </summary>
        static CSostanza Sostanza(double? p)
        {
            return new CSostanza { Nome = "Toluene", IndicePericolo = p };
        }

        /// <summary>Gas, 10-100 kg, controlled use, local exhaust, 2-4 h, 1-3 m.</summary>
        static Inal Inalazione(double? p)
        {
            return new Inal
            {
                Sostanza = Sostanza(p),
                PropChimicoFisiche = Inal.EPropsChimicoFisiche.gassoso,
                QtaUso = Inal.EQtaUso.tra_10kg_100kg,
                TipoUso = CRischioChimico.ETipiUso.controllato,
                TipoControllo = Inal.ETipiControllo.aspirazione,
                TempoEsposizione = CRischioChimico.ETempiEsposizione.tra_2ore_4ore,
                Distanza = CRischioChimico.EDistanza.tra_1m_3m
            };
        }

        /// <summary>Worst inputs everywhere: E = 10, so R = 10 × P.</summary>
        static Inal InalazioneMassima(double? p)
        {
            // Used by the band and missing-data tests. Pinning E leaves P as the only input that
            // moves R.
            return new Inal
            {
                Sostanza = Sostanza(p),
                PropChimicoFisiche = Inal.EPropsChimicoFisiche.gassoso,
                QtaUso = Inal.EQtaUso.maggiore_100kg,
                TipoUso = CRischioChimico.ETipiUso.dispersivo,
                TipoControllo = Inal.ETipiControllo.manipolazione,
                TempoEsposizione = CRischioChimico.ETempiEsposizione.maggiore_6ore,
                Distanza = CRischioChimico.EDistanza.minore_1m
            };
        }

        [Fact]
        public void Chimico_AgentiSulNodoEsposizione()
        {
            CDvrAttivita attivita = new CDvrAttivita("Verniciatura", 1, 1);
            CDvrFattoriRischio fattori = new CDvrFattoriRischio(true, ECategoriaFattoreRischio.salute, "Fattori di rischio");
            attivita.AddNode(fattori);
            // The folder is first added to an activity, so the agents node created under it hangs
            // in a full tree. Its Fattore is expected to be the chemical factor that collects the
            // evaluations.
            CDvrEsposizAgentiChimici nodo = CDvrEsposizAgentiChimici.CreateInstance(fattori);
            CFattoreRischioChimico fattore = Assert.IsType<CFattoreRischioChimico>(nodo.Fattore);
            // With no evaluations yet, the combined verdict is null, meaning undecided rather than
            // irrelevant.
            Assert.Null(fattore.RischioRisultanteIrrilevante);

            // inhalation: D 4 → U 3 → C 2 → I 7, d 0.75: E 5.25, R = 5.25 × 4.5
            Inal inal = Inalazione(4.5);
            // The intermediate factors are compared as one array, so a wrong value at any step
            // shows at once. 23.625 below is 5.25 × 4.5, which the synthesis text labels as not
            // irrelevant.
            Assert.Equal(new decimal?[] { 4, 3, 2, 7, 0.75M }, new[] { inal.D, inal.U, inal.C, inal.I, inal.d });
            Assert.Equal(23.625M, inal.ValutazioneRischio);
            Assert.Equal("non irrilevante per la salute", inal.DescrRischioSintesi);

            // skin: dispersive use with extended contact
            CRischioChimicoCutaneo cute = new CRischioChimicoCutaneo { Sostanza = Sostanza(4.5),
                TipoUso = CRischioChimico.ETipiUso.dispersivo, TipoContatto = CRischioChimicoCutaneo.ELivelliContatto.esteso };
            // Dispersive use with extended contact gives an exposure factor of 1.0, so the skin
            // risk equals P, 4.5. The cumulative check below reuses this value as Rcute.
            Assert.Equal(1.0M, cute.FattoreEsposizione);

            // agents produced by the activity: 10-100 kg, segregation → C 2; > 6 h → I 1.0; < 1 m
            CRischioChimicoAttivita att = new CRischioChimicoAttivita { Sostanza = Sostanza(4.5),
                QtaUso = CRischioChimicoAttivita.EQtaUso.tra_10_100_kg, TipoControllo = CRischioChimicoAttivita.ETipiControllo.segregazione,
                TempoEsposizione = CRischioChimico.ETempiEsposizione.maggiore_6ore, Distanza = CRischioChimico.EDistanza.minore_1m };
            // Segregation at 10-100 kg is expected to give C 2. The final value equals P, 4.5,
            // despite the long exposure time and the short distance.
            Assert.Equal(2M, att.C);
            Assert.Equal(4.5M, att.ValutazioneRischio);

            // cumulative: √(Rinal² + Rcute²)
            CRischioChimicoCumulativo cum = new CRischioChimicoCumulativo { Sostanza = Sostanza(4.5),
                PropChimicoFisiche = inal.PropChimicoFisiche, QtaUso = inal.QtaUso, TipoUso = inal.TipoUso, TipoControllo = inal.TipoControllo,
                TempoEsposizione = inal.TempoEsposizione, Distanza = inal.Distanza, TipoContatto = CRischioChimicoCutaneo.ELivelliContatto.esteso };
            // Rinal and Rcute repeat the separate inhalation and skin results for the same inputs.
            // Combined, √(23.625² + 4.5²) = √(558.14 + 20.25) ≈ 24.05, hence the rounding to two
            // places.
            Assert.Equal(23.625M, cum.Rinal);
            Assert.Equal(4.5M, cum.Rcute);
            Assert.Equal(24.05M, Math.Round(cum.ValutazioneRischio.Value, 2));
            // The cumulative evaluation has no single exposure factor of its own, so it reports
            // null.
            Assert.Null(cum.FattoreEsposizione);

            // The skin and activity evaluations are both 4.5, and with only these two the verdict
            // is expected to be irrelevant (true). Adding the inhalation evaluation of 23.625
            // turns it to false.
            fattore.Rischi.Add(cute);
            fattore.Rischi.Add(att);
            Assert.Equal(true, fattore.RischioRisultanteIrrilevante);
            fattore.Rischi.Add(inal);
            // AgentiChimici is expected to list each of the three evaluations added to Rischi.
            Assert.Equal(3, fattore.AgentiChimici.Count);
            Assert.Equal(false, fattore.RischioRisultanteIrrilevante);
            // An evaluation without a substance has no value. That one undefined entry makes the
            // verdict null again, even though another agent is already non-irrelevant.
            fattore.Rischi.Add(new CRischioChimicoCutaneo()); // no substance: not evaluated
            Assert.Null(fattore.RischioRisultanteIrrilevante);
        }

        /// <summary>
        /// With E fixed at 10 the risk is 10 × P, so the rows give R = 10, 15, 21, 41 and 81. Only
        /// the first two count as moderate, and the second of them falls in the uncertainty band.
        /// </summary>
        [Theory]
        [InlineData(1.0, "moderato", true)]
        [InlineData(1.5, "Intervallo di incertezza", true)]
        [InlineData(2.1, "superiore al moderato", false)]
        [InlineData(4.1, "elevato", false)]
        [InlineData(8.1, "grave", false)]
        public void Chimico_FasceDelRischio(double p, string descrizione, bool moderato)
        {
            Inal r = InalazioneMassima(p);
            Assert.Equal(10M, r.FattoreEsposizione);
            Assert.Contains(descrizione, r.DescrRischio);
            Assert.Equal(moderato, r.Moderato);
        }

        [Fact]
        public void Chimico_DatiMancanti()
        {
            // A null hazard index leaves both the value and the synthesis text undefined.
            Assert.Null(InalazioneMassima(null).ValutazioneRischio);
            Assert.Equal("indefinito", InalazioneMassima(null).DescrRischioSintesi);
            Inal senzaDistanza = InalazioneMassima(2);
            // Setting one input back to undef is enough to void the exposure factor, even though
            // every other input is at its worst.
            senzaDistanza.Distanza = CRischioChimico.EDistanza.undef;
            Assert.Null(senzaDistanza.FattoreEsposizione);
            // The skin and activity evaluations follow the same rule: an undef use type or
            // exposure time gives a null result or a null intensity factor.
            CRischioChimicoCutaneo cute = new CRischioChimicoCutaneo { Sostanza = Sostanza(2), TipoUso = CRischioChimico.ETipiUso.undef };
            Assert.Null(cute.ValutazioneRischio);
            CRischioChimicoAttivita att = new CRischioChimicoAttivita { Sostanza = Sostanza(2), TempoEsposizione = CRischioChimico.ETempiEsposizione.undef };
            Assert.Null(att.I);
        }

        [Fact]
        public void Valutazione_PxDOElencoSecondoIlTipo()
        {
            CRischio r = new CRischio();
            r.TipoValutazione = ETipoValutazioneRischio.PxD;
            // With PxD selected, the value is P × D, 2 × 3 = 6, and the string shows the product
            // followed by its two factors.
            r.ValRischioPxD = new CValRischioPxD(2, 3);
            Assert.Equal(6, r.ValRischioPxD.ValR);
            Assert.Equal("6 (2x3)", r.ValutazioneAsString);
            // Clearing D makes the rating undefined, and its text becomes three dashes.
            r.ValRischioPxD.ValutazioneD = null;
            Assert.True(r.GetValutazione().NonDefinita);
            Assert.Equal("---", r.ValutazioneAsString);

            // Switching the type makes the risk report the list value instead of the PxD one.
            r.TipoValutazione = ETipoValutazioneRischio.elencoVoci;
            r.ValRischioElenco = new CValRischioElenco("Gravità", "Rischio alto");
            Assert.False(r.GetValutazione().NonDefinita);
            Assert.Equal("Rischio alto", r.ValutazioneAsString);
            Assert.True(new CValRischioElenco("Gravità", "").NonDefinita);

            // With no type chosen there is no rating at all (null), and the text has four dashes.
            // That is one dash more than an undefined PxD rating, so the two cases stay
            // distinguishable.
            r.TipoValutazione = ETipoValutazioneRischio._undef;
            Assert.Null(r.GetValutazione());
            Assert.Equal("----", r.ValutazioneAsString);
        }

        [Theory]
        [InlineData(1, 1, "White")]
        [InlineData(1, 3, "Lime")]
        [InlineData(2, 2, "Yellow")]
        [InlineData(3, 3, "Red")]
        [InlineData(null, 2, "DarkGray")]
        public void Valutazione_ColoriPxD(int? p, int? d, string sfondo)
        {
            // Colours are compared by ARGB value, so a named colour and an unnamed colour with the
            // same components match. The rows expect white text on Red and DarkGray and black text
            // elsewhere, and a missing P gives DarkGray.
            Color bg, fg;
            new CValRischioPxD(p, d).ValRColor(out bg, out fg);
            Assert.Equal(Color.FromName(sfondo).ToArgb(), bg.ToArgb());
            Assert.Equal(sfondo == "Red" || sfondo == "DarkGray" ? Color.White.ToArgb() : Color.Black.ToArgb(), fg.ToArgb());
        }
    }
}
