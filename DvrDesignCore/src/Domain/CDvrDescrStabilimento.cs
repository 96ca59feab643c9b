/*
 * Describes a production unit: the departments it works in, an introduction to its floor plans,
 * its images and a print column count. AutoReparti decides where departments come from. When it is
 * true, which is the default, Reparti asks the root CDvr for them on each read. When it is false,
 * Reparti returns the stored list. RepartiData turns only the stored list into a string and back
 * through CSerializer, so the manual list is kept even while the automatic one is shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using mivatix.ActDoc.Core;
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain
{
    public class CDvrDescrStabilimento : CDvrParRtf
    {
        /// <summary>
        /// A department entry with an optional two-level section number, which Sezione turns into a
        /// label.
        /// </summary>
        public class CRepartoDescr
        {
            public CRepartoDescr()
            {}

            public CRepartoDescr(string reparto, int? majorNUm, int? minorNum)
            {
                m_reparto = reparto;
                m_majorNum = majorNUm;
                m_minorNum = minorNum;;
            }

            string m_reparto;
            int? m_majorNum;
            int? m_minorNum;

            public string Reparto
            {
                get { return m_reparto; }
                set { m_reparto = value; }
            }

            public int? MajorNum
            {
                get { return m_majorNum; }
                set { m_majorNum = value; }
            }
            
            public int? MinorNum
            {
                get { return m_minorNum; }
                set { m_minorNum = value; }
            }
            
            /// <summary>
            /// MajorNum 3 with MinorNum 2 gives "3.2", and MajorNum 3 alone gives "3". A null
            /// MajorNum gives an empty string even when MinorNum is set.
            /// </summary>
            public string Sezione
            {
                get
                {
                    string sezione = "";
                    if (MajorNum != null)
                    {
                        sezione = ((int)MajorNum).ToString();
                        if (MinorNum != null)
                            sezione += "." + MinorNum;
                    }
                    return sezione;
                }
            }
        }

        public CDvrDescrStabilimento()
            : base("")
        { }
        public CDvrDescrStabilimento(string titolo)
            : base(titolo)
        { }


        /// <summary>  elenco dei reparti lavorati nell'unità produiva </summary>
        List<CRepartoDescr> m_elencoReparti = new List<CRepartoDescr>();
        /// <summary>
        /// With AutoReparti on, Root must be a CDvr. The setter always writes the stored list, so
        /// an assigned list shows through the getter only once AutoReparti is false.
        /// </summary>
        public List<CRepartoDescr> Reparti
        {
            get 
            {
                if (AutoReparti)
                    return (Root as CDvr).GetElencoRepartiSez();
                else
                    return m_elencoReparti;
            }
            set { m_elencoReparti = value; }
        }

        protected string RepartiData
        {
            get
            {
                return CSerializer.Serialize(m_elencoReparti);
            }
            set
            {
                // A null or empty string leaves the current list in place rather than clearing it.
                if (!String.IsNullOrEmpty(value))
                {
                    m_elencoReparti = CSerializer.Deserialize<List<CRepartoDescr>>(value);
                }
            }
        }
        
        // introduzione
        string m_descrIntroPlanimetrie;
        public string DescrIntroPlanimetrie
        {
            get { return m_descrIntroPlanimetrie; }
            set { m_descrIntroPlanimetrie = value; }
        }


        #region Immagini
        /// <summary>
        /// Sets the image's Nodo to this node before adding it, so the image points back to its
        /// owner.
        /// </summary>
        public void AddImmagine(CImgData img)
        {
            img.Nodo = this;
            this.Immagini.Add(img);
        }
        
        // le immagini riguardanti lo stabilimento
        IList<CImgData> m_immagini = new List<CImgData>();
        public IList<CImgData> Immagini
        {
            get { return m_immagini; }
            protected set { m_immagini = value; }
        }
        /// <summary>
        /// Sets Nodo on each image and then keeps the caller's list instance itself, so later
        /// changes the caller makes to that list show up here.
        /// </summary>
        public void SetImmagini( IList<CImgData> imgs)
        {
            foreach (CImgData img in imgs)
                img.Nodo = this;

            m_immagini = imgs;
        }
        #endregion

        // reparti automatici
        bool m_autoReparti = true;
        public bool AutoReparti
        {
            get { return m_autoReparti; }
            set { m_autoReparti = value; }
        }

        // colonne in stampa 
        int m_numColonneInStampa = 1;
        public int NumColonneInStampa
        {
            get { return m_numColonneInStampa; }
            set { m_numColonneInStampa = value; }
        }


        #region Oggetto documentale
        public static Image SmallImage
        {
            get
            {
                return CActiveDocNode.GetImage(typeof(CDvrDescrStabilimento), EImageFormat.img16);
            }
        }

        public static string ClassDescr
        {
            get { return "Descrizione dell'unità produttiva"; }
        }
        #endregion
    }
}
