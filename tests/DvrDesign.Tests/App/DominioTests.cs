/*
 * Tests of domain classes: how a company builds its location and contact text, how a serialized
 * activity rebuilds the parent links of its children, how risks are assigned to the
 * pregnant-worker activity, the deep copy made by CRischio.Clone, and how an attachment is stored
 * and extracted again through a CBinItemStoreManager.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DMSoft.ObjectRepository.Interf;
using DvrDesign.Core.Domain;
using DvrDesign.Core.Domain.Allegati;
using DvrDesign.Core.DomainDB;
using Xunit;

namespace DvrDesign.Tests.App
{
    public class DominioTests
    {
        [Fact]
        public void CAzienda_LocalitaAndRiferimenti_OfEmptyCompanyAreEmpty()
        {
            // On a new company both texts are empty strings, not null; with only Comune and Fax
            // set, Localita is the town alone and Riferimenti gives the fax with a "fax: " prefix.
            CAzienda az = new CAzienda();
            Assert.Equal("", az.Localita);
            Assert.Equal("", az.Riferimenti);
            az.Comune = "Roma";
            az.Fax = "06 1234";
            Assert.Equal("Roma", az.Localita);
            Assert.Equal("fax: 06 1234", az.Riferimenti);
        }

        [Fact]
        public void CDvrAttivita_Deserialized_ChildrenHaveItAsParent()
        {
            CDvrAttivita att = new CDvrAttivita("Saldatura", 3, 1);
            att.AddNode(new CDvrParRtf("Descrizione"));
            // After a round trip through SerializationWriter and SerializationReader, the child's
            // Parent must be the deserialized copy itself, not the original object.
            CDvrAttivita copia = (CDvrAttivita)SerializationReader.BytesToObject(SerializationWriter.ObjectToBytes(att));
            Assert.Equal("Saldatura", copia.Titolo);
            Assert.Same(copia, copia.Nodi.Single().Parent);
        }

        [Fact]
        public void CDvrAttivitaLavGestanti_AssignedRisks_AreKeptOnTheFactor()
        {
            // Assigning the Rischi list links each risk's FattoreRischio to the node's Fattore; a
            // risk with no title reads as "senza titolo".
            CDvrAttivitaLavGestanti gestanti = CDvrAttivitaLavGestanti.Create();
            CRischio rischio = new CRischio();
            gestanti.Rischi = new List<CRischio> { rischio };
            Assert.Same(rischio, gestanti.Rischi.Single());
            Assert.Same(gestanti.Fattore, rischio.FattoreRischio);
            Assert.Equal("senza titolo", rischio.Titolo);
        }

        [Fact]
        public void CRischio_Clone_HasItsOwnEvaluation()
        {
            CRischio rischio = new CRischio { Titolo = "Ustioni", ValRischioPxD = new CValRischioPxD(2, 3), ValRischioElenco = new CValRischioElenco("Grave", "Alto") };
            // Clone deep-copies both evaluations: setting P to 4 on the copy gives 12 (4x3) there,
            // while the original still shows 6 (2x3) and "Alto".
            CRischio copia = rischio.Clone();
            copia.ValRischioPxD.ValutazioneP = 4;
            copia.ValRischioElenco.ValutazioneVoce = "Basso";
            Assert.Equal("6 (2x3)", rischio.ValRischioPxD.GetAsString());
            Assert.Equal("Alto", rischio.ValRischioElenco.GetAsString());
            Assert.Equal("12 (4x3)", copia.ValRischioPxD.GetAsString());
        }

        [Fact]
        public void CAllegatoContainer_FromAttachment_UnzipsThroughStoreManager()
        {
            // Both temporary files are deleted in finally, even when an assertion fails; the same
            // store manager is used to store the file and to extract it.
            string src = Path.GetTempFileName(), dst = Path.GetTempFileName();
            try
            {
                File.WriteAllText(src, "dati");
                CBinItemStoreManager bism = new CBinItemStoreManager();
                CDvrAllegato a = new CDvrAllegato();
                a.SetByFile(bism, src, true);
                new CAllegatoContainer(a).UnzipToFile(dst, bism);
                Assert.Equal("dati", File.ReadAllText(dst));
            }
            finally
            {
                File.Delete(src);
                File.Delete(dst);
            }
        }
    }
}
