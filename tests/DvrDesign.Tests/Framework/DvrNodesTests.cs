/*
 * Checks how the document node classes behave within the framework. Binary copies made with
 * SerializationWriter and SerializationReader must rebuild whole subtrees, including parent links
 * and element back-references, while a node type lacking the deserialization constructor must fail
 * to read back. Further tests cover the section revision string, which is written in the fast
 * string format but still reads the older serialized form. They also cover the lock a closed
 * revision puts on paragraphs, and the inspector that walks a freshly built section and raises an
 * alert for each empty paragraph.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using DMSoft.ObjectRepository.Interf;
using DvrDesign.Core;
using DvrDesign.Core.Domain;
using DvrDesign.Core.Domain.VRI;
using DvrDesign.Core.DomainDB;
using mivatix.ActDoc.Core;
using ProjectBase.Utils;
using Xunit;

namespace DvrDesign.Tests.Framework
{
    /// <summary>
    /// The framework as the document classes of 002 use it.
    /// </summary>
    public class DvrNodesTests
    {
        [Fact]
        public void ParagraphSubtree_CopiesThroughItsOwnGetObjectDataAndConstructor()
        {
            // The paragraph has no title, some RTF content and a page-break flag. It owns a
            // sub-paragraph that in turn owns an image list, so the copy has to go three levels
            // deep.
            CDvrParRtf par = new CDvrParRtf(null, new StringBuilder(@"{\rtf1 testo}")) { NuovaPagina = true };
            CDvrParRtf sub = new CDvrParRtf("Sotto");
            CDvrNodeImageList foto = new CDvrNodeImageList("Foto");
            foto.Immagini.Add(new CImgData(new Bitmap(4, 5), "prima"));
            sub.AddNode(foto);
            par.AddNode(sub);

            // Writing to bytes and reading back yields a separate object graph, whose contents are
            // compared below.
            CDvrParRtf copia = (CDvrParRtf)SerializationReader.BytesToObject(SerializationWriter.ObjectToBytes(par));

            // A null title is expected to stay null instead of turning into text.
            Assert.Null(copia.Titolo);
            Assert.Equal(@"{\rtf1 testo}", copia.RtfDataAsString);
            Assert.True(copia.NuovaPagina);
            CDvrParRtf s = Assert.IsType<CDvrParRtf>(Assert.Single(copia.Nodi));
            // The children of the copy point back to the copy, not to the original.
            Assert.Same(copia, s.Parent);
            Assert.Equal("Sotto", s.Titolo);
            CDvrNodeImageList f = Assert.IsType<CDvrNodeImageList>(Assert.Single(s.Nodi));
            Assert.Equal("Foto", f.Titolo);
            CImgData img = Assert.Single(f.Immagini);
            Assert.Equal(new Size(4, 5), img.Immagine.Size);
            // Each image is re-linked to its copied list node.
            Assert.Same(f, img.Nodo);
        }

        [Fact]
        public void RiskFactorFolder_CopiesItsEvaluationsAndWorkers()
        {
            CDvrAttivita attivita = new CDvrAttivita("Montaggio", 1, 1);
            CDvrFattoriRischio fattori = new CDvrFattoriRischioSalute(true, ECategoriaFattoreRischio.salute, "Rischi per la salute");
            attivita.AddNode(fattori);
            // The load node's repetitive-movement and push-pull nodes are reached through it. One
            // OCRA task and one pull action are added so the copy has non-default data to carry.
            CDvrAttivitaFattoreRischioCaricoFisico carico = CDvrAttivitaFattoreRischioCaricoFisico.CreateInstance(fattori);
            CValOcraCheckList ocra = carico.GetNodeMovimentiRipetitivi()[0].RischioMovimRipetitivo;
            ocra.AddCompito(new CCompitoOcra(ocra) { Denominazione = "Assemblaggio" });
            CValSnookCiriello tiro = new CValSnookCiriello(CValSnookCiriello.ETipoAzione.tiro) { Descrizione = "Carrello" };
            carico.GetNodeTiroSpintaTrasporto()[0].RischiTiroSpintaTrasporto.Add(tiro);
            CDvrEsposizAgBiologici esposti = CDvrEsposizAgBiologici.CreateInstance(fattori);
            // One worker has a sex and a birth date and the other leaves both unset, so the copy
            // must keep nulls as well as values.
            esposti.Lavoratori.Add(new CPersonaBase("Rossi", "Anna") { Maschio = false, DataNascita = new DateTime(1980, 5, 6) });
            esposti.Lavoratori.Add(new CPersonaBase("Bianchi", "Ugo"));

            CDvrFattoriRischio copia = (CDvrFattoriRischio)SerializationReader.BytesToObject(SerializationWriter.ObjectToBytes(fattori));

            CDvrAttivitaFattoreRischioCaricoFisico c = copia.Nodi.OfType<CDvrAttivitaFattoreRischioCaricoFisico>().Single();
            Assert.Equal("Assemblaggio", Assert.Single(c.GetNodeMovimentiRipetitivi()[0].RischioMovimRipetitivo.Compiti).Denominazione);
            // The recommended index is derived from the stored data, so equal values show that the
            // inputs survived the copy.
            Assert.Equal(tiro.FI_Raccomandato, Assert.Single(c.GetNodeTiroSpintaTrasporto()[0].RischiTiroSpintaTrasporto).FI_Raccomandato);
            List<CPersonaBase> lavoratori = copia.Nodi.OfType<CDvrEsposizAgBiologici>().Single().Lavoratori;
            Assert.Equal(new bool?[] { false, null }, lavoratori.Select(p => p.Maschio));
            Assert.Equal(new DateTime?[] { new DateTime(1980, 5, 6), null }, lavoratori.Select(p => p.DataNascita));
        }

        [Fact]
        public void ClosedRevision_LocksTheParagraphsOfTheSection()
        {
            CDvrSezioneVRI sez = new CDvrSezioneVRI();
            sez.CreateDefaultSubTree(null, new CBinManager());
            CDvrParRtf par = sez.Nodi.OfType<CDvrParRtf>().First();
            // A paragraph of an open section can be deleted, and closing the revision is expected
            // to lock it.
            Assert.True(par.CanDelete);
            sez.ChiudiRevisione();
            Assert.False(par.CanDelete);
        }

        [Fact]
        public void NodeWithoutDeserializationConstructor_IsNotReadBack()
        {
            CDvrSezioneVRI sez = new CDvrSezioneVRI();
            sez.CreateDefaultSubTree(null, new CBinManager());
            // The classification node can be written, but its type cannot be rebuilt, so reading
            // it throws SerializationException.
            byte[] dati = SerializationWriter.ObjectToBytes(sez.Nodi.OfType<CDvrClassificazioneRischio>().Single());
            Assert.Throws<SerializationException>(() => SerializationReader.BytesToObject(dati));
        }

        [Fact]
        public void RevisioneCorrenteData_RoundTripsInFastFormat_AndReadsOldXml()
        {
            CDvrSezione sez = new CDvrSezione("Sez", 2);
            // The revision content includes a pipe and a newline, which must survive the round
            // trip intact.
            sez.RevisioneCorrente = new CRevisioneSez(4, new DateTime(2019, 3, 1)) { Stato = EStatoRevisione.chiusa, Contenuto = "a|b\nc" };

            string data = sez.RevisioneCorrenteData;
            // SupportedFormat confirms that the property writes the fast string format.
            Assert.True(new FastSimpleStringSerialization().SupportedFormat(data));
            CDvrSezione letta = new CDvrSezione();
            letta.RevisioneCorrenteData = data;
            Assert.False(letta.RevisioneCorrente.IsDifferent(sez.RevisioneCorrente));
            // The closed state comes back with the revision, so RevisioneChiusa holds on the copy.
            Assert.True(letta.RevisioneChiusa);

            CDvrSezione vecchia = new CDvrSezione();
            // Data written by CSerializer, the older form, is still accepted by the same property.
            vecchia.RevisioneCorrenteData = CSerializer.Serialize(sez.RevisioneCorrente);
            Assert.False(vecchia.RevisioneCorrente.IsDifferent(sez.RevisioneCorrente));
        }

        [Fact]
        public void DefaultSubtree_IsBuiltAndInspectedNodeByNode()
        {
            DvrDesign.Core.Domain.Globals.Initialize();
            CDvrSezioneVRI sez = new CDvrSezioneVRI();
            sez.CreateDefaultSubTree(null, new CBinManager());
            Assert.True(sez.TipoNodoAmmesso(typeof(CDvrParRtf)));
            // Every default child has the section as its parent.
            Assert.All(sez.Nodi, n => Assert.Same(sez, n.Parent));

            CAlertCollection alerts = new CInspector().Inspect(sez);

            // the empty paragraphs of the new section each get their alert
            CAlert vuoto = alerts.First(a => a.Codice == EAlertCodes.PARAGRAFO_VUOTO_SENZA_CONTENUTO);
            // First returns the earliest alert of this code, which is expected to belong to the
            // paragraph titled "Oggetto e scopo".
            Assert.Equal("Oggetto e scopo", vuoto.Nodo.Titolo);
            Assert.Contains(alerts, a => a.Codice == EAlertCodes.PARAGRAFO_VUOTO_SENZA_CONTENUTO && a.Nodo.Titolo == "Conclusioni");
        }
    }
}
