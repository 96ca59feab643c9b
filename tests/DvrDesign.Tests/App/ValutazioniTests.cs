/*
 * Runs each risk evaluation the way a user would. Nodes are created with the form's commands,
 * inputs are set through TypeDescriptor as the property grid sets them, and results are read back
 * the same way. Imposta converts typed text with the property's own converter, Leggi reads a
 * property through its descriptor, InGriglia selects a node and returns the grid's object, and
 * Fattore creates a factor of a given type in a new health folder of the activity section. Digita
 * acts as the grid's side of a modal editor by filling in the dialog's text box and clicking OK
 * once the dialog is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using DvrDesign.Core.Domain;
using DvrDesign.Core.Domain.Stress;
using DvrDesign.Core.Domain.VRE;
using DvrDesign.Core.Domain.VRI;
using DvrDesign.Core.Domain.VRSLC;
using DvrDesign.Core.DomainDB;
using DvrDesign.Tests.Calc;
using mivatix.ActDoc.Core;
using mivatix.ActDoc.Core.Components;
using Xunit;

namespace DvrDesign.Tests.App
{
    /// <summary>
    /// Each risk evaluation done the user's way: the node created by the program's own commands,
    /// the inputs set as the grid sets them (descriptor and converter from the typed text), the
    /// result read back from the grid's object.
    /// </summary>
    [Collection("WinForms")]
    public class ValutazioniTests : IDisposable
    {
        private readonly MainForm f = Program.CreaMainForm();

        public ValutazioniTests() { IntPtr h = f.Albero.Handle; }

        public void Dispose() { f.Dispose(); }

        private T Sez<T>() where T : CActiveDocNode { return f.Documento.Nodi.OfType<T>().Single(); }

        private static void Imposta(object o, string prop, string testo)
        {
            // An unknown property name gives a null descriptor, so the next line throws and the
            // test fails.
            PropertyDescriptor pd = TypeDescriptor.GetProperties(o)[prop];
            Assert.False(pd.IsReadOnly, prop);
            // The invariant-culture conversion parses "0.2" with a dot on any machine, and it
            // turns enum names such as "buono" into their values.
            pd.SetValue(o, pd.Converter.ConvertFromInvariantString(testo));
        }

        private static object Leggi(object o, string prop) { return TypeDescriptor.GetProperties(o)[prop].GetValue(o); }

        /// <summary>The node selected in the tree, as the grid shows it.</summary>
        private T InGriglia<T>(CActiveDocNode nodo)
        {
            f.SelectNode(nodo);
            // The cast works only when the current view is a VwGeneric, so the nodes passed here
            // have to open in the generic view.
            return (T)((VwGeneric)f.Navigazione.CurrentNodeView).Grid.SelectedObject;
        }

        private T Fattore<T>() where T : CActiveDocNode
        {
            CDvrFattoriRischio cartella = (CDvrFattoriRischio)f.AggiungiNodo(Sez<CDvrAttivita>(), typeof(CDvrFattoriRischioSalute));
            // FattoriCreabili is searched for the single entry declared on T, and that entry tells
            // CreaFattore what to build.
            return (T)f.CreaFattore(cartella, MainForm.FattoriCreabili.Single(m => m.DeclaringType == typeof(T)));
        }

        [Fact]
        public void CaricoFisico_NellaCartellaDellAttivitaConITreNodi()
        {
            CDvrFattoriRischio cartella = (CDvrFattoriRischio)f.AggiungiNodo(Sez<CDvrAttivita>(), typeof(CDvrFattoriRischioSalute));
            Assert.True(cartella.IsAttivitaLav);
            Assert.Equal(ECategoriaFattoreRischio.salute, cartella.CategoriaFattori);
            // The form offers six kinds of factor that can be created.
            Assert.Equal(6, MainForm.FattoriCreabili.Count);

            CDvrAttivitaFattoreRischioCaricoFisico nodo = (CDvrAttivitaFattoreRischioCaricoFisico)f.CreaFattore(cartella,
                MainForm.FattoriCreabili.Single(m => m.DeclaringType == typeof(CDvrAttivitaFattoreRischioCaricoFisico)));
            Assert.Same(cartella, nodo.Parent);
            // A physical-load factor comes with three child nodes, one for each method, and each
            // getter returns exactly one of them.
            Assert.Equal(3, f.TrovaTreeNode(nodo).Nodes.Count);
            Assert.Single(nodo.GetNodeNiosh());
            Assert.Single(nodo.GetNodeTiroSpintaTrasporto());
            Assert.Single(nodo.GetNodeMovimentiRipetitivi());

            // a department's folder holds department factors only
            CDvrReparto rep = (CDvrReparto)f.AggiungiNodo(Sez<CDvrSezReparti>(), typeof(CDvrReparto));
            // A department's folder is not an activity folder, so it holds department factors
            // only.
            Assert.False(((CDvrFattoriRischio)f.AggiungiNodo(rep, typeof(CDvrFattoriRischioSicurezza))).IsAttivitaLav);
        }

        [Fact]
        public void Niosh_CompitoImpostatoNellaGriglia()
        {
            CDvrRischioCaricoFisicoNIOSH nodo = InGriglia<CDvrRischioCaricoFisicoNIOSH>(Fattore<CDvrAttivitaFattoreRischioCaricoFisico>().GetNodeNiosh()[0]);
            // the grid edits numbers and enums (object's converter left alone) and opens lists in the editor
            Assert.IsNotType<ExpandableObjectConverter>(TypeDescriptor.GetConverter(typeof(object)));
            Assert.Equal("CollectionEditor", TypeDescriptor.GetEditor(nodo.Compiti.GetType(), typeof(UITypeEditor)).GetType().Name);

            CValNiosh c = new CValNiosh();
            // The task is added to the node's list before its inputs are set, so the node's
            // overall evaluation includes it.
            nodo.Compiti.Add(c);
            foreach (string[] v in new[] { new[] { "Descrizione", "Casse" }, new[] { "IsMaschio", "True" }, new[] { "AltezzaCM", "75" },
                new[] { "DislocazioneCM", "25" }, new[] { "DistanzaCM", "25" }, new[] { "AngoloAsimmetriaGradi", "0" },
                new[] { "GiudizioPresa", "buono" }, new[] { "FasciaDurata", "da_2_a_8_ore" }, new[] { "FrequenzaAlMin", "0.2" }, new[] { "PesoSollevato", "20" } })
                Imposta(c, v[0], v[1]);
            // 20 / 21.25 is 0.941, which is shown with two decimals as "0.94".
            Assert.Equal("0.94", Leggi(c, "IndiceSollevamentoAsString")); // 20 / (25 × 0.85)
            Assert.Equal("livello di attenzione", Leggi(nodo, "ValutazioneComplessivaAsString"));
            // Setting an enum through the grid's path lands on the typed property.
            Imposta(nodo, "ProceduraCalcoloMultipli", "frammisti");
            Assert.Equal(CValNiosh.EProceduraCalcoloMultipli.frammisti, nodo.ProceduraCalcoloMultipli);
        }

        [Fact]
        public void SnookCiriello_AzioneAggiuntaDalComando()
        {
            CDvrRischioCaricoFisicoSnookCiriello nodo = InGriglia<CDvrRischioCaricoFisicoSnookCiriello>(Fattore<CDvrAttivitaFattoreRischioCaricoFisico>().GetNodeTiroSpintaTrasporto()[0]);
            CValSnookCiriello tiro = f.AggiungiAzioneSnook(nodo, CValSnookCiriello.ETipoAzione.tiro, "Carrello");
            Imposta(tiro, "IsMaschio", "True");
            Imposta(tiro, "DistanzaOrizzMetri", "15");
            Imposta(tiro, "AltezzaManiDaTerra", "65");
            // 28800 seconds is eight hours between actions.
            Imposta(tiro, "TempoIntervalloAzioniSec", "28800");
            Imposta(tiro, "FI_Misurato", "20");
            Assert.Equal(CValSnookCiriello.ESituazione.accettabile, Leggi(nodo, "ValutazioneComplessiva"));
        }

        [Fact]
        public void Ocra_CompitoAggiuntoDalComando()
        {
            CDvrRischioCaricoFisicoOcraCheckList nodo = InGriglia<CDvrRischioCaricoFisicoOcraCheckList>(Fattore<CDvrAttivitaFattoreRischioCaricoFisico>().GetNodeMovimentiRipetitivi()[0]);
            CCompitoOcra c = f.AggiungiCompitoOcra(nodo, "Assemblaggio");
            Assert.Same(c, nodo.Compiti.Single());
            Imposta(c, "Durata", "420");
            // Recovery and frequency are separate objects of the task, and each one is set through
            // its own descriptor.
            Imposta(c.RecuperoOcra, "Punteggio", "4");
            Imposta(c.FrequenzaOcra, "AzioniDinamicheDx", "6");
            Assert.Equal(9.5M, nodo.RischioMovimRipetitivo.ValutazioneDx); // (4 + 6) × 0.95
        }

        [Fact]
        public void Ocra_ForzaEComplementariImpostatiNelDialogoDelCompito()
        {
            CDvrRischioCaricoFisicoOcraCheckList nodo = InGriglia<CDvrRischioCaricoFisicoOcraCheckList>(Fattore<CDvrAttivitaFattoreRischioCaricoFisico>().GetNodeMovimentiRipetitivi()[0]);
            CCompitoOcra c = f.AggiungiCompitoOcra(nodo, "Assemblaggio");
            Imposta(c, "Durata", "420");
            Imposta(c.ForzaOcra, "UsoForza", "True");
            // VociOcra lists the dialog's items for the task, each with a name, options and right
            // and left values.
            List<VoceOcra> voci = MainForm.VociOcra(c);
            Imposta(voci.Single(v => v.Nome == "Forza moderata34"), "Dx", "4");
            VoceOcra complementari = voci.Single(v => v.Nome == "Fattori complementari");
            // The option at index 9 is checked by its text before 9 is chosen for the right side.
            Assert.StartsWith("sono presenti uno o più fattori", complementari.Opzioni[9]);
            Imposta(complementari, "Dx", "9");
            Imposta(complementari, "Sx", "1");
            Imposta(voci.Single(v => v.Nome == "Ritmo macchina"), "Dx", "2");
            Assert.Equal(8.55M, nodo.RischioMovimRipetitivo.ValutazioneDx); // (4 + 3 + 2) × 0.95
            Assert.Equal(1.9M, nodo.RischioMovimRipetitivo.ValutazioneSx);
            // The global value here equals the right side's 8.55, the larger of the two sides.
            Assert.Equal(8.55M, nodo.RischioMovimRipetitivo.ValutazioneGlobale);
        }

        /// <summary>The grid's side of an editor: the editor's dialog is shown, the text typed, OK clicked.</summary>
        private class Digita : ITypeDescriptorContext, System.Windows.Forms.Design.IWindowsFormsEditorService
        {
            private readonly string m_testo;
            public Digita(string testo) { m_testo = testo; }
            /// <summary>
            /// Returns itself only for the editor service and null for any other service, which is
            /// all EditValue asks of it here.
            /// </summary>
            public object GetService(Type t) { return t == typeof(System.Windows.Forms.Design.IWindowsFormsEditorService) ? this : null; }
            public System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.Form dlg)
            {
                // The handler is attached before ShowDialog and runs once the modal dialog is
                // displayed. Single requires exactly one text box and exactly one OK button.
                dlg.Shown += (s, e) =>
                {
                    dlg.Controls.OfType<System.Windows.Forms.TextBox>().Single().Text = m_testo;
                    dlg.Controls.OfType<System.Windows.Forms.Button>().Single(b => b.Text == "OK").PerformClick();
                };
                // ShowDialog blocks until the click on OK closes the dialog, and its result is
                // returned to the editor.
                return dlg.ShowDialog();
            }
            /// <summary>
            /// The remaining members are needed only to satisfy the two interfaces and do nothing.
            /// </summary>
            public void DropDownControl(System.Windows.Forms.Control c) { }
            public void CloseDropDown() { }
            public IContainer Container { get { return null; } }
            public object Instance { get { return null; } }
            public PropertyDescriptor PropertyDescriptor { get { return null; } }
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { }
        }

        [Fact]
        public void Stress_CodiciQuesitiDellaMisuraNellEditorDellaGriglia()
        {
            CDvrValGruppoOmogeneoSLC gruppo = f.AggiungiGruppoOmogeneo(Sez<CDvrSezioneVRSLC>().Nodi.OfType<CDvrValGruppiOmogeneiSLC>().Single(), "Magazzino");
            // The checklist has to be filled before evaluation, because the measure's question
            // codes refer to its answers.
            Checklist.Compila(f.AggiungiChecklist(gruppo.GetNodoCheckList()), Checklist.Aree("c"));
            CDvrGruppoOmogeneoMPP mpp = InGriglia<CDvrGruppoOmogeneoMPP>(gruppo.Nodi.OfType<CDvrGruppoOmogeneoMPP>().Single());
            CMisuraStress misura = new CMisuraStress();
            mpp.Misure.Add(misura);

            PropertyDescriptor pd = TypeDescriptor.GetProperties(misura)["CodiciQuesiti"];
            UITypeEditor editor = (UITypeEditor)pd.GetEditor(typeof(UITypeEditor));
            // Two lines separated by CRLF become two codes, kept in the typed order.
            Digita utente = new Digita("c.3.1\r\nb.2.1");
            // The same object serves as both the context and the service provider, as the grid
            // does when it calls an editor.
            pd.SetValue(misura, editor.EditValue(utente, utente, pd.GetValue(misura)));
            Assert.Equal(new[] { "c.3.1", "b.2.1" }, misura.CodiciQuesiti);
            f.ValutaGruppoOmogeneo(gruppo);
            // After the group is evaluated, the measure's opportunity index is filled in.
            Assert.Equal(100, misura.IndiceOpportunita);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void Stress_GruppoOmogeneoValutatoDalleChecklist(bool ispesl)
        {
            // The same flow runs once on the SPISAL section and once on the ISPESL one, whose
            // group adds an ISPESL questionnaire.
            CDvrValGruppiOmogeneiSLC gruppi = ispesl ? Sez<CDvrSezioneVRSLCIspesl>().Nodi.OfType<CDvrValGruppiOmogeneiISPESL_SLC>().Single()
                : Sez<CDvrSezioneVRSLC>().Nodi.OfType<CDvrValGruppiOmogeneiSLC>().Single();
            CDvrValGruppoOmogeneoSLC gruppo = f.AggiungiGruppoOmogeneo(gruppi, "Magazzino");
            // A new homogeneous group comes with three child nodes, the checklist node among them.
            Assert.Equal(3, f.TrovaTreeNode(gruppo).Nodes.Count);

            CQuestionarioSpisal q = f.AggiungiChecklist(gruppo.GetNodoCheckList());
            Assert.IsType(ispesl ? typeof(CQuestionarioISPESL) : typeof(CQuestionarioSpisal), q);
            Checklist.Compila(q, Checklist.Aree("b.6", "c"));
            // Answer c.3.1 is given index 1, and the measure below refers to that answer.
            Imposta(q.Risposte.First(r => r.Codice == "c.3.1"), "Indice", "1");
            CMisuraStress misura = new CMisuraStress { CodiciQuesiti = new List<string> { "c.3.1" } };
            gruppo.Nodi.OfType<CDvrGruppoOmogeneoMPP>().Single().Misure.Add(misura);

            // The result text must not start with the undefined level, which shows that the filled
            // checklists were used.
            Assert.False(f.ValutaGruppoOmogeneo(gruppo).StartsWith("Livello di rischio: indefinito"));
            Assert.NotNull(misura.IndiceOpportunita);
        }

        [Fact]
        public void Incendio_AmbienteAggiuntoDalComando()
        {
            CDvrSezioneVRI sez = InGriglia<CDvrSezioneVRI>(Sez<CDvrSezioneVRI>());
            CAmbienteIncendio a = f.AggiungiAmbiente(sez, "Magazzino");
            Assert.Equal("Magazzino", a.Nome);
            Imposta(a, "ProbInnesco", "media");
            Imposta(a, "ProbPropagazione", "media");
            Imposta(a, "ProbCoinvolgimentoPersone", "alta");
            // The three probabilities set on the room give a total index of 12.
            Assert.Equal(12, sez.RischioIncendio.LivelloRischioTotaleIndice);
        }

        [Fact]
        public void Esplosione_ElementoECasoAggiuntiDaiComandi()
        {
            CDvrSezioneVRE sez = InGriglia<CDvrSezioneVRE>(Sez<CDvrSezioneVRE>());
            CElementoEsplosione el = f.AggiungiElemento(sez, "Serbatoio");
            CCasoEsplosioneVRE caso = f.AggiungiCaso(sez, el, "Sfiato");
            Assert.Same(el, sez.RischioEsplosione.Elementi.Single());
            Assert.Same(caso, el.Casi.Single());
            foreach (string[] v in new[] { new[] { "Zona", "Zona_1" }, new[] { "ZonaDurata", "100" }, new[] { "Ambiente", "chiuso" },
                new[] { "ConfinamentoNube", "parz_confinata" }, new[] { "CoinvolgimentoPersone", "presenza" },
                new[] { "PressMaxEsplosione", "7" }, new[] { "VolumeEsplosione", "10" } })
                Imposta(caso, v[0], v[1]);
            // Zone, duration, environment, confinement, people, pressure and volume give
            // probability 1, damage 4 and risk 4.
            Assert.Equal(1, Leggi(caso, "Probabilita"));
            Assert.Equal(4, Leggi(caso, "Danno"));
            Assert.Equal(4, Leggi(caso, "Rischio"));
        }

        [Fact]
        public void Chimico_AgenteAggiuntoDalComando()
        {
            CDvrEsposizAgentiChimici nodo = InGriglia<CDvrEsposizAgentiChimici>(Fattore<CDvrEsposizAgentiChimici>());
            // The agent is created in the factor's list of chemical agents, and the node's grid
            // reaches it through that list.
            CRischioChimico agente = f.AggiungiAgenteChimico(nodo, typeof(CRischioChimicoInalazione), "Toluene");
            Assert.Same(agente, ((CFattoreRischioChimico)nodo.Fattore).AgentiChimici.Single());
            Imposta(agente.Sostanza, "IndicePericolo", "4.5");
            foreach (string[] v in new[] { new[] { "PropChimicoFisiche", "gassoso" }, new[] { "QtaUso", "tra_10kg_100kg" },
                new[] { "TipoUso", "controllato" }, new[] { "TipoControllo", "aspirazione" },
                new[] { "TempoEsposizione", "tra_2ore_4ore" }, new[] { "Distanza", "tra_1m_3m" } })
                Imposta(agente, v[0], v[1]);
            // Once all inputs are set, the agent has an evaluation.
            Assert.NotNull(Leggi(agente, "ValutazioneRischio"));
        }

        [Fact]
        public void Generico_PxDSulRischioDelFattore()
        {
            CDvrAttivitaFattoreRischioVDT nodo = InGriglia<CDvrAttivitaFattoreRischioVDT>(Fattore<CDvrAttivitaFattoreRischioVDT>());
            CRischio r = nodo.Fattore.Rischi.Single();
            // The risk is switched to the PxD method first, so the P and D values are the ones
            // that count.
            Imposta(r, "TipoValutazione", "PxD");
            Imposta(r.ValRischioPxD, "ValutazioneP", "2");
            Imposta(r.ValRischioPxD, "ValutazioneD", "3");
            // With both P and D set, the text no longer shows the "---" placeholder.
            Assert.DoesNotContain("---", (string)Leggi(r, "ValutazioneAsString"));
        }
    }
}
