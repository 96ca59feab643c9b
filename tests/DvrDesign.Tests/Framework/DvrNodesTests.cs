using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DMSoft.ObjectRepository.Interf;
using DvrDesign.Core;
using DvrDesign.Core.Domain;
using DvrDesign.Core.Domain.VRI;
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
            CDvrParRtf par = new CDvrParRtf(null, new StringBuilder(@"{\rtf1 testo}")) { NuovaPagina = true };
            CDvrParRtf sub = new CDvrParRtf("Sotto");
            sub.AddNode(new CDvrNodeImageList("Foto"));
            par.AddNode(sub);

            CDvrParRtf copia = (CDvrParRtf)SerializationReader.BytesToObject(SerializationWriter.ObjectToBytes(par));

            Assert.Null(copia.Titolo);
            Assert.Equal(@"{\rtf1 testo}", copia.RtfDataAsString);
            Assert.True(copia.NuovaPagina);
            CDvrParRtf s = Assert.IsType<CDvrParRtf>(Assert.Single(copia.Nodi));
            Assert.Same(copia, s.Parent);
            Assert.Equal("Sotto", s.Titolo);
            Assert.Equal("Foto", Assert.IsType<CDvrNodeImageList>(Assert.Single(s.Nodi)).Titolo);
        }

        [Fact]
        public void RevisioneCorrenteData_RoundTripsInFastFormat_AndReadsOldXml()
        {
            CDvrSezione sez = new CDvrSezione("Sez", 2);
            sez.RevisioneCorrente = new CRevisioneSez(4, new DateTime(2019, 3, 1)) { Stato = EStatoRevisione.chiusa, Contenuto = "a|b\nc" };

            string data = sez.RevisioneCorrenteData;
            Assert.True(new FastSimpleStringSerialization().SupportedFormat(data));
            CDvrSezione letta = new CDvrSezione();
            letta.RevisioneCorrenteData = data;
            Assert.False(letta.RevisioneCorrente.IsDifferent(sez.RevisioneCorrente));
            Assert.True(letta.RevisioneChiusa);

            CDvrSezione vecchia = new CDvrSezione();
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
            Assert.All(sez.Nodi, n => Assert.Same(sez, n.Parent));

            CAlertCollection alerts = new CInspector().Inspect(sez);

            // the empty paragraphs of the new section each get their alert
            CAlert vuoto = alerts.First(a => a.Codice == EAlertCodes.PARAGRAFO_VUOTO_SENZA_CONTENUTO);
            Assert.Equal("Oggetto e scopo", vuoto.Nodo.Titolo);
            Assert.Contains(alerts, a => a.Codice == EAlertCodes.PARAGRAFO_VUOTO_SENZA_CONTENUTO && a.Nodo.Titolo == "Conclusioni");
        }
    }
}
