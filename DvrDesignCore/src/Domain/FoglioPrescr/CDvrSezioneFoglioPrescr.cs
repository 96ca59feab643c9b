using System;
using System.Collections.Generic;
using mivatix.ActDoc.Core;
using ProjectBase;

namespace DvrDesign.Core.Domain.FoglioPrescr
{
    /// <summary>
    /// La sezione principale del foglio di valutazione specialistico delle prescrizioni emerse in conseguenza di un sopral. presso 
    /// un certo cliente.
    /// </summary>
    public class CDvrSezioneFoglioPrescr : CDvrSezione
    {
        /// <summary>
        /// Vettore di <see cref="CImgData"/>: la coppia di immagini di intestazione, <see cref="UpperLeftLogo"/> e <see cref="UpperRightLogo"/>.
        /// </summary>
        private IList<CImgData> m_immagini = new List<CImgData>(new CImgData[2]);

        public CDvrSezioneFoglioPrescr() { }

        public CDvrSezioneFoglioPrescr(string titolo, int majorNum) : base(titolo, majorNum) { }

        public override void CreateDefaultSubTree(CActiveDocNode parentNode, IBinManager binMan)
        {
            Titolo = "Foglio prescrizioni - allegato al documento di valutazione dei rischi";
                base.AddNode(new CDvrParRtfPrecomp("Stima del rischio", binMan, ETestiPredefiniti.fp_stima_rischio, new CMenuTestoPredef(ETestiPredefiniti.fp_stima_rischio, "Testo predefinita")));
                string title = CDvrPrescrizioniRilevate.ClassDescr;
                // The first letter of the class description is capitalised. This assumes the
                // description is not empty, since an empty string would throw here.
                title = title[0].ToString().ToUpper() + title.Substring(1);
                base.AddNode(new CDvrPrescrizioniRilevate(title));
                CDvrParRtfPrecomp fine = new CDvrParRtfPrecomp("Conclusioni", binMan, ETestiPredefiniti.fp_conclusioni, new CMenuTestoPredef(ETestiPredefiniti.fp_conclusioni, "Testo predefinito"));
                // The conclusions always start on a new page.
                fine.NuovaPagina = true;
                base.AddNode(fine);
        }

        public override List<Type> TipiNodiFiglioAmissibili
        {
            get
            {
                return base.TipiNodiFiglioAmissibili;
            }
        }

        public CImgData UpperLeftLogo
        {
            get 
            {
                if (Immagini == null) m_immagini = new List<CImgData>();
                // Any list that does not hold exactly two images is cleared and refilled with two
                // empty images, which discards any existing entries. Index 0 is always left and
                // index 1 is always right.
                if (Immagini.Count != 2)
                {
                    m_immagini.Clear();
                    m_immagini.Add(new CImgData(this));
                    m_immagini.Add(new CImgData(this));
                }
                if (m_immagini[0] == null) m_immagini[0] = new CImgData(this);
                return m_immagini[0];
            }
            set
            {
                // Assigning null stores a fresh empty image, so the getters never hand out null.
                if (value == null) m_immagini[0] = new CImgData(this);
                else m_immagini[0] = value;
            }
        }

        public CImgData UpperRightLogo
        {
            get 
            {
                if (Immagini == null)  m_immagini = new List<CImgData>();
                if (m_immagini.Count != 2)
                {
                    m_immagini.Clear();
                    m_immagini.Add(new CImgData(this));
                    m_immagini.Add(new CImgData(this));
                }
                if (m_immagini[1] == null) m_immagini[1] = new CImgData(this);
                return m_immagini[1];
            }
            set
            {
                if (value == null) m_immagini[1] = new CImgData(this);
                else m_immagini[1] = value;
            }
        }

        /// <summary>
        /// Imposta o legge la coppia di immagini di intestazione per il documento in questione
        /// </summary>
        protected IList<CImgData> Immagini
        {
            get { return m_immagini; }
            set { m_immagini = value; }
        }

        public override bool IsIndexHidden { get { return true; } }
    }
}
