/*
 * Represents one prescription recorded during an inspection: risk factor text, evaluated element,
 * description, planned solutions, a CValRischioPxD evaluation, the photos it refers to and
 * solution images. CFotoEx and CSolImgData are image records that link back to prescriptions, a
 * photo to a list of them and a solution image to one. Helper methods number the referenced photos
 * against an external list, resize them for output, and test by ID whether a photo is referenced.
 */
using System;
using mivatix.ActDoc.Core;
using ProjectBase.Utils;
using System.Collections.Generic;
using System.Drawing;
using DvrDesign.Core.DomainDB;
using NHibernate.Type;

namespace DvrDesign.Core.Domain.FoglioPrescr {
    public class CPrescrizioneRilevata : DomainObject<int> {
        private string m_fattoreRischio;
        public string FattoreRischio {
            get { return m_fattoreRischio; }
            set { m_fattoreRischio = value; }
        }

        private string m_elementoValutato;
        public string ElementoValutato {
            get { return m_elementoValutato; }
            set { m_elementoValutato = value; }
        }

        private string m_descrizione;
        public string Descrizione {
            get { return m_descrizione; }
            set { m_descrizione = value; }
        }


        private IList<CFotoEx> m_foto = new List<CFotoEx>();

        private CValRischioPxD m_valutazione = new CValRischioPxD();
        public CValRischioPxD Valutazione
        {
            // The getter is protected, so outside code reads the evaluation through
            // GetValutazione.
            protected get { return m_valutazione; }
            set { m_valutazione = value; }
        }
        /// <summary>
        /// When the field has been set to null a fresh empty evaluation is returned but not stored,
        /// so changes made to it are lost.
        /// </summary>
        public CValRischioPxD GetValutazione() {
            if (this.Valutazione == null) {
                return new CValRischioPxD();
            }
            return this.Valutazione;
        }

        private string m_soluzPreviste;
        public string SoluzPreviste {
            get { return m_soluzPreviste; }
            set { m_soluzPreviste = value; }
        }

        private CActiveDocNode m_nodo;
        public CActiveDocNode Nodo {
            get { return m_nodo; }
            set { m_nodo = value; }
        }

        public IList<CFotoEx> Foto {
            get { return m_foto; }
            set {
                m_foto = value;
            }
        }

        public List<Image> FotoAsImages {
            get {
                List<Image> listaRisu = new List<Image>();
                foreach (CFotoEx f in this.Foto) {
                    // Each photo is scaled to 200 pixels wide keeping its proportions with integer
                    // division: a 1000×600 image becomes 200×120 (600*200/1000). New bitmaps are
                    // created on every read.
                    listaRisu.Add(new Bitmap(f.Immagine, 200, f.Immagine.Height * 200 / f.Immagine.Width));
                }
                return listaRisu;
            }
        }

        private IList<CSolImgData> m_soluzPrevisteImg = new List<CSolImgData>();
        public IList<CSolImgData> SoluzPrevisteImg {
            get { return m_soluzPrevisteImg; }
            set { m_soluzPrevisteImg = value; }
        }

        public override int GetHashCode() {
            // Type name, ID, factor and element determine the hash; description, photos and
            // evaluation do not, and changing the factor or element after insertion into a hashed
            // collection changes the hash.
            return (this.GetType().FullName + "|" + this.ID + "|" + this.FattoreRischio + "|" + this.ElementoValutato).GetHashCode();
        }

        /// <summary>
        /// ritorna una stringa contenente l'elenco dei numeri delle foto che riferisce.
        /// Le foto vengono individuate rispetto ad un elenco passato per parametro
        /// </summary>
        /// <param name="fotos">Elenco delle foto che serve anche per individuare la posizione delle foto nella lista.</param>
        /// <returns>La stringa generata.</returns>
        public string NumeriFoto(IList<CFotoEx> fotos) {
            // Each referenced photo becomes "n." plus its 1-based position in fotos, joined by ";
            // ", and photos not found give "n.??". Example: Foto [x, y], fotos [y, z, x] gives
            // "n.3; n.2"; an empty Foto gives an empty string.
            string testo = "";
            int pos;
            foreach (CFotoEx f in this.Foto) {
                pos = fotos.IndexOf(f);
                if (!string.IsNullOrEmpty(testo)) {
                    testo += "; ";
                }
                if (pos < 0) {
                    testo += "n.??";
                    continue;
                }
                testo += "n." + (pos + 1);
            }
            return testo;
        }

        /// <summary>
        /// Indica se la prescrizione riferisce la foto indicata.
        /// </summary>
        /// <param name="f">viene chiesto se riferisce tale foto</param>
        /// <returns>ritorna true se riferisce f</returns>
        public bool RifererisceFoto(CFotoEx f) {
            // Matches by ID rather than by reference, so another instance with the same ID counts
            // as referenced.
            foreach (CFotoEx fo in this.Foto) {
                if (fo.ID == f.ID) {
                    return true;
                }
            }
            return false;
        }
    }

    [Serializable()]
    public class CFotoEx : CImgData {
        public CFotoEx() { }

        public CFotoEx(Image img, string descrizione) : base(img, descrizione) { }

        public CFotoEx(System.Runtime.Serialization.SerializationInfo info,
                                          System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt) { }

        /// <summary>
        /// Prescriptions that refer to this photo.
        /// </summary>
        private IList<CPrescrizioneRilevata> m_prescrRilevate = new List<CPrescrizioneRilevata>();
        public IList<CPrescrizioneRilevata> PrescrRilevate {
            get { return m_prescrRilevate; }
            set { m_prescrRilevate = value; }
        }
    }

    [Serializable()]
    public class CSolImgData : CImgData {
        public CSolImgData() { }

        public CSolImgData(Image img, string descrizione) : base(img, descrizione) { }

        /// <summary>
        /// Links the solution image to the prescription it illustrates.
        /// </summary>
        public CSolImgData(CPrescrizioneRilevata prescr, Image img, string descrizione) : base(img, descrizione) {
            this.m_prescrRilevata = prescr;
        }

        public CSolImgData(System.Runtime.Serialization.SerializationInfo info,
                                          System.Runtime.Serialization.StreamingContext ctxt) : base(info, ctxt) { }

        private CPrescrizioneRilevata m_prescrRilevata;
        public CPrescrizioneRilevata PrescrRilevata {
            get { return m_prescrRilevata; }
            set { m_prescrRilevata = value; }
        }

    }

}
