using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.Serialization;
using System.Text;
using DMSoft.ObjectRepository.Interf;
using mivatix.ActDoc.Core;
using Xunit;

namespace DvrDesign.Tests.Framework
{
    public class SerializationTests
    {
        [Serializable]
        public class Attributi
        {
            public int Dimensione;
            public DateTime? Data;
            public List<string> Righe = new List<string>();
            public Attributi Altro;
            [NonSerialized] public string Temp;
        }

        [Serializable]
        public class Nodo : CActiveDocNode, IStoreableObject
        {
            public StringBuilder Testo;
            public bool? Flag;
            public DateTime? Quando;
            public Attributi Attr;
            public object Valore;
            public byte[] Dati;
            public Image Img;

            public Nodo(string t) : base(t) { }

            public Nodo(SerializationInfo info, StreamingContext ctxt) : base("")
            {
                int version;
                SerializationReader r = SerializationReader.GetReader(info, this, out version);
                Assert.Equal(3, version);
                Titolo = r.ReadString();
                Testo = r.ReadObject() as StringBuilder;
                Flag = r.ReadNullableBool();
                Quando = r.ReadNullableDateTime();
                Attr = r.ReadObject() as Attributi;
                Valore = r.ReadObject();
                Dati = r.ReadByteArray();
                Img = r.ReadObject() as Image;
                Nodi = r.ReadList<CActiveDocNode>();
                foreach (CActiveDocNode n in Nodi) n.Parent = this;
            }

            public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                SerializationWriter w = SerializationWriter.GetWriter(this);
                w.Write(Titolo);
                w.WriteObject(Testo);
                w.WriteNullableBool(Flag);
                w.WriteNullableDateTime(Quando);
                w.WriteObject(Attr);
                w.WriteObject(Valore);
                w.WriteByteArray(Dati);
                w.WriteObject(Img);
                w.Write(Nodi);
                w.AddToInfo(info);
            }

            public int Version { get { return 3; } }
            public string DefaultName { get { return Titolo; } }
        }

        public class NodoDerivato : Nodo
        {
            public NodoDerivato(string t) : base(t) { }
            public NodoDerivato(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }
        }

        public class SenzaCostruttore : Nodo
        {
            public SenzaCostruttore() : base("x") { }
        }

        static T RoundTrip<T>(object o)
        {
            return (T)SerializationReader.BytesToObject(SerializationWriter.ObjectToBytes(o));
        }

        [Fact]
        public void NodeSubtree_RoundTripsThroughGetObjectDataAndConstructor()
        {
            Attributi attr = new Attributi { Dimensione = 42, Data = new DateTime(2020, 2, 29, 10, 0, 0), Temp = "x" };
            attr.Righe.Add(null);
            attr.Righe.Add("riga");
            attr.Altro = attr;
            Nodo radice = new Nodo(null) { Testo = new StringBuilder(@"{\rtf1 x}"), Flag = false, Attr = attr, Valore = 7.5m, Dati = new byte[] { 1, 2 } };
            Bitmap bmp = new Bitmap(3, 2);
            bmp.SetPixel(2, 1, Color.Red);
            NodoDerivato figlio = new NodoDerivato("figlio") { Quando = new DateTime(2021, 5, 6), Valore = EAlertCodes.Warning, Img = bmp };
            figlio.AddNode(new Nodo("nipote") { Valore = new List<object> { "a", 3, null } });
            radice.AddNode(figlio);

            Nodo letto = RoundTrip<Nodo>(radice);

            Assert.Null(letto.Titolo);
            Assert.Equal(@"{\rtf1 x}", letto.Testo.ToString());
            Assert.False(letto.Flag.Value);
            Assert.Null(letto.Quando);
            Assert.Equal(42, letto.Attr.Dimensione);
            Assert.Equal(attr.Data, letto.Attr.Data);
            Assert.Equal(new[] { null, "riga" }, letto.Attr.Righe);
            Assert.Null(letto.Attr.Altro);   // a reference back to an object being written
            Assert.Null(letto.Attr.Temp);
            Assert.Equal(7.5m, letto.Valore);
            Assert.Equal(new byte[] { 1, 2 }, letto.Dati);

            NodoDerivato f = Assert.IsType<NodoDerivato>(Assert.Single(letto.Nodi));
            Assert.Same(letto, f.Parent);
            Assert.Equal("figlio", f.Titolo);
            Assert.Equal(new DateTime(2021, 5, 6), f.Quando);
            Assert.Null(f.Flag);
            Assert.Equal(EAlertCodes.Warning, f.Valore);
            Assert.Equal(Color.Red.ToArgb(), ((Bitmap)f.Img).GetPixel(2, 1).ToArgb());
            Nodo n = Assert.IsType<Nodo>(Assert.Single(f.Nodi));
            Assert.Equal(new List<object> { "a", 3, null }, n.Valore);
            Assert.Empty(n.Nodi);
        }

        [Fact]
        public void ChildWithoutDeserializationConstructor_Throws()
        {
            Nodo radice = new Nodo("r");
            radice.AddNode(new SenzaCostruttore());
            Assert.Throws<SerializationException>(() => RoundTrip<Nodo>(radice));
        }

        [Fact]
        public void ImageList_RoundTripsItsImages()
        {
            CActiveDocNodeImagelist l = new CActiveDocNodeImagelist("foto");
            l.Immagini.Add(new CImgData(new Bitmap(4, 5), "prima") { ID = 9 });
            CActiveDocNodeImagelist letto = RoundTrip<CActiveDocNodeImagelist>(l);
            CImgData img = Assert.Single(letto.Immagini);
            Assert.Equal("foto", letto.Titolo);
            Assert.Equal(9, img.ID);
            Assert.Equal("prima", img.Descrizione);
            Assert.Equal(new Size(4, 5), img.Immagine.Size);
            Assert.Same(letto, img.Nodo);
        }
    }
}
