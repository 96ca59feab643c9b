/*
 * Wraps an equipment activity risk factor for a sector, showing the factor's AttrNome as its
 * title.
 */
using DvrDesign.Core.Domain;
using mivatix.ActDoc.Core;
using System.Drawing;

namespace DvrDesign.Core.DomainDB {
    public class DbFattoreRischioAttrezzatura : DbFattoreRischio{
        public DbFattoreRischioAttrezzatura(CSettore settore, CFattoreRischioAttivitaAttrezzatura fr) : base(settore, fr) {
        }

        override public string Titolo {
            get { return (Fattore as CFattoreRischioAttivitaAttrezzatura).AttrNome; }
            // The assigned value is not used; the base title is set from AttrNome instead.
            set { base.Titolo = (Fattore as CFattoreRischioAttivitaAttrezzatura).AttrNome; }
        }

        public override Image Image16 {
            get {
                return new CDvrAttivitaFattoreRischio().Image16;
            }
        }
        public override  int GetHashCode() {
            // The hash key joins the type name, factor title, sector ID (empty when there is no
            // sector) and factor ID with '|'.
            return (GetType().FullName + '|' + Fattore.Titolo + '|' + (Settore == null ? "" : Settore.ID.ToString()) + '|' + Fattore.ID).GetHashCode();
        }
    }
}
