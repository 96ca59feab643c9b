/*
 * Keeps a section's list of findings and its list of photos, each photo linked back to this node
 * through SetFoto. Findings decide which photos count as used: ElencoFotoNonUsate asks each
 * finding whether it refers to a photo, and OnInspect uses that result to name unused photos by
 * position. When the findings list is empty, OnInspect raises a different alert and never checks
 * the photos.
 */
using System;
using System.Collections.Generic;
using ProjectBase.Utils;
using System.Text;
using mivatix.ActDoc.Core;
using DvrDesign.Core.DomainDB;
using System.Windows.Forms;

namespace DvrDesign.Core.Domain.FoglioPrescr
{
	/// <summary>
    /// Classe per l'elenco delle prescrizioni rilevate e delle relative foto
	/// </summary>
	public class CDvrPrescrizioniRilevate : CDvrParRtf
	{
        /// <summary>
        /// Every constructor sets NuovaPagina to true, so the section starts on a new page unless a
        /// caller changes it afterwards.
        /// </summary>
        public CDvrPrescrizioniRilevate()
        {
            this.NuovaPagina = true;
        }

        public CDvrPrescrizioniRilevate(string titolo) : base(titolo)
        {
            this.NuovaPagina = true;
        }

        public CDvrPrescrizioniRilevate(string titolo, StringBuilder testo) : base(titolo, testo)
        {
            this.NuovaPagina = true;
        }

        /// <summary>
        /// Stored as given with no range check; it defaults to 0 until set.
        /// </summary>
        private int m_numColonneInStampa;
        public int NumColonneInStampa
        {
            get { return m_numColonneInStampa; }
            set { m_numColonneInStampa = value; }
        }

        public static System.Drawing.Image SmallImage
        {
            get { return CActiveDocNode.GetImage(typeof(CDvrPrescrizioniRilevate), EImageFormat.img16); }
        }

        public static string ClassDescr
        {
            get { return "prescrizioni rilevate"; }
        }

		/// <summary>
		/// The setter stores the list reference as given and does not set Nodo on the photos;
		/// SetFoto does that linking.
		/// </summary>
		private IList<CFotoEx> m_foto = new List<CFotoEx>();
		public IList<CFotoEx> Foto
		{
            get { return m_foto; }
            set { m_foto = value; }
		}
		/// <summary>
		/// The setter replaces the reference, so ElencoFotoNonUsate and OnInspect see the new
		/// findings on their next call.
		/// </summary>
		private IList<CPrescrizioneRilevata> m_prescrizioni = new List<CPrescrizioneRilevata>();
		public IList<CPrescrizioneRilevata> Prescrizioni
		{
			get { return m_prescrizioni; }
			set { m_prescrizioni = value; }
		}

		private bool m_numerazionePrescrizioni;
		public bool NumerazionePrescrizioni
		{
			get { return m_numerazionePrescrizioni; }
			set { m_numerazionePrescrizioni = value; }
		}

		/// <summary>
		/// Each photo is linked back to this node before the list is stored.
		/// </summary>
		public void SetFoto(IList<CFotoEx> listaFoto)
		{
            foreach (CFotoEx img in listaFoto)
            {
                img.Nodo = this;
            }
            this.Foto = listaFoto;
		}

        /// <summary>
        /// Linear search that returns the first photo with this ID, or null when none has it; with
        /// duplicate IDs the later photos are never returned.
        /// </summary>
        public CFotoEx GetFoto(int idFoto)
        {
            foreach (CFotoEx f in this.Foto)
            {
                if (f.ID == idFoto)
                {
                    return f;
                }
            }
            return null;
        }

        /// <summary>
        /// A photo counts as used when any finding refers to it by ID.
        /// </summary>
        public List<CFotoEx> ElencoFotoNonUsate
        {
            get
            {
                List<CFotoEx> listaRisu = new List<CFotoEx>();
                foreach (CFotoEx f in this.Foto)
                {
                    if (!FotoUtilizzata(f))
                    {
                        listaRisu.Add(f);
                    }
                }
                return listaRisu;
            }
        }

        /// <summary>
        /// Stops at the first finding that refers to the photo; with no findings it returns false,
        /// so every photo counts as unused.
        /// </summary>
        private bool FotoUtilizzata(CFotoEx f)
        {
            foreach (CPrescrizioneRilevata pr in m_prescrizioni)
            {
                if (pr.RifererisceFoto(f))
                {
                    return true;
                }
            }
            return false;
        }

        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            alertOnFolder = false;
            // Unused photos are reported only when there is at least one finding.
            if (this.Prescrizioni.Count == 0)
            {
                alerts.Add(new CAlert(EAlertCodes.AlertLevel1, "Nessuna prescrizione in elenco.", this, "L'elenco delle prescrizioni è vuoto. Valutare se è opportuno mantenere la sezione."));
            }
            else 
            {
                List<CFotoEx> temp = this.ElencoFotoNonUsate;
                if (temp.Count > 0)
                {
                    string msg = "";
                    int n;
                    foreach (CFotoEx f in temp) 
                    {
                        // Photos are numbered from 1 by their position in Foto, so the third photo
                        // appears as "foto n.3", the same numbering NumeriFoto uses.
                        n = this.Foto.IndexOf(f);
                        if (n >= 0)
                        {
                            // The separator goes only between entries: unused photos at indexes 0
                            // and 2 give "foto n.1; foto n.3".
                            if (msg.Length > 0)
                            {
                                msg += "; ";
                            }
                            msg += "foto n." + (n + 1);
                        }
                    }
                    alerts.Add(new CAlert(EAlertCodes.AlertLevel1, "Alcune foto non riferite.", this, "Alcune foto risultano non riferite nelle prescrizioni." + Environment.NewLine + "Pertanto conviene valutare se mantenerle o meno in elenco." + Environment.NewLine + "Di seguito si riportano le foto che risultano non utilizzate:" + Environment.NewLine + msg));
                }
            }
        }
	}
}
