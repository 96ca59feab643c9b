/*
 * Drives the main form's commands on a new document and checks both the document and the tree that
 * mirrors it. Covered are the startup shape and numbering, selection and the generic view, adding,
 * deleting, moving, copying and pasting nodes, index regeneration, revisions, inspection alerts,
 * the paragraph view's text menus and attachments. Each test creates its own form, forces the tree
 * handle and disposes the form afterwards. Commands that are refused must throw
 * ExcActDocInvalidData or ExcActDocDeleteError, and where a test checks it, they leave the
 * document and the tree unchanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DvrDesign.Core.Domain;
using DvrDesign.Core.Domain.Allegati;
using DvrDesign.Core.Domain.VRI;
using DvrDesign.Core.Domain.VRSLC;
using mivatix.ActDoc.Core;
using mivatix.ActDoc.Core.Components;
using Xunit;

namespace DvrDesign.Tests.App
{
    /// <summary>
    /// Tests in the same xUnit collection do not run in parallel with each other, so the form tests
    /// run one at a time.
    /// </summary>
    [Collection("WinForms")]
    public class MainFormTests : IDisposable
    {
        private readonly MainForm f = Program.CreaMainForm();

        public MainFormTests() { IntPtr h = f.Albero.Handle; }

        public void Dispose() { f.Dispose(); }

        private CDvr Dvr { get { return f.Documento; } }

        private T Sez<T>() where T : CActiveDocNode { return Dvr.Nodi.OfType<T>().Single(); }

        /// <summary>
        /// A view that always answers false when asked whether it may be unselected.
        /// </summary>
        private class VwTrattiene : VwBase
        {
            public override bool SafeBeforeUnselect() { return false; }
        }

        /// <summary>
        /// Hands out a VwTrattiene for every node type, so navigating with this factory opens the
        /// refusing view.
        /// </summary>
        private class FactoryTrattiene : CFactoryBase<FactoryTrattiene>
        {
            public override INodeManager GetNodeManager(Type nodeType) { return new VwTrattiene(); }
        }

        [Fact]
        public void Start_ShowsNumberedNewDocument_AndSelectionOpensGenericView()
        {
            TreeNode root = f.Albero.Nodes[0];
            Assert.Same(Dvr, root.Tag);
            Assert.Equal(Dvr.Nodi.Select(n => n.Titolo), root.Nodes.Cast<TreeNode>().Select(tn => tn.Text));
            // Section numbers follow document order, with "00.1" between "00" and "01".
            Assert.Equal(new[] { "00", "00.1", "01", "02", "03", "04", "05", "06", "07", "08", "09", "10", "11" },
                Dvr.Nodi.OfType<CDvrSezione>().Select(s => s.Number));
            // The tree shows every child of the general-aspects section.
            Assert.Equal(Sez<CDvrAspettiGenSez>().Nodi.Count, f.TrovaTreeNode(Sez<CDvrAspettiGenSez>()).Nodes.Count);

            f.SelectNode(Sez<CDvrSezAllegati>());
            Assert.IsType<VwGeneric>(f.Navigazione.CurrentNodeView);
            Assert.Same(Sez<CDvrSezAllegati>(), f.Navigazione.CurrentNodeView.Nodo);
            Assert.Equal("DvrDesign - Allegati", f.Text);

            // A view that refuses to be left keeps the selection.
            f.Navigazione.SelezionaNodo(Sez<CDvrSezAllegati>(), new FactoryTrattiene(), null);
            f.SelectNode(Sez<CDvrCopertina>());
            // The refused unselect leaves the selection on Allegati rather than the cover.
            Assert.Same(Sez<CDvrSezAllegati>(), f.NodoSelezionato);
        }

        [Fact]
        public void AggiungiNodo_AddsAdmittedChild_OnceWhenTheRuleSaysSo()
        {
            CDvrSezReparti sezRep = Sez<CDvrSezReparti>();
            CDvrReparto rep = (CDvrReparto)f.AggiungiNodo(sezRep, typeof(CDvrReparto));
            Assert.Same(sezRep, rep.Parent);
            Assert.Same(rep, f.TrovaTreeNode(sezRep).Nodes[0].Tag);
            // Adding a node also selects it.
            Assert.Same(rep, f.NodoSelezionato);

            f.AggiungiNodo(rep, typeof(CDvrDPI));
            Assert.IsType<CDvrDPI>(rep.Nodi.Single());
            // A second DPI under the same department is refused, because the rule admits only one.
            Assert.Throws<ExcActDocInvalidData>(() => f.AggiungiNodo(rep, typeof(CDvrDPI)));
            // The departments section does not admit attachments.
            Assert.Throws<ExcActDocInvalidData>(() => f.AggiungiNodo(sezRep, typeof(CDvrAllegato)));
        }

        [Fact]
        public void EliminaNodo_RemovesDeletable_RefusesOthers()
        {
            CDvrAspettiGenSez asp = Sez<CDvrAspettiGenSez>();
            CActiveDocNode premessa = asp.Nodi[0];
            // The first node of the general-aspects section can be deleted, and its tree node goes
            // with it.
            f.EliminaNodo(premessa);
            Assert.DoesNotContain(premessa, asp.Nodi);
            Assert.Null(f.TrovaTreeNode(premessa));

            CActiveDocNode classif = Sez<CDvrSezioneVRI>().Nodi.OfType<CDvrClassificazioneRischio>().Single();
            // The risk classification is refused with ExcActDocDeleteError, and its tree node
            // stays.
            Assert.Throws<ExcActDocDeleteError>(() => f.EliminaNodo(classif));
            Assert.NotNull(f.TrovaTreeNode(classif));
        }

        [Fact]
        public void MoveNode_SwapsSiblingsInDocumentAndTree_FixedNodesRefuse()
        {
            CDvrAspettiGenSez asp = Sez<CDvrAspettiGenSez>();
            CActiveDocNode premessa = asp.Nodi[0];
            // Moving down swaps the node with its next sibling, so Posizione changes from 0 to 1
            // and the tree follows.
            f.MoveNodeDown(premessa);
            Assert.Equal(1, premessa.Posizione);
            Assert.Same(premessa, f.TrovaTreeNode(asp).Nodes[1].Tag);
            f.MoveNodeUp(premessa);
            Assert.Equal(0, premessa.Posizione);
            // The cover is fixed in place and refuses to move.
            Assert.Throws<ExcActDocInvalidData>(() => f.MoveNodeDown(Sez<CDvrCopertina>()));
        }

        [Fact]
        public void SelectSezNodeByTitolo_SelectsSection()
        {
            f.SelectSezNodeByTitolo("Allegati");
            Assert.Same(Sez<CDvrSezAllegati>(), f.NodoSelezionato);
            // An unknown section title throws instead of leaving the selection as it was.
            Assert.Throws<ExcActDocInvalidData>(() => f.SelectSezNodeByTitolo("Nessuna"));
        }

        [Fact]
        public void CopiaIncolla_PastesNewSubtreeWhereAccepted()
        {
            CDvrSezReparti sezRep = Sez<CDvrSezReparti>();
            CDvrReparto rep = (CDvrReparto)f.AggiungiNodo(sezRep, typeof(CDvrReparto));
            f.AggiungiNodo(rep, typeof(CDvrDPI));
            f.CopiaNodo(rep);

            // Pasting adds a new department with the same title, and the copied DPI belongs to the
            // copy rather than to the original.
            CDvrReparto copia = (CDvrReparto)f.IncollaNodo(sezRep);
            Assert.NotSame(rep, copia);
            Assert.Equal(rep.Titolo, copia.Titolo);
            Assert.Equal(2, sezRep.Reparti.Count);
            Assert.Same(copia, copia.Nodi.OfType<CDvrDPI>().Single().Parent);
            Assert.Equal(2, f.TrovaTreeNode(sezRep).Nodes.Count);

            // The attachments section refuses a pasted department, and a whole section cannot be
            // copied.
            Assert.Throws<ExcActDocInvalidData>(() => f.IncollaNodo(Sez<CDvrSezAllegati>()));
            Assert.Throws<ExcActDocInvalidData>(() => f.CopiaNodo(sezRep));
        }

        [Fact]
        public void RigeneraIndici_MakesIndexAndRevisionListCoherent()
        {
            // A new document starts with two index-coherence alerts, which regeneration clears.
            Assert.Equal(2, f.Ispeziona().Count(a => a.Titolo == "Indice non coerente"));
            f.RigeneraIndici();
            // The general index gets one entry for each entry computed from the document.
            Assert.Equal(Dvr.CalcolaIndiceGenerale().Count, Sez<CDvrIndiceGenerale>().IndiceSezioni.Count);
            Assert.NotEmpty(Sez<CDvrElencoSezioniRev>().IndiceSezioni);
            Assert.DoesNotContain(f.Ispeziona(), a => a.Titolo == "Indice non coerente");
        }

        [Fact]
        public void Revisioni_CloseLocksSection_NewArchivesAndReopens()
        {
            CDvrSezReparti sez = Sez<CDvrSezReparti>();
            f.ChiudiRevisione(sez);
            Assert.True(sez.RevisioneChiusa);
            // While the revision is closed, adding a child is refused.
            Assert.Throws<ExcActDocInvalidData>(() => f.AggiungiNodo(sez, typeof(CDvrReparto)));
            f.RiapriRevisione(sez);
            Assert.False(sez.RevisioneChiusa);

            f.ChiudiRevisione(sez);
            // A new revision needs a closed one: it archives revision 0, makes revision 1 current
            // and reopens the section.
            f.NuovaRevisione(sez);
            Assert.Equal(1, sez.RevisioneCorrente.RevNumber);
            Assert.False(sez.RevisioneChiusa);
            Assert.Equal(0, sez.RevisioniPrecedenti.Single().RevNumber);
        }

        [Fact]
        public void Ispeziona_ListsAlerts_AndChoosingOneSelectsItsNode()
        {
            // Removing the photo makes the inspection raise its missing-photo alert.
            Sez<CDvrCopertina>().Foto = null;   // no photo on the cover
            CActiveDocNode formazione = f.AggiungiNodo(Sez<CDvrAttivita>(), typeof(CDvrAttivitaLavFormazione));
            CAlertCollection alerts = f.Ispeziona();
            Assert.Contains(alerts, a => a.Titolo == "Località azienda mancante" && a.Nodo == Dvr);
            Assert.Contains(alerts, a => a.Titolo == "Foto mancante");
            Assert.Contains(alerts, a => a.Titolo == "Nessuna attività di formazione prevista" && a.Nodo == formazione);
            // Every alert is also listed in the form's alert list.
            Assert.Equal(alerts.Count, f.Avvisi.Items.Count);

            int i = alerts.FindIndex(a => a.Nodo is CDvrElencoSezioniRev);
            // Choosing an alert by its index selects the node the alert belongs to.
            f.SelezionaAvviso(i);
            Assert.Same(Sez<CDvrElencoSezioniRev>(), f.NodoSelezionato);
        }

        [Fact]
        public void VistaParagrafo_ScriveIlTesto_ELoCompletaDalMenu()
        {
            CDvrParRtf premessa = (CDvrParRtf)Sez<CDvrSezioneVRSLC>().Nodi[0];
            f.SelectNode(premessa);
            RichTextBox testo = f.Navigazione.CurrentNodeView.Controls.OfType<RichTextBox>().Single();
            ToolStripItemCollection barra = f.Navigazione.CurrentNodeView.Controls.OfType<ToolStrip>().Single().Items;
            // A paragraph with text raises no alert for itself.
            testo.Text = "Premessa dello studio";
            Assert.DoesNotContain(f.Ispeziona(), a => a.Nodo == premessa);

            ((ToolStripDropDownButton)barra[1]).DropDownItems[0].PerformClick();   // salva "Premessa predefinita"
            // Once the text is cleared, the same paragraph raises an alert, and choosing the saved
            // default brings the text back.
            testo.Text = "";
            Assert.Contains(f.Ispeziona(), a => a.Nodo == premessa);
            ((ToolStripDropDownButton)barra[0]).DropDownItems[0].PerformClick();   // "Premessa predefinita"
            Assert.Contains("Premessa dello studio", premessa.RtfDataAsString);

            // Takes the single fire-prevention activity from among the children of the fire
            // section's nodes.
            CDvrAttivitaVVFF vvff = Sez<CDvrSezioneVRI>().Nodi.SelectMany(n => n.Nodi).OfType<CDvrAttivitaVVFF>().Single();
            f.SelectNode(vvff);
            ((ToolStripDropDownButton)f.Navigazione.CurrentNodeView.Controls.OfType<ToolStrip>().Single().Items[0])
                .DropDownItems[1].PerformClick();   // "Introduzione in presenza di CPI"
            Assert.Contains("soggetta al certificazione", vvff.RtfDataAsString);
        }

        [Fact]
        public void AllegaFile_StoresFile_SalvaAllegatoWritesItBack()
        {
            // Both paths are new temporary files; the finally block deletes them even when an
            // assertion fails.
            string src = Path.GetTempFileName(), dst = Path.GetTempFileName();
            try
            {
                File.WriteAllText(src, "contenuto dell'allegato");
                CDvrAllegato a = f.AllegaFile(src);
                Assert.Same(Sez<CDvrSezAllegati>(), a.Parent);
                // The attachment keeps only the file's name, not its folder.
                Assert.Equal(Path.GetFileName(src), a.NomeFile);
                Assert.Same(a, f.NodoSelezionato);

                f.SalvaAllegato(a, dst);
                Assert.Equal("contenuto dell'allegato", File.ReadAllText(dst));
            }
            finally
            {
                File.Delete(src);
                File.Delete(dst);
            }
        }
    }
}
