using System;
using System.Collections.Generic;
using ProjectBase.Utils;
using Xunit;

namespace DvrDesign.Tests.Framework
{
    public class UtilsTests
    {
        public enum EStato { aperta, chiusa }

        public class Voce : DomainObject<int>
        {
            public string Nome { get; set; }
            public DateTime Data { get; set; }
            public EStato Stato { get; set; }
            public decimal? Valore { get; set; }
            public string SoloLettura { get { return "x"; } }
            public List<int> NonSemplice { get; set; }
        }

        public class VoceDerivata : Voce
        {
            public bool Extra { get; set; }
        }

        [Fact]
        public void FastSimpleStringSerialization_RoundTripsSimpleProperties()
        {
            FastSimpleStringSerialization fs = new FastSimpleStringSerialization();
            List<Voce> l = new List<Voce> {
                new Voce { ID = 3, Nome = "a|b=c\\d\r\ne", Data = new DateTime(2020, 1, 2, 3, 4, 5, DateTimeKind.Local), Stato = EStato.chiusa, Valore = 1.25m },
                null,
                new VoceDerivata { Nome = "", Extra = true }
            };
            string s = fs.Serialize(l);

            Assert.True(fs.SupportedFormat(s));
            List<Voce> r = fs.DeSerialize<Voce>(s);
            Assert.Equal(3, r.Count);
            Assert.Equal(3, r[0].ID);
            Assert.Equal("a|b=c\\d\r\ne", r[0].Nome);
            Assert.Equal(l[0].Data, r[0].Data);
            Assert.Equal(EStato.chiusa, r[0].Stato);
            Assert.Equal(1.25m, r[0].Valore);
            Assert.Null(r[1]);
            VoceDerivata d = Assert.IsType<VoceDerivata>(r[2]);
            Assert.True(d.Extra);
            Assert.Equal("", d.Nome);
            Assert.Null(d.Valore);
            Assert.Empty(fs.DeSerialize<Voce>(fs.Serialize(new List<Voce>())));
        }

        [Theory]
        [InlineData(null)]
        [InlineData("")]
        [InlineData("<?xml version=\"1.0\"?><ArrayOfVoce />")]
        [InlineData("#FSSS10\n")]
        public void FastSimpleStringSerialization_RejectsOtherFormats(string s)
        {
            Assert.False(new FastSimpleStringSerialization().SupportedFormat(s));
        }

        public class Incarico
        {
            public string Ruolo { get; set; }
        }

        public class IncaricoEsterno : Incarico
        {
            public string Ditta { get; set; }
        }

        [Fact]
        public void CSerializer_RoundTripsAsXml_WithExtraTypes()
        {
            List<Incarico> l = new List<Incarico> { new Incarico { Ruolo = "RSPP" }, new IncaricoEsterno { Ruolo = "MC", Ditta = "D" } };
            string xml = CSerializer.Serialize(l, typeof(IncaricoEsterno));
            Assert.StartsWith("<?xml", xml);
            Assert.Throws<InvalidOperationException>(() => CSerializer.Serialize(l));
            Assert.Null(CSerializer.Serialize(null));

            List<Incarico> r = CSerializer.Deserialize<List<Incarico>>(CSerializer.Serialize(new List<Incarico> { l[0] }));
            Assert.Equal("RSPP", Assert.Single(r).Ruolo);
        }

        class Entita : DomainObject<int> { }
        class EntitaDerivata : Entita { }
        class AltraEntita : DomainObject<int> { }

        [Fact]
        public void DomainObject_EqualsById_TransientOnlyItself()
        {
            Entita t1 = new Entita(), t2 = new Entita();
            Assert.Equal(t1, t1);
            Assert.NotEqual(t1, t2);
            Assert.Equal(new Entita { ID = 5 }, new Entita { ID = 5 });
            Assert.Equal(new Entita { ID = 5 }, new EntitaDerivata { ID = 5 });
            Assert.Equal(new Entita { ID = 5 }.GetHashCode(), new Entita { ID = 5 }.GetHashCode());
            Assert.NotEqual(new Entita { ID = 5 }, new Entita { ID = 6 });
            Assert.NotEqual<object>(new Entita { ID = 5 }, new AltraEntita { ID = 5 });
            Assert.Contains(new Entita { ID = 7 }, new List<Entita> { new Entita { ID = 7 } });
        }
    }
}
