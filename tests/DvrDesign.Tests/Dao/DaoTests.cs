/*
 * Integration tests for the NHibernate DAOs against a PostgreSQL database. Each test builds an
 * object graph, saves it through the DAO of its root, and calls NewSession so that the next reads
 * come from the database and not from objects already loaded. It then checks the reloaded values,
 * the concrete types and the cascades, and often removes something to see what gets deleted with
 * it. xUnit creates a new instance for every test, so the constructor sets up the schema and
 * Dispose releases the factory each time. The last test drops the schema and rebuilds it with
 * UpdateSchema instead.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using DvrDesign.Core.Dao;
using DvrDesign.Core.DomainDB;
using NHibernate.Tool.hbm2ddl;
using Xunit;

namespace DvrDesign.Tests.Dao
{
    /// <summary>
    /// DAOs on PostgreSQL (localhost, or DVRDESIGN_DB); each test starts from a new empty schema.
    /// </summary>
    public class DaoTests : IDisposable
    {
        /// <summary>
        /// Every DAO call in a test goes through this factory; its current session keeps the loaded
        /// objects until NewSession closes it.
        /// </summary>
        private readonly NHibernateDaoFactory m_factory;

        public DaoTests()
        {
            // An empty value is treated like a missing one.
            string cs = Environment.GetEnvironmentVariable("DVRDESIGN_DB");
            // Without the variable the factory reads the "DvrDesign" connection string of App.config.
            m_factory = string.IsNullOrEmpty(cs) ? new NHibernateDaoFactory() : new NHibernateDaoFactory(cs);
            m_factory.CreateSchema();
        }

        public void Dispose()
        {
            // Runs after each test; the next test's constructor sets up its own schema.
            m_factory.Dispose();
        }

        /// <summary>
        /// Forgets every loaded object, so what follows is read from the database.
        /// </summary>
        private void NewSession()
        {
            m_factory.CloseSession();
        }

        [Fact]
        public void SettoreConFattoriDiOgniTipo_SiSalvaERicarica()
        {
            // SaveOrUpdate returns the saved entity, which is then used as the key of the factor's
            // search value.
            CChiaveRicerca ateco = m_factory.GetChiaveRicercaDao().SaveOrUpdate(new CChiaveRicerca { Nome = "ateco" });
            CSettore s = new CSettore { Codice = "EDI", Nome = "Edilizia", HelpData = "aiuto" };
            CFattoreRischioReparto rep = new CFattoreRischioReparto("R01", "Rumore", ECategoriaFattoreRischio.salute);
            CFattoreRischioAttivita att = new CFattoreRischioAttivita("A01", "Saldatura", ECategoriaFattoreRischio.sicurezza, "Ustioni");
            att.NomeElementi = "Saldatrici";
            CFattoreRischioAttivitaAttrezzatura attr = new CFattoreRischioAttivitaAttrezzatura(att, "Saldatrice");
            attr.AttrModello = "X1";
            att.ListaSubFattori.Add(attr);
            CFattoreRischioOrg org = new CFattoreRischioOrg("Turni", ECategoriaFattoreRischio.salute);
            CFattoreRischioChimico chim = new CFattoreRischioChimico { Codice = "C01", Titolo = "Solventi", Categoria = ECategoriaFattoreRischio.salute };
            // The link order sets Posizione 0 to 4, which the reload checks; the equipment
            // sub-factor gets its own link as well.
            foreach (CFattoreRischio f in new CFattoreRischio[] { rep, att, attr, org, chim })
                f.LinkToSettore(s);
            // Images, key values and measures point back to their factor and are also added to its
            // collections.
            rep.Immagini.Add(new CFattoreRischioImg { Fattore = rep, Immagine = new Bitmap(4, 3), Descrizione = "foto" });
            rep.ChiaviRicerca.Add(new CFattoreRischioChiaveValore { FattoreRischio = rep, Chiave = ateco, Valore = "41" });
            rep.MisureMiglioramento.Add(new CVoceProgrammaMisureFattore { Fattore = rep, Obiettivo = "meno rumore", Azione = "cuffie" });
            // Only the sector is saved; every factor, link, image, key value and measure reaches
            // the database through cascades from it.
            m_factory.GetSettoreDao().SaveOrUpdate(s);

            NewSession();
            CSettore s2 = m_factory.GetSettoreDao().GetById(s.ID);
            Assert.Equal("aiuto", s2.HelpData);
            // The reloaded factors have their concrete subclasses, in link order.
            Assert.Equal(new[] { typeof(CFattoreRischioReparto), typeof(CFattoreRischioAttivita), typeof(CFattoreRischioAttivitaAttrezzatura), typeof(CFattoreRischioOrg), typeof(CFattoreRischioChimico) },
                s2.FattoriRischioLink.Select(l => l.Fattore.GetType()));
            Assert.Equal(new[] { 0, 1, 2, 3, 4 }, s2.FattoriRischioLink.Select(l => l.Posizione));
            List<CFattoreRischio> fattori = s2.FattoriRischioLink.Select(l => l.Fattore).ToList();
            CFattoreRischioAttivita att2 = (CFattoreRischioAttivita)fattori[1];
            Assert.Equal("Saldatrici", att2.NomeElementi);
            // The risk title passed to the activity constructor was stored as its single risk.
            Assert.Equal("Ustioni", att2.Rischi.Single().Titolo);
            // The sub-factor's owner is the same instance as the reloaded activity.
            Assert.Same(att2, att2.ListaSubFattori.Single().FattoreOwner);
            Assert.Equal("X1", ((CFattoreRischioAttivitaAttrezzatura)s2.GetFattoriRischioAttivitaAttr(fattori, att2).Single()).AttrModello);
            // The sicurezza query yields Saldatura and the salute query only Solventi: the
            // chemical factor counts as an activity factor, while the department, organisational
            // and equipment factors are not returned.
            Assert.Equal(new[] { "Saldatura", "Solventi" }, s2.GetFattoriRischioAttivita(ECategoriaFattoreRischio.sicurezza, fattori)
                .Concat(s2.GetFattoriRischioAttivita(ECategoriaFattoreRischio.salute, fattori)).Select(f => f.Titolo));
            CFattoreRischio rep2 = fattori[0];
            // ElencoSettori lists the names of the sectors the factor is linked to.
            Assert.Equal("Edilizia", rep2.ElencoSettori);
            Assert.Equal(3, rep2.Immagini.Single().Immagine.Height);
            Assert.Equal("ateco=41", rep2.ChiaviRicerca.Select(c => c.Chiave.Nome + "=" + c.Valore).Single());
            Assert.Equal("cuffie", rep2.MisureMiglioramento.Single().Azione);
            // Five factors and five links in all, and each subclass DAO returns only its own
            // single entry.
            Assert.Equal(5, m_factory.GetFattoreRischioDao().GetAll().Count);
            Assert.Equal(5, m_factory.GetFattoreRischioLinkDao().GetAll().Count);
            Assert.Single(m_factory.GetFattoreRischioRepartoDao().GetAll());
            Assert.Single(m_factory.GetFattoreRischioAttivitaDao().GetAll());
            Assert.Single(m_factory.GetFattoreRischioAttivitaAttrezzaturaDao().GetAll());
            Assert.Single(m_factory.GetFattoreRischioChimicoDao().GetAll());

            // Unlinking a factor from the sector deletes the link row (orphan), not the factor.
            org = (CFattoreRischioOrg)fattori[3];
            // After saving and reloading, the sector keeps 4 links and the factor has none.
            org.RemoveSettoreLink(s2);
            m_factory.GetSettoreDao().SaveOrUpdate(s2);
            NewSession();
            Assert.Equal(4, m_factory.GetSettoreDao().GetById(s.ID).FattoriRischioLink.Count);
            Assert.Empty(m_factory.GetFattoreRischioDao().GetById(org.ID).SettoriLink);
        }

        [Fact]
        public void RischiConDpiFormazioneMisureESostanze_SiSalvanoERicaricano()
        {
            CSettore s = new CSettore { Codice = "OFF", Nome = "Officina" };
            CFattoreRischioAttivita f = new CFattoreRischioAttivita("A02", "Verniciatura", ECategoriaFattoreRischio.salute);
            f.LinkToSettore(s);
            CRischio r = new CRischio { Titolo = "Vapori", Descrizione = "Inalazione di vapori", Primario = true, FattoreRischio = f, Quando = "sempre", ValRischioPxD = new CValRischioPxD(2, 3) };
            f.Rischi.Add(r);
            // Creates the risk-to-sector link row that GetRischioLinkDao finds later.
            r.AddSettoreLink(s);
            CDpi dpi = new CDpi { Tipologia = "Maschera", Categoria = "Vie respiratorie", Pittogramma = new Bitmap(2, 2) };
            // A period is stored as a unit plus a count and printed as "mesi: 6".
            r.DPIList.Add(new CDpiRischio(r, dpi, "in cabina") { Periodicita = new CPeriodicita(EPeriodicitaUM.mese, 6) });
            CFormazione form = new CFormazione { Contenuti = "Uso dei DPI", RifLegs = "D.Lgs. 81/08" };
            r.Formazioni.Add(new CFormazioneRischio { Rischio = r, Formazione = form, Tipologia = "addestramento", Periodicita = new CPeriodicita(EPeriodicitaUM.anno, 1) });
            CMisurePrevProt mpp = new CMisurePrevProt { Descrizione = "Aspirazione", Rischio = r, Periodicita = new CPeriodicita(EPeriodicitaUM.settimana, 2) };
            mpp.Immagini.Add(new CImmagineMPP { Descrizione = "impianto", Immagine = new Bitmap(5, 5), MisPrevProt = mpp });
            CSorveglianzaMisurazione sm = new CSorveglianzaMisurazione { Descrizione = "Misura dell'esposizione" };
            // AddSorvMis returns the join between measure and check, and the period is set on that
            // join, not on the check.
            mpp.AddSorvMis(sm).Periodicita = new CPeriodicita(EPeriodicitaUM.giorno, 10);
            r.MisurePrevProt.Add(mpp);
            // ShareSetEditing(7) leaves user 7 as owner in editing state; the history entry is
            // added by hand.
            r.ShareSetEditing(7);
            r.StatesList.Add(new ShareStateHistory { Data = new DateTime(2020, 1, 2), Stato = EShareState.editing, UserId = 7, Username = "mario", Revisione = 1 });

            // One substance is shared by the inhalation and cumulative risks.
            CSostanza toluene = new CSostanza { Nome = "Toluene", Tipo = CSostanza.ETipo.sostanza, IndicePericolo = 2.5 };
            toluene.FrasiRischio.Add(new CFraseRischio("Facilmente infiammabile", "R11", 2.5));
            toluene.Classificazione.Add(new CClassePericolo("Facilmente infiammabile", "F", null));
            CRischioChimicoInalazione inal = new CRischioChimicoInalazione { FattoreRischio = f, Sostanza = toluene, PropChimicoFisiche = CRischioChimicoInalazione.EPropsChimicoFisiche.medioAltaVolatilita,
                TipoUso = CRischioChimico.ETipiUso.controllato, QtaUso = CRischioChimicoInalazione.EQtaUso.tra_1kg_10kg, TipoControllo = CRischioChimicoInalazione.ETipiControllo.aspirazione,
                TempoEsposizione = CRischioChimico.ETempiEsposizione.tra_2ore_4ore, Distanza = CRischioChimico.EDistanza.tra_1m_3m };
            CRischioChimicoCumulativo cum = new CRischioChimicoCumulativo { FattoreRischio = f, Sostanza = toluene, TipoUso = CRischioChimico.ETipiUso.dispersivo,
                TipoContatto = CRischioChimicoCutaneo.ELivelliContatto.esteso, QtaUso = CRischioChimicoInalazione.EQtaUso.tra_1kg_10kg };
            f.Rischi.Add(inal);
            f.Rischi.Add(cum);
            // Saving the factor cascades to all three risks and to what hangs on them, the
            // substance included.
            m_factory.GetFattoreRischioAttivitaDao().SaveOrUpdate(f);

            NewSession();
            CRischio r2 = m_factory.GetRischioDao().GetById(r.ID);
            // The P×D value (2, 3) reads back as the product followed by its factors.
            Assert.Equal("6 (2x3)", r2.ValutazioneAsString);
            // The list-based evaluation was never set, so it reports NonDefinita.
            Assert.True(r2.ValRischioElenco.NonDefinita);
            Assert.Equal("Maschera", r2.ElencoDPI);
            Assert.Equal("mesi: 6", r2.DPIList.Single().Periodicita.GetAsString());
            Assert.Equal(2, r2.DPIList.Single().Pittogramma.Width);
            Assert.Equal("D.Lgs. 81/08", r2.Formazioni.Single().RifLegs);
            Assert.Equal("anni: 1", r2.Formazioni.Single().Periodicita.GetAsString());
            CMisurePrevProt mpp2 = r2.MisurePrevProt.Single();
            Assert.Equal("settimane: 2", mpp2.PeriodicitaAsString);
            // SorvMisurazioniCodici writes each check's ID with four digits, for example ID 3 as
            // 0003.
            Assert.Equal(sm.ID.ToString("0000"), mpp2.SorvMisurazioniCodici);
            Assert.Equal("giorni: 10", mpp2.SorvMisurazioni.Single().Periodicita.GetAsString());
            Assert.Equal(5, mpp2.Immagini.Single().Immagine.Width);
            Assert.Equal(EShareState.editing, r2.ShareState);
            Assert.Equal(7, r2.UserOwner);
            Assert.Equal("mario", r2.StatesList.Single().Username);
            Assert.Equal("Officina", r2.SettoriAsString);
            // Chemical risks take their title from the substance name.
            Assert.Equal(new[] { "Vapori", "Toluene", "Toluene" }, r2.FattoreRischio.Rischi.Select(x => x.Titolo));

            CRischioChimicoInalazione inal2 = (CRischioChimicoInalazione)m_factory.GetRischioDao().GetById(inal.ID);
            // The danger index comes from the single R11 phrase, 2.5.
            Assert.Equal(2.5m, inal2.Sostanza.CalcIndicePericoloDaFrasiRischio());
            Assert.Equal("F", inal2.Sostanza.Classificazione.Single().Codice);
            Assert.Equal(inal.DescrRischio, inal2.DescrRischio);
            CRischioChimicoCumulativo cum2 = (CRischioChimicoCumulativo)m_factory.GetRischioDao().GetById(cum.ID);
            Assert.Equal(CRischioChimico.ETipiUso.dispersivo, cum2.RischioCutaneo.TipoUso);
            Assert.Equal(cum.DescrRischio, cum2.DescrRischio);
            // Both risks reference one substance row, so the session hands back one object for it.
            Assert.Same(cum2.Sostanza, inal2.Sostanza);

            Assert.Equal("Vie respiratorie", m_factory.GetDpiDao().GetAll().Single().Categoria);
            Assert.Equal("addestramento", m_factory.GetFormazioneDao().GetById(form.ID).FormazioneRischi.Single().Tipologia);
            Assert.Same(r2, m_factory.GetMisurePrevProtDao().GetById(mpp.ID).Rischio);
            Assert.Same(mpp2, m_factory.GetSorveglianzaMisurazioneDao().GetById(sm.ID).SorvMisMpp.Single().MisuraPrevProt);
            Assert.Same(r2, m_factory.GetRischioLinkDao().GetAll().Single().Rischio);
            // periods loaded unchanged compare equal to their snapshots, so nothing is dirty
            Assert.False(m_factory.Session.IsDirty());

            // A risk taken off its factor and sectors is deleted with what hangs on it; the
            // catalogue entries (DPI, training, checks) stay.
            r2.RemoveAllSettoriLink();
            r2.FattoreRischio.Rischi.Remove(r2);
            // The save goes through the base factor DAO, and the cascade from the factor performs
            // the delete.
            m_factory.GetFattoreRischioDao().SaveOrUpdate(r2.FattoreRischio);
            NewSession();
            Assert.Null(m_factory.GetRischioDao().GetById(r.ID));
            Assert.Empty(m_factory.GetDao<CDpiRischio>().GetAll());
            Assert.Empty(m_factory.GetMisurePrevProtDao().GetAll());
            Assert.Empty(m_factory.GetRischioLinkDao().GetAll());
            Assert.Single(m_factory.GetDpiDao().GetAll());
            Assert.Single(m_factory.GetFormazioneDao().GetAll());
            Assert.Single(m_factory.GetSorveglianzaMisurazioneDao().GetAll());
        }

        [Fact]
        public void Ricerche_GetByCodiceGetByChiaveGetCategorie()
        {
            // Sectors, search keys and a context are saved first so that the text entries can
            // refer to them.
            CSettore edi = m_factory.GetSettoreDao().SaveOrUpdate(new CSettore { Codice = "EDI", Nome = "Edilizia" });
            m_factory.GetSettoreDao().SaveOrUpdate(new CSettore { Codice = "MET", Nome = "Metalmeccanica" });
            CChiaveRicerca ateco = m_factory.GetChiaveRicercaDao().SaveOrUpdate(new CChiaveRicerca { Nome = "ateco" });
            CChiaveRicerca tipo = m_factory.GetChiaveRicercaDao().SaveOrUpdate(new CChiaveRicerca { Nome = "tipo" });
            CContesto intro = m_factory.GetContestoDao().SaveOrUpdate(new CContesto { Codice = "INT", Nome = "Introduzione" });
            CTextualData premessa = new CTextualData { Nome = "Premessa", Settore = edi, Contesto = intro, Textdata = "{\\rtf1 premessa}" };
            premessa.AddChiaveRicerca(ateco, "41");
            premessa.AddChiaveRicerca(tipo, "premessa");
            CTextualData conclusioni = new CTextualData { Nome = "Conclusioni" };
            // The conclusions carry the value premessa under the ateco key, which checks that
            // GetByChiave matches key and value together.
            conclusioni.AddChiaveRicerca(ateco, "premessa");
            conclusioni.AddChiaveRicerca(tipo, "conclusione");
            m_factory.GetTextualDataDao().SaveOrUpdate(premessa);
            m_factory.GetTextualDataDao().SaveOrUpdate(conclusioni);
            // Two of the three entries share the Probabilità category.
            foreach (CElencoValutazioni v in new[] { new CElencoValutazioni("Probabilità", "Improbabile", 1),
                new CElencoValutazioni("Probabilità", "Possibile", 2), new CElencoValutazioni("Danno", "Lieve", 1) })
                m_factory.GetElencoValutazioniDao().SaveOrUpdate(v);

            NewSession();
            Assert.Equal("Edilizia", m_factory.GetSettoreDao().GetByCodice("EDI").Nome);
            // A code holding quotes and an OR clause finds no sector.
            Assert.Null(m_factory.GetSettoreDao().GetByCodice("EDI' OR '1'='1"));
            CTextualData t = m_factory.GetTextualDataDao().GetByChiave("tipo", "premessa").Single();
            Assert.Equal("Premessa", t.Nome);
            Assert.Equal("Edilizia", t.Settore.Nome);
            Assert.Equal("Introduzione", t.Contesto.Nome);
            Assert.Equal(new[] { "ateco=41", "tipo=premessa" }, t.ChiaviRicerca.Select(c => c.Chiave.Nome + "=" + c.Valore));
            // Only the conclusions match ateco=premessa; having no sector, they are for all
            // sectors.
            Assert.True(m_factory.GetTextualDataDao().GetByChiave("ateco", "premessa").Single().IsForAllSettori);
            Assert.Empty(m_factory.GetTextualDataDao().GetByChiave("ateco", "99"));
            // Categories come back distinct and alphabetical, not in insertion order.
            Assert.Equal(new[] { "Danno", "Probabilità" }, m_factory.GetElencoValutazioniDao().GetCategorie().Cast<string>());
            Assert.Equal(3, m_factory.GetElencoValutazioniDao().GetAll().Count);
        }

        [Fact]
        public void FattoriGenerici_DalProviderEDalSettore()
        {
            // Generico marks factors offered to every sector; R2 is not generic and must not
            // appear.
            m_factory.GetFattoreRischioRepartoDao().SaveOrUpdate(new CFattoreRischioReparto("R1", "Illuminazione", ECategoriaFattoreRischio.sicurezza) { Generico = true });
            m_factory.GetFattoreRischioRepartoDao().SaveOrUpdate(new CFattoreRischioReparto("R2", "Microclima", ECategoriaFattoreRischio.sicurezza));
            m_factory.GetFattoreRischioAttivitaDao().SaveOrUpdate(new CFattoreRischioAttivita("A1", "Videoterminali", ECategoriaFattoreRischio.salute) { Generico = true });
            m_factory.GetFattoreRischioAttivitaDao().SaveOrUpdate(new CFattoreRischioAttivita("A2", "Scale", ECategoriaFattoreRischio.sicurezza) { Generico = true });
            CSettore s = new CSettore { Codice = "UFF", Nome = "Uffici" };
            new CFattoreRischioReparto("RS", "Archivio", ECategoriaFattoreRischio.sicurezza).LinkToSettore(s);
            m_factory.GetSettoreDao().SaveOrUpdate(s);

            NewSession();
            // The provider reads the generic factors through the factory's DAOs.
            FattoriGenericiProvider provider = new FattoriGenericiProvider(m_factory);
            Assert.Equal("Illuminazione", provider.GetFattoriReparto().Single().Titolo);
            Assert.Equal(new[] { "Scale", "Videoterminali" }, provider.GetFattoriAttivita().Select(f => f.Titolo).OrderBy(x => x));
            CSettore s2 = m_factory.GetSettoreDao().GetByCodice("UFF");
            // The sector's list puts its own linked factor before the generic ones of the same
            // category.
            Assert.Equal(new[] { "Archivio", "Illuminazione" }, s2.GetFattoriRischioReparto(ECategoriaFattoreRischio.sicurezza, provider).Select(f => f.Titolo));
            // Scale is generic but sicurezza, so the salute query leaves it out.
            Assert.Equal(new[] { "Videoterminali" }, s2.GetFattoriRischioAttivita(ECategoriaFattoreRischio.salute, provider).Select(f => f.Titolo));
        }

        [Fact]
        public void AllegatiEMisureGeneriche_SuSchemaCreatoDaUpdateSchema()
        {
            // First start of the program: an empty database gets its tables from UpdateSchema.
            new SchemaExport(m_factory.Configuration).Drop(false, true);
            m_factory.UpdateSchema();
            // The time carries seconds, which the round trip must keep.
            DateTime data = new DateTime(2021, 3, 4, 5, 6, 7);
            CFileContainer fc = m_factory.GetDao<CFileContainer>().SaveOrUpdate(new CFileContainer { FileName = "piano.pdf", FileSize = 1536, FileSizeCompressed = 900, FileLastWriteTime = data, Posizione = 2 });
            CMisurePrevProtGeneriche mg = m_factory.GetDao<CMisurePrevProtGeneriche>().SaveOrUpdate(new CMisurePrevProtGeneriche("Pause") { Categoria = EMppGenCategoria.rischioMMC_Sollevamento });

            NewSession();
            CFileContainer fc2 = m_factory.GetDao<CFileContainer>().GetById(fc.ID);
            // Name, sizes, write time and position come back unchanged.
            Assert.Equal(new object[] { "piano.pdf", 1536, 900, data, 2 }, new object[] { fc2.FileName, fc2.FileSize, fc2.FileSizeCompressed, fc2.FileLastWriteTime, fc2.Posizione });
            Assert.Equal(EMppGenCategoria.rischioMMC_Sollevamento, m_factory.GetDao<CMisurePrevProtGeneriche>().GetById(mg.ID).Categoria);
            // Deleting through the generic DAO removes the row, so the lookup after a new session
            // gives null.
            m_factory.GetDao<CFileContainer>().Delete(fc2);
            NewSession();
            Assert.Null(m_factory.GetDao<CFileContainer>().GetById(fc.ID));
        }
    }
}
