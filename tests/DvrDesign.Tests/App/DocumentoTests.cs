/*
 * Checks document-wide rules through the main form's commands. Node IDs stay non-zero and distinct
 * after adding, copying, pasting and taking catalogue factors, and a node pasted with PasteNodo
 * and false keeps the ID it already had. Closing a section's revision disables its view's grid and
 * reopening enables it again. A new revision is refused while the current one is still open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DvrDesign.Core.Domain;
using DvrDesign.Core.DomainDB;
using mivatix.ActDoc.Core;
using mivatix.ActDoc.Core.Components;
using Xunit;

namespace DvrDesign.Tests.App
{
    /// <summary>
    /// Rules the document jobs rest on: node IDs, the read-only view, the revision commands.
    /// </summary>
    [Collection("WinForms")]
    public class DocumentoTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test gets its own form and document,
        /// and Dispose closes the form afterwards.
        /// </summary>
        private readonly MainForm f = Program.CreaMainForm();

        /// <summary>
        /// Creates the tree's handle so that selecting nodes works as on a shown form.
        /// </summary>
        public DocumentoTests() { IntPtr h = f.Albero.Handle; }

        public void Dispose() { f.Dispose(); }

        private T Sez<T>() where T : CActiveDocNode { return f.Documento.Nodi.OfType<T>().Single(); }

        private static IEnumerable<CActiveDocNode> Nodi(CActiveDocNode n)
        {
            // Depth-first and pre-order: each node is followed by its whole subtree, and the
            // document root itself is left out.
            return n.Nodi.SelectMany(c => new[] { c }.Concat(Nodi(c)));
        }

        private void IdDistinti()
        {
            List<int> ids = Nodi(f.Documento).Select(n => n.ID).ToList();
            // An ID of 0 fails the check just as a repeated ID does.
            Assert.DoesNotContain(0, ids);
            Assert.Equal(ids.Count, ids.Distinct().Count());
        }

        [Fact]
        public void NodiAggiunti_HannoIdNonUsatiNelDocumento()
        {
            // The new document already has to satisfy the rule before any command runs.
            IdDistinti();

            CDvrSezReparti sezRep = Sez<CDvrSezReparti>();
            CDvrReparto rep = (CDvrReparto)f.AggiungiNodo(sezRep, typeof(CDvrReparto));
            CDvrFattoriRischio sicurezza = (CDvrFattoriRischio)f.AggiungiNodo(rep, typeof(CDvrFattoriRischioSicurezza));
            f.CopiaNodo(rep);
            f.IncollaNodo(sezRep);
            // The factor is built in memory with a new sector, so this test needs no database.
            f.PrendiNelDocumento(new DbFattoreRischio(new CSettore(), new CFattoreRischioReparto("S1", "Scale", ECategoriaFattoreRischio.sicurezza)), sicurezza);
            IdDistinti();

            CDvrReparto conId = new CDvrReparto() { ID = 1000 };
            // The node already has ID 1000, and pasting with false leaves that ID unchanged.
            f.PasteNodo(conId, sezRep, false);
            Assert.Equal(1000, conId.ID);
        }

        [Fact]
        public void SezioneConRevisioneChiusa_MostrataInSolaLettura()
        {
            CDvrSezReparti sez = Sez<CDvrSezReparti>();
            // The section is selected first so that the current view is its generic view when the
            // revision state changes.
            f.SelectNode(sez);
            f.ChiudiRevisione(sez);
            Assert.False(((VwGeneric)f.Navigazione.CurrentNodeView).Grid.Enabled);

            f.RiapriRevisione(sez);
            Assert.True(((VwGeneric)f.Navigazione.CurrentNodeView).Grid.Enabled);
        }

        [Fact]
        public void NuovaRevisione_SuRevisioneAperta_Rifiutata()
        {
            CDvrSezReparti sez = Sez<CDvrSezReparti>();
            // The section's revision is still open, so the new revision is refused and revision 0
            // stays current with nothing archived.
            Assert.Throws<ExcActDocInvalidData>(() => f.NuovaRevisione(sez));
            Assert.Equal(0, sez.RevisioneCorrente.RevNumber);
            Assert.Empty(sez.RevisioniPrecedenti);
        }
    }
}
