/*
 * Exercises the fire (VRI) and explosion (VRE) risk models through their section objects. Each
 * test builds a section with its default subtree, adds environments or elements, sets inputs and
 * reads back the derived levels. For fire, each environment's level comes from three probability
 * ratings and feeds the section total, the CPI consistency flag and the automatic training text.
 * For explosion, each case combines zone duration, active ignition sources, cloud confinement,
 * pressure and volume into a probability, a damage distance and a damage score, and the risk is
 * the product of probability and damage. Incomplete inputs are expected to leave levels undefined
 * or null rather than fail.
 */
using System.Collections.Generic;
using System.Linq;
using DvrDesign.Core.Domain.VRE;
using DvrDesign.Core.Domain.VRI;
using Xunit;

namespace DvrDesign.Tests.Calc
{
    /// <summary>Fire risk (VRI) and explosion risk (VRE).</summary>
    public class CalcIncendioEsplosioneTests
    {
        /// <summary>
        /// The section must build its default subtree before environments are added. The returned
        /// fire-risk object holds the environments in the order given, which the tests index by
        /// position.
        /// </summary>
        static CValRischioIncendio NuovaVRI(params string[] ambienti)
        {
            CDvrSezioneVRI sez = new CDvrSezioneVRI();
            sez.CreateDefaultSubTree(null, new CBinManager());
            foreach (string a in ambienti)
                sez.AggiundiAmbiente(a);
            return sez.RischioIncendio;
        }

        /// <summary>
        /// Sets the three probabilities that define an environment's level. An environment with
        /// none of them set stays INDEFINITO.
        /// </summary>
        static void Probabilita(CAmbienteIncendio a, EProbabilita innesco, EProbabilita propagazione, EProbabilita persone)
        {
            a.ProbInnesco = innesco;
            a.ProbPropagazione = propagazione;
            a.ProbCoinvolgimentoPersone = persone;
        }

        [Fact]
        public void Vri_LivelloDegliAmbientiECoerenzaCPI()
        {
            CValRischioIncendio vri = NuovaVRI("Magazzino", "Uffici", "Archivio");
            CAmbienteIncendio magazzino = vri.Ambienti[0], uffici = vri.Ambienti[1], archivio = vri.Ambienti[2];
            Probabilita(magazzino, EProbabilita.alta, EProbabilita.media, EProbabilita.media);
            Probabilita(uffici, EProbabilita.bassa, EProbabilita.bassa, EProbabilita.media);
            uffici.HasCPI = true;
            magazzino.HasCPI = true;

            // Each level text pairs the band word with the index. The indices 12 and 2 fall in the
            // bands that FasciaRischio gives in the theory below.
            Assert.Equal("ELEVATO 12", magazzino.LivelloRischio);
            Assert.Equal("BASSO 2", uffici.LivelloRischio);
            Assert.Equal("INDEFINITO", archivio.LivelloRischio);
            // The total is 12, not 12 + 2, so it follows the worst environment. The undefined
            // archive neither lowers the total nor blocks it, but it does raise the undefined
            // flag.
            Assert.Equal(12, vri.LivelloRischioTotaleIndice);
            Assert.True(vri.ExistsAmbienteRischioUndef);
            // a CPI with a level below MEDIO is flagged
            Assert.True(uffici.LivelloIncoerenteConCPI);
            Assert.False(magazzino.LivelloIncoerenteConCPI);
            Assert.False(archivio.LivelloIncoerenteConCPI); // CPI not answered
            // Only environments whose CPI is set to true are listed, in their original order.
            Assert.Equal(new[] { magazzino, uffici }, vri.GetAmbientiConCPI());

            // Once the last environment gets its ratings, no environment remains undefined.
            Probabilita(archivio, EProbabilita.media, EProbabilita.media, EProbabilita.media);
            Assert.False(vri.ExistsAmbienteRischioUndef);
        }

