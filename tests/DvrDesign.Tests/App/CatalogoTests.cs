/*
 * Checks the main form's catalogue tree against a database that the constructor fills. The data is
 * one sector holding a department factor with a risk, an activity factor with an equipment
 * sub-factor, and a chemical factor with two risks. The constructor saves that data through the
 * DAO factory, creates the form, forces the tree handles and loads the catalogue. Each test then
 * walks the tree by node text with the Catalogo helper. The tests cover the tree's shape, the view
 * opened on selection, and taking catalogue factors into the document, where only a folder that
 * accepts the factor's kind takes it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using DvrDesign.Core.Dao;
using DvrDesign.Core.Domain;
using DvrDesign.Core.DomainDB;
using mivatix.ActDoc.Core;
using mivatix.ActDoc.Core.Components;
using Xunit;

namespace DvrDesign.Tests.App
{
    /// <summary>
    /// Runs alone: it drops and creates the schema that the DAO tests use too.
    /// </summary>
    [CollectionDefinition("Catalogo", DisableParallelization = true)]
    public class CatalogoCollection { }

    /// <summary>
    /// The main form's catalogue, read through its CDaoManProvider from the "DvrDesign" connection
    /// string of App.config, on a schema created empty and filled through the DAOs.
    /// </summary>
    [Collection("Catalogo")]
    public class CatalogoTests : IDisposable
    {
        private readonly MainForm f;

        public CatalogoTests()
        {
            using (NHibernateDaoFactory dao = new NHibernateDaoFactory())
            {
                // The schema is created again for every test, so each test starts from empty
                // tables; this is why the collection above disables parallel runs.
                dao.CreateSchema();
                CSettore s = new CSettore { Codice = "EDI", Nome = "Edilizia" };
                CFattoreRischioReparto scale = new CFattoreRischioReparto("R01", "Scale", ECategoriaFattoreRischio.sicurezza);
                CRischio caduta = new CRischio { Titolo = "Caduta", FattoreRischio = scale };
                // The risk is tied to its factor from both sides: its FattoreRischio is set and it
                // is added to the factor's Rischi.
                scale.Rischi.Add(caduta);
                CFattoreRischioAttivita saldatura = new CFattoreRischioAttivita("A01", "Saldatura", ECategoriaFattoreRischio.salute, "Fumi");
                CFattoreRischioAttivitaAttrezzatura saldatrice = new CFattoreRischioAttivitaAttrezzatura(saldatura, "Saldatrice");
                saldatura.ListaSubFattori.Add(saldatrice);
                CFattoreRischioChimico solventi = new CFattoreRischioChimico("C01", "Solventi", ECategoriaFattoreRischio.salute);
                solventi.Rischi.Add(new CRischio { Titolo = "Rischio chimico", FattoreRischio = solventi });
                // These inputs are evaluated once the chemical test has taken the factor into the
                // document, where the value 23.625 is checked.
                solventi.Rischi.Add(new CRischioChimicoInalazione { Titolo = "Toluene", FattoreRischio = solventi, Sostanza = new CSostanza { Nome = "Toluene", IndicePericolo = 4.5 },
                    PropChimicoFisiche = CRischioChimicoInalazione.EPropsChimicoFisiche.gassoso, QtaUso = CRischioChimicoInalazione.EQtaUso.tra_10kg_100kg, TipoUso = CRischioChimico.ETipiUso.controllato,
                    TipoControllo = CRischioChimicoInalazione.ETipiControllo.aspirazione, TempoEsposizione = CRischioChimico.ETempiEsposizione.tra_2ore_4ore, Distanza = CRischioChimico.EDistanza.tra_1m_3m });
                // All four factors, the equipment sub-factor included, are linked to the sector;
                // the tree later shows Saldatrice under Saldatura.
                foreach (CFattoreRischio fr in new CFattoreRischio[] { scale, saldatura, saldatrice, solventi })
                    fr.LinkToSettore(s);
                caduta.AddSettoreLink(s);
                // Saldatura's first risk is not added above, so it comes from the factor's
                // constructor; the tree shows it as the child "Fumi".
                saldatura.Rischi[0].AddSettoreLink(s);
                // Only the sector is saved explicitly; the tests still find the linked factors and
                // risks in the catalogue.
                dao.GetSettoreDao().SaveOrUpdate(s);
            }
            // The form is created after the DAO factory has been disposed, so the catalogue is
            // read through the form's own provider.
            f = Program.CreaMainForm();
            // Reading Handle makes WinForms create the tree's window now, so setting a selection
            // behaves as on a shown form; the value itself is not used.
            IntPtr h = f.Albero.Handle;
            h = f.AlberoCatalogo.Handle;
            // The catalogue is loaded only after both trees have handles.
            f.CaricaCatalogo();
        }

        public void Dispose() { f.Dispose(); }

        /// <summary>
        /// Starts at the root and, for each title, takes the single child with that text; Single
        /// throws when none or several match, which fails the test. With no titles the root is
        /// returned.
        /// </summary>
        private TreeNode Catalogo(params string[] titoli)
        {
            TreeNode tn = f.AlberoCatalogo.Nodes[0];
            foreach (string t in titoli)
                tn = tn.Nodes.Cast<TreeNode>().Single(n => n.Text == t);
            return tn;
        }

        /// <summary>
        /// Returns the child texts in tree order, so Assert.Equal on the array also checks the
        /// order.
        /// </summary>
        private static string[] Figli(TreeNode tn) { return tn.Nodes.Cast<TreeNode>().Select(n => n.Text).ToArray(); }

        [Fact]
        public void Catalogo_ShowsSectorFactorsAndRisks_AndOpensInGenericView()
        {
            Assert.Same(f.Catalogo, f.AlberoCatalogo.Nodes[0].Tag);
            Assert.Equal(new[] { "Settore: Edilizia" }, Figli(f.AlberoCatalogo.Nodes[0]));
            // Activity factors come before department factors.
            Assert.Equal(new[] { "Fattori per attività", "Fattori per reparti" }, Figli(Catalogo("Settore: Edilizia")));
            Assert.Equal(new[] { "Sicurezza", "Salute" }, Figli(Catalogo("Settore: Edilizia", "Fattori per reparti")));
            Assert.Equal(new[] { "Scale" }, Figli(Catalogo("Settore: Edilizia", "Fattori per reparti", "Sicurezza")));
            Assert.Equal(new[] { "Caduta" }, Figli(Catalogo("Settore: Edilizia", "Fattori per reparti", "Sicurezza", "Scale")));
            // The activity side shows a "Sicurezza" category folder even though no activity factor
            // is a safety factor here.
            Assert.Empty(Figli(Catalogo("Settore: Edilizia", "Fattori per attività", "Sicurezza")));
            TreeNode saldatura = Catalogo("Settore: Edilizia", "Fattori per attività", "Salute", "Saldatura");
            // Under an activity factor the equipment sub-factor comes first and the factor's own
            // risk second.
            Assert.Equal(new[] { "Saldatrice", "Fumi" }, Figli(saldatura));
            Assert.IsType<DbFattoreRischioAttrezzatura>(saldatura.Nodes[0].Tag);
            Assert.IsType<DbRischio>(saldatura.Nodes[1].Tag);

            // Setting SelectedNode, as a click would, is enough to move the navigation to the
            // generic view and to retitle the form.
            f.AlberoCatalogo.SelectedNode = saldatura;
            Assert.IsType<VwGeneric>(f.Navigazione.CurrentNodeView);
            Assert.Same(saldatura.Tag, f.Navigazione.CurrentNodeView.Nodo);
            Assert.Equal("DvrDesign - Saldatura", f.Text);
        }

        [Fact]
        public void PrendiNelDocumento_LandsInAcceptingFolder_RefusedElsewhere()
        {
            // Builds a department with a safety folder in it, which is the target that accepts a
            // department factor.
            CDvrReparto rep = (CDvrReparto)f.AggiungiNodo(f.Documento.Nodi.OfType<CDvrSezReparti>().Single(), typeof(CDvrReparto));
            CDvrFattoriRischio sicurezza = (CDvrFattoriRischio)f.AggiungiNodo(rep, typeof(CDvrFattoriRischioSicurezza));
            DbFattoreRischio scale = (DbFattoreRischio)Catalogo("Settore: Edilizia", "Fattori per reparti", "Sicurezza", "Scale").Tag;

            // PrendiNelDocumento returns the node it added, and the following lines check that
            // node in the document, the tree and its data.
            CDvrRepartoFattoreRischio preso = Assert.IsType<CDvrRepartoFattoreRischio>(f.PrendiNelDocumento(scale, sicurezza));
            Assert.Same(preso, sicurezza.FattoriRischio.Single());
            Assert.Same(preso, f.TrovaTreeNode(sicurezza).Nodes[0].Tag);
            Assert.Equal("Scale", preso.Titolo);
            Assert.Equal("Caduta", preso.Fattore.Rischi.Single().Titolo);
            // The document holds its own copy: editing it leaves the catalogue as it was.
            Assert.NotSame(scale.Fattore, preso.Fattore);

            CActiveDocNode saldatura = (CActiveDocNode)Catalogo("Settore: Edilizia", "Fattori per attività", "Salute", "Saldatura").Tag;
            // An activity factor is refused by a department's safety folder, and a department
            // factor is refused by the department itself.
            Assert.Throws<ExcActDocInvalidData>(() => f.PrendiNelDocumento(saldatura, sicurezza));
            Assert.Throws<ExcActDocInvalidData>(() => f.PrendiNelDocumento(scale, rep));
            // Neither refused call left a node behind.
            Assert.Single(sicurezza.Nodi);
        }

        [Fact]
        public void PrendiNelDocumento_FattoreChimico_NellAttivitaComeEsposizioneAgliAgenti()
        {
            DbFattoreRischio solventi = (DbFattoreRischio)Catalogo("Settore: Edilizia", "Fattori per attività", "Salute", "Solventi").Tag;
            CDvrReparto rep = (CDvrReparto)f.AggiungiNodo(f.Documento.Nodi.OfType<CDvrSezReparti>().Single(), typeof(CDvrReparto));
            // A department's health folder refuses a chemical factor.
            Assert.Throws<ExcActDocInvalidData>(() => f.PrendiNelDocumento(solventi, f.AggiungiNodo(rep, typeof(CDvrFattoriRischioSalute))));

            // The activity section's health folder is the one that accepts it, and it turns the
            // factor into an exposure-to-agents node.
            CActiveDocNode salute = f.AggiungiNodo(f.Documento.Nodi.OfType<CDvrAttivita>().Single(), typeof(CDvrFattoriRischioSalute));
            CDvrEsposizAgentiChimici preso = Assert.IsType<CDvrEsposizAgentiChimici>(f.PrendiNelDocumento(solventi, salute));
            Assert.Same(preso, f.TrovaTreeNode(salute).Nodes[0].Tag);
            Assert.Equal(23.625M, ((CFattoreRischioChimico)preso.Fattore).AgentiChimici.Single().ValutazioneRischio);
            // the domain's own inspection of an exposure node judges the taken agents
            Assert.Contains(f.Ispeziona(), a => a.Nodo == preso && a.Titolo == "Rischio NON irrilevante senza sorveglianza sanitaria.");
        }
    }
}
