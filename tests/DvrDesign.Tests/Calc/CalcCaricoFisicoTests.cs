/*
 * Tests of the physical-workload calculations: the NIOSH lifting index for single tasks and for
 * interleaved and sequential composites, the Snook-Ciriello tables for pulling, pushing and
 * carrying, the OCRA checklist, and the node that holds one child for each method. Compito builds
 * a NIOSH task whose defaults make every multiplier 1, so each test changes only the inputs it
 * checks. NuovoCaricoFisico places a new workload node under a risk-factor group inside an
 * activity. The expected numbers are worked out by hand in the comments next to the assertions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DvrDesign.Core.Domain;
using DvrDesign.Core.DomainDB;
using DMSoft.ObjectRepository.Interf;
using Xunit;
using static DvrDesign.Core.Domain.CValNiosh;

namespace DvrDesign.Tests.Calc
{
    /// <summary>Physical workload: NIOSH, Snook-Ciriello, OCRA and the node that holds them.</summary>
    public class CalcCaricoFisicoTests
    {
        /// <summary>
        /// Defaults: V 75 cm, D 25 cm, H 25 cm, 0°, good grip, under one hour, 0.2 lifts/min, 10
        /// kg, adult male; with these the limit is the full 25 kg constant, so 20 kg gives an index
        /// of 0.80. A fresh task reads NumBraccia as 2.
        /// </summary>
        static CValNiosh Compito(string descr = "Compito", int v = 75, int d = 25, int h = 25, int ang = 0,
            EGiudizio presa = EGiudizio.buono, EFasceDurata durata = EFasceDurata.meno_di_1_ora,
            decimal freq = 0.2M, decimal peso = 10, bool maschio = true, EFasceEta eta = EFasceEta.oltre_18)
        {
            return new CValNiosh(descr, maschio, eta, v, d, h, ang, presa, durata, freq, peso, 2, 1);
        }

        static CDvrAttivitaFattoreRischioCaricoFisico NuovoCaricoFisico()
        {
            // The risk-factor group is attached to the activity before the workload node is
            // created from it; the new node then has its NIOSH, Snook-Ciriello and OCRA children.
            CDvrAttivita attivita = new CDvrAttivita("Montaggio", 1, 1);
            CDvrFattoriRischio fattori = new CDvrFattoriRischio(true, ECategoriaFattoreRischio.salute, "Fattori di rischio");
            attivita.AddNode(fattori);
            return CDvrAttivitaFattoreRischioCaricoFisico.CreateInstance(fattori);
        }

        [Fact]
        public void Niosh_IndiceDiUnCompito()
        {
            // V 30 cm, D 50 cm, H 40 cm, 30°, fair grip, 2-8 h at 2 lifts/min, 10 kg, adult male.
            CValNiosh c = Compito(v: 30, d: 50, h: 40, ang: 30, presa: EGiudizio.discreto,
                durata: EFasceDurata.da_2_a_8_ore, freq: 2, peso: 10);

            // 25 × 0.865 × 0.91 × 0.625 × 0.904 × 0.95 × 0.65
            Assert.Equal(6.8657M, Math.Round(c.PesoLimiteRaccomandato.Value, 4));
            // The index is weight over limit: 10 / 6.8657 = 1.4565, which is above 1 and so
            // "livello di rischio"; ISIF divides by 6.8657 / 0.65 = 10.5626, giving 0.9467.
            Assert.Equal(1.4565M, Math.Round(c.IndiceSollevamento.Value, 4));
            Assert.Equal("livello di rischio", c.Situazione);
            // the index with the frequency factor held at 1
            Assert.Equal(0.9467M, Math.Round(c.ISIF.Value, 4));
        }

        [Theory]
        [InlineData("altezza")]      // V > 175 cm
        [InlineData("dislocazione")] // D > 175 cm
        [InlineData("orizzontale")]  // H > 63 cm
        [InlineData("asimmetria")]   // > 135°
        [InlineData("frequenza")]    // > 15 lifts/min
        [InlineData("presa")]        // grip not given
        public void Niosh_FattoreFuoriCampoAzzeraIlLimite(string fattore)
        {
            // Each case pushes exactly one factor just past its range, or leaves the grip
            // undefined, while all the other inputs keep their neutral defaults.
            CValNiosh c = Compito(
                v: fattore == "altezza" ? 176 : 75,
                d: fattore == "dislocazione" ? 176 : 25,
                h: fattore == "orizzontale" ? 64 : 25,
                ang: fattore == "asimmetria" ? 136 : 0,
                freq: fattore == "frequenza" ? 16 : 0.2M,
                presa: fattore == "presa" ? EGiudizio.undef : EGiudizio.buono);

            // A factor out of range makes the limit 0, and the index becomes decimal.MaxValue,
            // shown as "+infinito" instead of a division by zero.
            Assert.Equal(0M, c.PesoLimiteRaccomandato);
            Assert.Equal(decimal.MaxValue, c.IndiceSollevamento);
            Assert.Equal("+infinito", c.IndiceSollevamentoAsString);
        }

        [Theory]
        [InlineData(0.85, "livello accettabile", EGradoRischio.basso)]
        [InlineData(0.86, "livello di attenzione", EGradoRischio.medio)]
        [InlineData(1.01, "livello di rischio", EGradoRischio.alto)]
        public void Niosh_SoglieDellIndice(double indice, string situazione, EGradoRischio grado)
        {
            // 0.85 is still acceptable and basso, 0.86 is attention and medio, and anything over 1
            // is risk and alto; an index of exactly 1.00 still counts as medio, as the age test
            // below shows.
            Assert.Equal(situazione, SituazioneIS((decimal)indice));
            Assert.Equal(grado, SituazioneISGrado((decimal)indice));
        }

        [Theory]
        [InlineData(60, EFasceDurata.meno_di_1_ora)]
        [InlineData(61, EFasceDurata.da_1_a_2_ore)]
        [InlineData(121, EFasceDurata.da_2_a_8_ore)]
        public void Niosh_MinutiImpongonoLaFascia(int minuti, EFasceDurata fascia)
        {
            // With the band left undefined, setting minutes chooses it: 60 is still under one
            // hour, 61 falls in 1-2 hours and 121 in 2-8 hours.
            CValNiosh c = Compito(durata: EFasceDurata.undef);
            c.DurataMinuti = minuti;
            Assert.Equal(fascia, c.FasciaDurata);
        }

        [Fact]
        public void Niosh_InputRifiutati()
        {
            // Zero minutes, a negative weight and a blank description are rejected; NumBraccia
            // accepts 1 but not 3 or 0, and a rejected value leaves the old 2 in place.
            CValNiosh c = Compito();
            Assert.Throws<ApplicationException>(() => c.DurataMinuti = 0);
            Assert.Throws<ApplicationException>(() => c.PesoSollevato = -1);
            Assert.Throws<ApplicationException>(() => c.Descrizione = "  ");
            // NumBraccia checks the new value (it used to check the old one).
            Assert.Throws<ApplicationException>(() => c.NumBraccia = 3);
            Assert.Throws<ApplicationException>(() => c.NumBraccia = 0);
            Assert.Equal(2, c.NumBraccia);
            c.NumBraccia = 1;
            Assert.Equal(1, c.NumBraccia);
        }

        [Fact]
        public void Niosh_AddettiEBracciaRiduconoIlLimite()
        {
            // The two workers give factor 0.85 and one arm gives 0.6, so the limit is 12.75; the
            // 20 kg are split between the workers, so the index is 10 / 12.75 ≈ 0.784.
            CValNiosh c = Compito(peso: 20);
            c.NumAddetti = 2;
            c.NumBraccia = 1;
            // 25 × 0.85 × 0.6; the weight is shared by the two workers.
            Assert.Equal(12.75M, c.PesoLimiteRaccomandato);
            Assert.Equal(Math.Round(10M / 12.75M, 6), Math.Round(c.IndiceSollevamento.Value, 6));
        }

        [Fact]
        public void Niosh_CompitiMultipliSulNodo()
        {
            // The call with true and 30 selects the tasks that apply to a 30-year-old man, so
            // Fusti, set for a woman, is left out of the description.
            CDvrRischioCaricoFisicoNIOSH nodo = NuovoCaricoFisico().GetNodeNiosh()[0];
            nodo.Compiti.Add(Compito("Casse", peso: 15, freq: 3)); // LI 15 / (25 × 0.88) = 0.68
            nodo.Compiti.Add(Compito("Sacchi", peso: 10, freq: 5)); // LI 10 / (25 × 0.80) = 0.50
            nodo.Compiti.Add(Compito("Fusti", peso: 10, maschio: false)); // another worker

            string valutazione;
            EGradoRischio grado;
            string descr = nodo.GetDescrSinteticaCompiti(true, 30, out valutazione, out grado);
            Assert.Equal("Casse; Sacchi", descr);
            // With the default procedure the two indices, 0.68 and 0.50, both stay within 0.85, so
            // the grade is basso.
            Assert.Equal(EGradoRischio.basso, grado);

            // interleaved tasks: 0.68 + 0.4 × (1/FM(8/min) − 1/FM(3/min)) = 0.894
            nodo.ProceduraCalcoloMultipli = EProceduraCalcoloMultipli.frammisti;
            nodo.GetDescrSinteticaCompiti(true, 30, out valutazione, out grado);
            Assert.Equal(EGradoRischio.medio, grado);
            Assert.Equal("livello di attenzione", valutazione);

            // the procedure is kept when the node is saved and read back
            CDvrRischioCaricoFisicoNIOSH copia = (CDvrRischioCaricoFisicoNIOSH)SerializationReader.BytesToObject(SerializationWriter.ObjectToBytes(nodo));
            Assert.Equal(EProceduraCalcoloMultipli.frammisti, copia.ProceduraCalcoloMultipli);
            copia.GetDescrSinteticaCompiti(true, 30, out valutazione, out grado);
            Assert.Equal(EGradoRischio.medio, grado);
        }

        [Fact]
        public void Niosh_LavoratoreOltre45AnniUsaLaCostanteRidotta()
        {
            // With EtaVariabile set, the age passed to the call chooses the constant: at 30 the 25
            // kg constant gives 0.80 (basso), while at 50 and at 16 the 20 kg constant gives 1.00
            // (medio).
            CDvrRischioCaricoFisicoNIOSH nodo = NuovoCaricoFisico().GetNodeNiosh()[0];
            CValNiosh c = Compito("Casse", peso: 20); // LI 0.80 with 25 kg, 1.00 with 20 kg
            c.EtaVariabile = true;
            nodo.Compiti.Add(c);

            string valutazione;
            EGradoRischio grado;
            nodo.GetDescrSinteticaCompiti(true, 30, out valutazione, out grado);
            Assert.Equal(EGradoRischio.basso, grado);
            nodo.GetDescrSinteticaCompiti(true, 50, out valutazione, out grado);
            Assert.Equal(EGradoRischio.medio, grado);
            nodo.GetDescrSinteticaCompiti(true, 16, out valutazione, out grado);
            Assert.Equal(EGradoRischio.medio, grado);
        }

        [Fact]
        public void Niosh_IndiceComposto_CasiNonValutabili()
        {
            // An empty composite throws, tasks in different duration bands throw, and a single
            // task with no band gives null rather than an exception.
            Assert.Throws<ApplicationException>(() => new CValNioshFrammisto().ISC);

            CValNioshFrammisto fasceDiverse = new CValNioshFrammisto();
            fasceDiverse.Compiti.Add(Compito(freq: 3));
            fasceDiverse.Compiti.Add(Compito(freq: 3, durata: EFasceDurata.da_1_a_2_ore));
            Assert.Throws<ApplicationException>(() => fasceDiverse.ISC);

            CValNioshFrammisto senzaFascia = new CValNioshFrammisto();
            senzaFascia.Compiti.Add(Compito(durata: EFasceDurata.undef));
            Assert.Null(senzaFascia.ISC);
        }

        [Fact]
        public void Niosh_IndiceSequenziale()
        {
            // Task b is added before task a; the expected value comes from the ordering worked out
            // in the comment below, not from insertion order.
            CValNioshSequenziale seq = new CValNioshSequenziale();
            CValNiosh a = Compito(peso: 15, freq: 3);
            a.DurataMinuti = 50;
            CValNiosh b = Compito(peso: 10, freq: 5);
            b.DurataMinuti = 40;
            seq.Compiti.Add(b);
            seq.Compiti.Add(a);
            // IS1 0.6818 (50 min), ISmax1 0.7595 (90 min), K = (0.7595·50 + 0.6667·40) / 240 / 0.7595
            Assert.Equal(0.7094M, Math.Round(seq.ISC.Value, 4));

            // Taking the minutes away from one task leaves the sequential index undefined, so ISC
            // becomes null.
            b.DurataMinuti = null;
            Assert.Null(seq.ISC);
        }

        /// <summary>
        /// The interval is passed as text, in the forms listed by ListaTempi such as "8h", "30m" or
        /// "6"; distance and hand height are set first so the table lookup has its inputs.
        /// </summary>
        static CValSnookCiriello Snook(CValSnookCiriello.ETipoAzione tipo, decimal dist, decimal alt, string tempo, bool maschio = true)
        {
            CValSnookCiriello s = new CValSnookCiriello(tipo) { Descrizione = "Azione", IsMaschio = maschio, DistanzaOrizzMetri = dist, AltezzaManiDaTerra = alt };
            s.SetTempoIntervalloAzioni(tempo);
            return s;
        }

        [Fact]
        public void Snook_ValutazioneComplessivaDelNodo()
        {
            // The first Snook-Ciriello child created with the workload node.
            CDvrRischioCaricoFisicoSnookCiriello nodo = NuovoCaricoFisico().GetNodeTiroSpintaTrasporto()[0];
            CValSnookCiriello tiro = Snook(CValSnookCiriello.ETipoAzione.tiro, 15, 65, "8h");
            tiro.FI_Misurato = 20;
            tiro.FM_Misurato = 10;
            // male pull, 15 m, 65 cm, 8 h: initial force 31 kg (the table held 11), sustained 18 kg
            Assert.Equal(31M, tiro.FI_Raccomandato);
            // The index is the measured initial force over the recommended one: 20 / 31 ≈ 0.645,
            // which is acceptable.
            Assert.Equal(20M / 31M, tiro.IndiceDiRischio);
            // an acceptable action shows on opaque green and asks for no measures
            System.Drawing.Color back, fore;
            tiro.SituazioneColori(out back, out fore);
            Assert.Equal(System.Drawing.Color.FromArgb(255, 0x99, 0xCC, 0x00), back);
            Assert.StartsWith("pertanto non è", tiro.SituazioneProvvedimentiSuggeriti);
            nodo.RischiTiroSpintaTrasporto.Add(tiro);
            // With only the acceptable pull, the node is accettabile.
            Assert.Equal(CValSnookCiriello.ESituazione.accettabile, nodo.ValutazioneComplessiva);

            // female carry, 7 m and 72 cm snap to 7.5 m and 70 cm
            CValSnookCiriello trasporto = Snook(CValSnookCiriello.ETipoAzione.trasporto, 7, 72, "30m", false);
            // 15 kg measured against 14 kg recommended gives ≈ 1.07, so adding this single carry
            // turns the node's overall result into rischio.
            trasporto.PesoMisurato = 15;
            Assert.Equal(14M, trasporto.PesoRaccomandato);
            nodo.RischiTiroSpintaTrasporto.Add(trasporto);
            Assert.Equal(CValSnookCiriello.ESituazione.rischio, nodo.ValutazioneComplessiva);
            Assert.Equal("livello di rischio", nodo.ValutazioneComplessivaAsString);
        }

        [Theory]
        [InlineData(21.25, CValSnookCiriello.ESituazione.accettabile)]
        [InlineData(21.5, CValSnookCiriello.ESituazione.attenzione)]
        [InlineData(25.25, CValSnookCiriello.ESituazione.rischio)]
        public void Snook_SoglieDellIndice(double peso, CValSnookCiriello.ESituazione attesa)
        {
            // The recommended weight here is 25 kg: 21.25 gives 0.85 (acceptable), 21.5 gives 0.86
            // (attention) and 25.25 gives 1.01 (risk).
            CValSnookCiriello t = Snook(CValSnookCiriello.ETipoAzione.trasporto, 2, 110, "8h"); // 25 kg
            t.PesoMisurato = (decimal)peso;
            Assert.Equal(attesa, t.Situazione);
        }

        [Fact]
        public void Snook_ValoriRaccomandatiCresconoConLIntervallo()
        {
            // A longer rest between actions never lowers the recommended force or weight.
            foreach (CValSnookCiriello.ETipoAzione tipo in new[] { CValSnookCiriello.ETipoAzione.tiro,
                CValSnookCiriello.ETipoAzione.spinta, CValSnookCiriello.ETipoAzione.trasporto })
                foreach (bool maschio in new[] { true, false })
                {
                    // Every distance, hand height and interval in the action's own lists is
                    // checked; prec restarts at 0 for each distance and height, so only growth
                    // along the interval list is tested. Pulling and pushing use the initial
                    // force, carrying uses the weight.
                    CValSnookCiriello s = new CValSnookCiriello(tipo);
                    s.IsMaschio = maschio;
                    foreach (decimal dist in s.ListaDistanze)
                        foreach (decimal alt in s.ListaAltezzeCm)
                        {
                            s.DistanzaOrizzMetri = dist;
                            s.AltezzaManiDaTerra = alt;
                            decimal prec = 0;
                            foreach (string tempo in s.ListaTempi)
                            {
                                s.SetTempoIntervalloAzioni(tempo);
                                decimal v = tipo == CValSnookCiriello.ETipoAzione.trasporto ? s.PesoRaccomandato : s.FI_Raccomandato;
                                Assert.True(v >= prec, tipo + (maschio ? " M " : " F ") + dist + " m " + alt + " cm " + tempo + ": " + v + " < " + prec);
                                prec = v;
                            }
                        }
                }
        }

        [Fact]
        public void Snook_RegoleDiCalcolo()
        {
            // The push gives an index of exactly 1, so 14 kg is the recommended initial force; the
            // measured sustained force of 50 plays no part because there is no reference value for
            // it.
            CValSnookCiriello spinta = Snook(CValSnookCiriello.ETipoAzione.spinta, 60, 95, "2m");
            spinta.FI_Misurato = 14;
            spinta.FM_Misurato = 50;
            // no sustained-force value for men at 60 m: the index is the initial-force ratio only
            Assert.Null(spinta.IRM);
            Assert.Equal(1M, spinta.IndiceDiRischio);

            // ties snap to the lower grid value: 4.75 m is 2.75 m from both 2 m and 7.5 m
            spinta.DistanzaOrizzMetri = 4.75M;
            // 4.75 m snaps down to 2 m, and with the "6" interval the recommended forces are 21
            // and 10.
            spinta.SetTempoIntervalloAzioni("6");
            Assert.Equal(21M, spinta.FI_Raccomandato);
            Assert.Equal(10M, spinta.FM_Raccomandato);

            // A recommended weight exists only for carrying, so asking for it on a push throws; an
            // empty description is rejected as well.
            Assert.Throws<ApplicationException>(() => spinta.PesoRaccomandato);
            Assert.Throws<ApplicationException>(() => spinta.Descrizione = "");
            // An action built without a type has no index and an undef situation.
            Assert.Null(new CValSnookCiriello().IndiceDiRischio);
            Assert.Equal(CValSnookCiriello.ESituazione.undef, new CValSnookCiriello().Situazione);
            // an action not yet typed lists the pulling and pushing intervals
            Assert.Equal("6s", new CValSnookCiriello().ListaTempi[0]);
        }

        [Fact]
        public void Ocra_ValutazioneDelTurno()
        {
            // The checklist belongs to the OCRA child node; each task is built with that checklist
            // as owner and then added to it with AddCompito.
            CDvrRischioCaricoFisicoOcraCheckList nodo = NuovoCaricoFisico().GetNodeMovimentiRipetitivi()[0];
            CValOcraCheckList ocra = nodo.RischioMovimRipetitivo;

            CCompitoOcra a = new CCompitoOcra(ocra);
            a.Denominazione = "Assemblaggio";
            a.Durata = 240;
            a.RecuperoOcra.Punteggio = 4;
            a.FrequenzaOcra.AzioniDinamicheDx = 6;
            a.FrequenzaOcra.AzioniStaticheDx = 4.5M;
            a.FrequenzaOcra.AzioniDinamicheSx = 3;
            a.ForzaOcra.UsoForza = true;
            a.ForzaOcra.SetSforzoDx(CForzaOcra.EGradoSforzo.moderata34, 2);
            a.PosturaOcra.SpallaDx = 6;
            a.PosturaOcra.PolsoDx = 8;
            a.PosturaOcra.StereotipiaDx = 1.5M;
            a.ComplementariOcra.SetRischioNumOption(9, true); // 3
            a.ComplementariOcra.SetRitmoMacchina(2, true);    // 2
            ocra.AddCompito(a);

            CCompitoOcra b = new CCompitoOcra(ocra);
            b.Denominazione = "Controllo";
            b.Durata = 180;
            b.RecuperoOcra.Punteggio = 2;
            b.FrequenzaOcra.AzioniDinamicheDx = 1;
            b.FrequenzaOcra.AzioniDinamicheSx = 1;
            ocra.AddCompito(b);

            // right arm: 4 + 6 + 2 + (8 + 1.5) + (3 + 2) = 26.5; left 4 + 3 = 7
            Assert.Equal(26.5M, a.Valutazione(EOcraCalcolo.destro));
            // The global score here equals the right-arm score of 26.5, the higher of the two
            // arms.
            Assert.Equal(26.5M, a.Valutazione(EOcraCalcolo.globale));
            // 420 minutes: factor 0.95
            Assert.Equal(15.6071M, Math.Round(ocra.ValutazioneDx, 4));
            Assert.Equal(5.0214M, Math.Round(ocra.ValutazioneSx, 4));
            // 15.6 falls in the Medio band and 5.0 in Accettabile; the node reports Medio, the
            // worse of the two arms.
            Assert.Equal(CValOcraCheckList.EGravita.Medio, ocra.GravitaValutazioneDX);
            Assert.Equal(CValOcraCheckList.EGravita.Accettabile, ocra.GravitaValutazioneSX);
            Assert.Equal(CValOcraCheckList.EGravita.Medio, nodo.ValutazioneComplessiva);
            // The task names are joined with ", " in the order the tasks were added.
            Assert.Equal("Assemblaggio, Controllo", nodo.CompitiAsString);

            // Removing the right arm from task b makes its right-arm score 0 even though its
            // recovery and frequency values remain set.
            b.BraccioDx = false; // an arm not involved scores 0
            Assert.Equal(0M, b.Valutazione(EOcraCalcolo.destro));
        }

        [Theory]
        [InlineData(59, 0.0)]
        [InlineData(60, 0.5)]
        [InlineData(121, 0.65)]
        [InlineData(181, 0.75)]
        [InlineData(241, 0.85)]
        [InlineData(301, 0.925)]
        [InlineData(361, 0.95)]
        [InlineData(480, 1.0)]
        [InlineData(481, 1.5)]
        public void Ocra_FattoreDurataDelLavoroRipetitivo(int minuti, double fattore)
        {
            // A single task with recovery 10 and nothing else makes the global score 10 times the
            // duration factor; the factor is 0 below 60 minutes, 1.0 at 480 and 1.5 just above.
            CValOcraCheckList ocra = new CValOcraCheckList();
            CCompitoOcra c = new CCompitoOcra(ocra);
            c.Durata = minuti;
            c.RecuperoOcra.Punteggio = 10;
            ocra.AddCompito(c);
            Assert.Equal((decimal)fattore, ocra.DeterminaFattore());
            Assert.Equal(10M * (decimal)fattore, ocra.ValutazioneGlobale);
        }

        [Theory]
        [InlineData(7.5, CValOcraCheckList.EGravita.Accettabile)]
        [InlineData(7.6, CValOcraCheckList.EGravita.MoltoLieve)]
        [InlineData(11.1, CValOcraCheckList.EGravita.Lieve)]
        [InlineData(14.1, CValOcraCheckList.EGravita.Medio)]
        [InlineData(22.6, CValOcraCheckList.EGravita.Elevato)]
        public void Ocra_FasceDiGravita(double valore, CValOcraCheckList.EGravita gravita)
        {
            // GravitaValore is static; each case sits at or just past a band boundary: 7.5 is
            // still Accettabile, and 7.6, 11.1, 14.1 and 22.6 each open the next band.
            Assert.Equal(gravita, CValOcraCheckList.GravitaValore((decimal)valore));
        }

        [Fact]
        public void Ocra_ValoriNonAmmessiRifiutati()
        {
            // Each lambda assigns one value that its setter rejects; ThrowsAny also accepts
            // exceptions derived from ApplicationException.
            CCompitoOcra c = new CCompitoOcra(new CValOcraCheckList());
            Action[] valoriNonAmmessi =
            {
                () => c.PosturaOcra.SpallaDx = 3, () => c.PosturaOcra.GomitoSx = 1, () => c.PosturaOcra.StereotipiaDx = 2,
                () => c.RecuperoOcra.Punteggio = 11, () => c.FrequenzaOcra.AzioniDinamicheDx = 10.5M,
                () => c.FrequenzaOcra.AzioniStaticheSx = 5, () => c.ComplementariOcra.SetRischioNumOption(10, false),
                () => c.Durata = -1, () => c.Denominazione = ""
            };
            foreach (Action a in valoriNonAmmessi)
                Assert.ThrowsAny<ApplicationException>(a);
        }

        [Fact]
        public void CaricoFisico_NodoConITreFigliERiepilogoAzioni()
        {
            // A new node has exactly three children, in the order NIOSH, Snook-Ciriello, OCRA, and
            // none of these types can be added again, while a node built for a job role still
            // accepts a NIOSH child.
            CDvrAttivitaFattoreRischioCaricoFisico nodo = NuovoCaricoFisico();
            Assert.Equal(new[] { typeof(CDvrRischioCaricoFisicoNIOSH), typeof(CDvrRischioCaricoFisicoSnookCiriello),
                typeof(CDvrRischioCaricoFisicoOcraCheckList) }, nodo.Nodi.Select(n => n.GetType()).ToArray());
            List<Type> ammessi = nodo.TipiNodiFiglioAmissibili;
            Assert.DoesNotContain(typeof(CDvrRischioCaricoFisicoNIOSH), ammessi);
            Assert.DoesNotContain(typeof(CDvrRischioCaricoFisicoSnookCiriello), ammessi);
            Assert.DoesNotContain(typeof(CDvrRischioCaricoFisicoOcraCheckList), ammessi);
            Assert.Contains(typeof(CDvrRischioCaricoFisicoNIOSH),
                CDvrAttivitaFattoreRischioCaricoFisico.CreateInstanceForMansione().TipiNodiFiglioAmissibili);

            nodo.GetNodeNiosh()[0].Compiti.Add(Compito("Sollevamento casse"));
            CValSnookCiriello spinta = new CValSnookCiriello(CValSnookCiriello.ETipoAzione.spinta);
            spinta.Descrizione = "Carrello";
            nodo.GetNodeTiroSpintaTrasporto()[0].RischiTiroSpintaTrasporto.Add(spinta);
            CValOcraCheckList ocra = nodo.GetNodeMovimentiRipetitivi()[0].RischioMovimRipetitivo;
            CCompitoOcra compito = new CCompitoOcra(ocra);
            compito.Denominazione = "Cablaggio";
            ocra.AddCompito(compito);

            // With one entry under each method, the summary has a single key whose list holds one
            // item per method in child order, each with one action text; the push appears with its
            // type as a "Spinta - " prefix.
            Dictionary<string, List<CDvrAttivitaFattoreRischioCaricoFisico.CDescrAzioni>> riepilogo = nodo.GetRiepilogoAzioni();
            List<CDvrAttivitaFattoreRischioCaricoFisico.CDescrAzioni> azioni = Assert.Single(riepilogo).Value;
            Assert.Equal(new[] { "Attività di sollevamento", "Tiro, spinta e trasporto", "Movimenti ripetitivi" },
                azioni.Select(a => a.Titolo).ToArray());
            Assert.Equal(new[] { "Sollevamento casse", "Spinta - Carrello", "Cablaggio" },
                azioni.Select(a => Assert.Single(a.Azioni)).ToArray());
        }
    }
}