        [Theory]
        [InlineData(0, EValIncendio.undef)]
        [InlineData(1, EValIncendio.basso)]
        [InlineData(6, EValIncendio.medio)]
        [InlineData(9, EValIncendio.elevato)]
        public void Vri_FasceDiRischio(int indice, EValIncendio fascia)
        {
            // The rows sample each band: 0 has none, 1 is low, 6 is medium and 9 is high.
            Assert.Equal(fascia, CAmbienteIncendio.FasciaRischio(indice));
        }

        [Fact]
        public void Vri_TestoFormazioneAutomatico()
        {
            CValRischioIncendio vri = NuovaVRI("Magazzino");
            // Automatic compilation is on for a new section.
            Assert.True(vri.AutoCompilaInformazioneFormazione);
            // band still undefined: the typed text is kept and shown
            vri.FormazioneInfoFormaz = "testo 1";
            Assert.Equal("testo 1", vri.FormazioneInfoFormaz);
            Probabilita(vri.Ambienti[0], EProbabilita.media, EProbabilita.media, EProbabilita.media);
            // a defined band: the automatic text wins and a typed text is dropped
            Assert.Equal(CValRischioIncendio.GetDefaultTestoInfFormaz(EValIncendio.medio).ToString(), vri.FormazioneInfoFormaz);
            // "testo 2" is typed while the automatic mode is on and the band is defined, so it is
            // discarded. Turning the mode off brings back "testo 1", the last text that was kept.
            vri.FormazioneInfoFormaz = "testo 2";
            vri.AutoCompilaInformazioneFormazione = false;
            Assert.Equal("testo 1", vri.FormazioneInfoFormaz);
            // With the automatic mode off, a typed text is stored and returned unchanged.
            vri.FormazioneInfoFormaz = "testo 3";
            Assert.Equal("testo 3", vri.FormazioneInfoFormaz);
        }

        static CCasoEsplosioneVRE NuovoCaso(CElementoEsplosione el)
        {
            // Links the case to its element in both directions. Each test then gives the case only
            // the inputs it needs.
            CCasoEsplosioneVRE caso = new CCasoEsplosioneVRE { Nome = "Sfiato", ElementoEsplosione = el };
            el.Casi.Add(caso);
            return caso;
        }

        [Fact]
        public void Vre_ProbabilitaDannoERischioDiUnCaso()
        {
            CDvrSezioneVRE sez = new CDvrSezioneVRE();
            sez.CreateDefaultSubTree(null, new CBinManager());
            CElementoEsplosione el = new CElementoEsplosione("Serbatoio metano");
            sez.AggiungiElemento(el);
            // The element added to the section is expected to be the single one reachable through
            // its explosion risk.
            Assert.Same(el, sez.RischioEsplosione.Elementi.Single());

            CCasoEsplosioneVRE caso = NuovoCaso(el);
            caso.Zona = ETipoZona.Zona_1;
            caso.ZonaDurata = 1000;
            IList<CSorgenteAccensioneVRE> sorgenti = caso.GetSorgenti();
            // A case is expected to offer 13 ignition sources. Setting two of them to v2 makes
            // both count as selected, which drives K and ΠSi below.
            Assert.Equal(13, sorgenti.Count);
            sorgenti[0].Punteggio = ETipoPunteggioSorgenteVRE.v2;
            sorgenti[3].Punteggio = ETipoPunteggioSorgenteVRE.v2;
            caso.ConfinamentoNube = ETipoConfinamentoNube.parz_confinata;
            caso.PressMaxEsplosione = 8;
            caso.VolumeEsplosione = 27;
            caso.Ambiente = ETipoAmbiente.chiuso;
            caso.CoinvolgimentoPersone = ETipoCoinvolgimentoPersone.presenza;

            // K = 1 + 0.1 × 2, ΠSi = 1.25², index 1000 × 1.2 × 1.5625 = 1875
            Assert.Equal(2, caso.NSorgentiSelezionate());
            Assert.Equal(1875.0, caso.IndiceProbabilita.Value, 6);
            // 1875 lies between the 601 and 2901 edges of the probability theory below, hence
            // probability 2.
            Assert.Equal(2, caso.Probabilita);
            // f = 10^(log10 8 / 1.09 − 0.33) = 3.152, distance f × 27^(1/3) = 9.45 m
            Assert.Equal(9.4546, caso.DistanzaDanno.Value, 4);
            // At 9.45 m, in a closed area with people present, the damage is 4. The risk is
            // probability × damage, 2 × 4 = 8, which is rated medium.
            Assert.Equal(4, caso.Danno);
            Assert.Equal(8, caso.Rischio);
            Assert.Equal(ETipoEntitaRischio.medio, caso.RischioEntita);

            // A negligible case drops its probability and reports risk 0 with the negligible
            // rating, whatever its other inputs.
            caso.Trascurabile = true;
            Assert.Null(caso.Probabilita);
            Assert.Equal(0, caso.Rischio);
            Assert.Equal(ETipoEntitaRischio.trascurabile, caso.RischioEntita);
        }

