using System;
using System.Collections.Generic;
using mivatix.ActDoc.Core;
using Xunit;

namespace DvrDesign.Tests.Framework
{
    public class NodeTreeTests
    {
        class Contenitore : CActiveDocNode, IParContainer
        {
            public List<string> Eventi = new List<string>();
            public bool SolaLettura;
            public Contenitore(string t) : base(t) { }
            public override bool IsReadOnly { get { return SolaLettura; } }
            public override void OnNewNodeAdded(CActiveDocNode n) { Eventi.Add("nuovo:" + n.Titolo + ":" + (n.Parent == this)); }
        }

        class Paragrafo : CActiveDocNode
        {
            public CActiveDocNode AggiuntoA;
            public Paragrafo(string t) : base(t) { }
            protected override void OnAddedToNode(CActiveDocNode parent) { AggiuntoA = parent; }
        }

        class ParagrafoDerivato : Paragrafo
        {
            public ParagrafoDerivato() : base("d") { }
        }

        class SezioneUnica : CActiveDocNode
        {
            // offers Paragrafo once, as the sections do
            public override List<Type> TipiNodiFiglioAmissibili
            {
                get
                {
                    List<Type> l = base.TipiNodiFiglioAmissibili;
                    if (!ContieneTipoNodo(typeof(Paragrafo))) l.Add(typeof(Paragrafo));
                    return l;
                }
            }
        }

        [Fact]
        public void AddNode_SetsParentRootPosition_AndCallsBothHooks()
        {
            Contenitore root = new Contenitore("root");
            Contenitore sez = new Contenitore("sez");
            root.AddNode(sez);
            Paragrafo a = new Paragrafo("a"), b = new Paragrafo("b");
            sez.AddNode(a);
            sez.AddNode(b);

            Assert.Same(sez, b.Parent);
            Assert.Same(root, b.Root);
            Assert.Same(root, root.Root);
            Assert.Equal(1, b.Posizione);
            Assert.Same(sez, a.AggiuntoA);
            Assert.Equal(new[] { "nuovo:a:True", "nuovo:b:True" }, sez.Eventi);
        }

        [Fact]
        public void TipiNodiFiglioAmissibili_ParContainerTakesRegisteredParagraphs_OthersOnlyTheirOwn()
        {
            NodiParagrafiBase.Register(typeof(Paragrafo));
            NodiParagrafiBase.Register(typeof(Paragrafo));

            Contenitore c = new Contenitore("c");
            Assert.Single(c.TipiNodiFiglioAmissibili.FindAll(t => t == typeof(Paragrafo)));
            // each call gives a new list
            c.TipiNodiFiglioAmissibili.Add(typeof(string));
            Assert.DoesNotContain(typeof(string), c.TipiNodiFiglioAmissibili);
            Assert.True(c.CanPasteFromClipboard(new Paragrafo("x")));
            // a subclass is not admitted by its base's entry
            Assert.False(c.CanPasteFromClipboard(new ParagrafoDerivato()));

            Assert.Empty(new CActiveDocNode("n").TipiNodiFiglioAmissibili);

            SezioneUnica s = new SezioneUnica();
            Assert.True(s.TipoNodoAmmesso(typeof(Paragrafo)));
            s.AddNode(new ParagrafoDerivato());
            Assert.False(s.ContieneTipoNodo(typeof(Paragrafo)));
            s.AddNode(new Paragrafo("p"));
            Assert.True(s.ContieneTipoNodo(typeof(Paragrafo)));
            Assert.False(s.TipoNodoAmmesso(typeof(Paragrafo)));
        }

        [Fact]
        public void IsLocked_FollowsReadOnlyAncestors()
        {
            Contenitore sez = new Contenitore("sez");
            Contenitore sub = new Contenitore("sub");
            Paragrafo p = new Paragrafo("p");
            sez.AddNode(sub);
            sub.AddNode(p);
            Assert.False(p.IsLocked);
            sez.SolaLettura = true;
            Assert.True(p.IsLocked);
            Assert.False(p.IsReadOnly);
        }

        class Provider : IImageProvider
        {
            public List<string> Chieste = new List<string>();
            public System.Drawing.Image GetImage(string keyName, EImageFormat imgFormat)
            {
                Chieste.Add(keyName + "/" + imgFormat);
                return keyName == "Paragrafo" ? new System.Drawing.Bitmap(1, 1) : null;
            }
        }

        [Fact]
        public void GetImage_AsksTheProviderByTypeName_ThenBaseTypes()
        {
            Provider p = new Provider();
            IImageProvider old = CActiveDocNode.ImageProvider;
            CActiveDocNode.ImageProvider = p;
            try
            {
                Assert.NotNull(new ParagrafoDerivato().Image16);
                Assert.Equal(new[] { "ParagrafoDerivato/img16", "Paragrafo/img16" }, p.Chieste);
                Assert.Null(CActiveDocNode.GetImage(typeof(Contenitore), EImageFormat.img32));
            }
            finally
            {
                CActiveDocNode.ImageProvider = old;
            }
        }

        class Controllato : CActiveDocNode
        {
            public bool Ispezionabile;
            public Controllato(string t, bool ispezionabile) : base(t) { Ispezionabile = ispezionabile; }
            public override bool Inspectable { get { return Ispezionabile; } }
            protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
            {
                base.OnInspect(inspector, alerts, out alertOnFolder);
                alerts.Add(new CAlert(EAlertCodes.ParagrafoVuoto, Titolo, this, ""));
            }
        }

        [Fact]
        public void Inspector_CollectsAlertsOfInspectableSubtrees_InTreeOrder()
        {
            CActiveDocument doc = new CActiveDocument();
            Controllato sez = new Controllato("sez", false);
            sez.AddNode(new Controllato("par", false));
            doc.AddNode(sez);

            CAlertCollection alerts = new CInspector().Inspect(doc);
            Assert.Equal(new[] { "sez", "par" }, alerts.ConvertAll(a => a.Titolo));
            Assert.Same(sez, alerts[0].Nodo);

            // outside a document only inspectable nodes open an inspection
            CActiveDocNode fuori = new CActiveDocNode("x");
            Controllato ispez = new Controllato("i", true);
            ispez.AddNode(new Controllato("figlio", false));
            fuori.AddNode(new Controllato("no", false));
            fuori.AddNode(ispez);
            Assert.Equal(new[] { "i", "figlio" }, new CInspector().Inspect(fuori).ConvertAll(a => a.Titolo));
        }
    }
}