        [Theory]
        [InlineData(0, null)]
        [InlineData(1, 1)]
        [InlineData(601, 2)]
        [InlineData(2901, 3)]
        [InlineData(5001, 4)]
        public void Vre_FasceDiProbabilita(int durata, int? probabilita)
        {
            CCasoEsplosioneVRE caso = NuovoCaso(new CElementoEsplosione("E"));
            // The rows sample the probability bands by duration alone: 0 gives none, 1 gives 1,
            // 601 gives 2, 2901 gives 3 and 5001 gives 4.
            caso.ZonaDurata = durata; // no active source: K = 1, ΠSi = 1
            Assert.Equal(probabilita, caso.Probabilita);
        }

        [Theory]
        [InlineData(ETipoAmbiente.chiuso, ETipoCoinvolgimentoPersone.presenza, 4)]
        [InlineData(ETipoAmbiente.chiuso, ETipoCoinvolgimentoPersone.assenza, 2)]
        [InlineData(ETipoAmbiente.aperto, ETipoCoinvolgimentoPersone.presenza, 4)]
        [InlineData(ETipoAmbiente.aperto, ETipoCoinvolgimentoPersone.assenza, 2)]
        public void Vre_DannoConDistanzaDiEsattamente10m(ETipoAmbiente ambiente, ETipoCoinvolgimentoPersone persone, int danno)
        {
            // At a distance of exactly 10 m, the expected damage depends only on whether people
            // are present (4 or 2), not on whether the area is open or closed.
            CCasoEsplosioneVRE caso = NuovoCaso(new CElementoEsplosione("E"));
            caso.ConfinamentoNube = ETipoConfinamentoNube.parz_confinata;
            caso.PressMaxEsplosione = 8;
            caso.VolumeEsplosione = 31.947084352689338; // f × V^(1/3) = 10.0 exactly
            caso.Ambiente = ambiente;
            caso.CoinvolgimentoPersone = persone;
            caso.ZonaDurata = 100;

            // Exact equality rather than a tolerance confirms that the case sits on the 10 m
            // boundary itself.
            Assert.Equal(10.0, caso.DistanzaDanno.Value);
            Assert.Equal(danno, caso.Danno);
            // Even with damage 2, the case is expected to keep a non-negligible rating.
            Assert.NotEqual(ETipoEntitaRischio.trascurabile, caso.RischioEntita);
        }

        [Fact]
        public void Vre_DatiMancantiLascianoIlRischioIndefinito()
        {
            CCasoEsplosioneVRE caso = NuovoCaso(new CElementoEsplosione("E"));
            caso.ZonaDurata = 100;
            caso.PressMaxEsplosione = 8;
            caso.VolumeEsplosione = 27;
            caso.Ambiente = ETipoAmbiente.aperto;
            caso.CoinvolgimentoPersone = ETipoCoinvolgimentoPersone.assenza;
            // Every other input is set, so the missing confinement alone leaves the coefficient f
            // null. That null carries through damage and risk to the undefined rating.
            Assert.Null(caso.CoeffF); // no confinement chosen
            Assert.Null(caso.Danno);
            Assert.Null(caso.Rischio);
            Assert.Equal(ETipoEntitaRischio.indefinito, caso.RischioEntita);
        }
    }
}
