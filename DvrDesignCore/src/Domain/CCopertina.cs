using System;
using System.Collections.Generic;
using mivatix.ActDoc.Core;
using System.Drawing;
using ProjectBase.Utils;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.Domain
{
    /// <summary>
    /// La classe CTitoloCop rappresenta un titolo della pagina di copertina del documento.
    /// </summary>
    public class CTitoloCop : ProjectBase.Utils.DomainObject<int>
    {
    /*
     * Dichiarazioni
     */
    #region Dichiarazioni

        private bool m_abilitato = false;
        /// <summary>
        /// Back-reference to the cover page that holds this title.
        /// </summary>
        private CDvrCopertina m_copertina;
        private string m_testo = "";
        private string m_subTesto = "";
        private Color m_color = Color.Black;
        
    #endregion


        public CTitoloCop(string testo, string subTesto, Color aColor)
        {
            m_testo = testo;
            m_subTesto = subTesto;
            m_color = aColor;
        }

        public CTitoloCop() { }

        public string Testo
        {
            get { return m_testo; }
            set { m_testo=value; }
        }
        public string SubTesto
        {
            get { return m_subTesto; }
            set { m_subTesto = value; }
        }
        public Color Colore
        {
            get { return m_color; }
            set { m_color = value; }
        }
        public CDvrCopertina Copertina
        {
            get { return m_copertina; }
            set { m_copertina = value; }
        }
        public bool Abilitato
        {
            get { return m_abilitato; }
            set { m_abilitato = value; }
        }
        
    

        /// <summary>
        /// Metodo virtuale che restituisce il codice hash per l'istanza specificata.
        /// </summary>
        /// <returns>Codice hash per il tipo, adatto all'uso in una hash-table.</returns>
        public override int GetHashCode()
        {
            // The hash uses only type, text and subtext; color, enabled flag and cover page are
            // left out.
            return (this.GetType().FullName + "|" + Testo + "|" + SubTesto).GetHashCode();
        }
    }


    /// <summary>
    /// Restituisce la intestazione base della pagina di copertina del documento
    /// </summary>
    public class CDvrCopertina : CActiveDocNode
    {

    /*
     * Dichiarazioni
     */
    #region Dichiarazioni (metodi costruttori)

        public CDvrCopertina() :
            base("Copertina")
        {
            // Field initializers run before the constructor body, so the three default titles
            // already exist here and get their back-reference.
            foreach (CTitoloCop lT in m_titoli)
                lT.Copertina = this;
        }

        private string m_aziendaRagioneSociale;
        private string m_aziendaIndirizzoRiga1;
        private string m_aziendaIndirizzoRiga2;

        /// <summary>
        /// Always three title slots; NumTitoliDiCopertina and the inspection rely on the indexes.
        /// </summary>
        private IList<CTitoloCop> m_titoli = new List<CTitoloCop>(new CTitoloCop[] {
            new CTitoloCop(), new CTitoloCop(), new CTitoloCop()
        });

        /// <summary>
        /// Slot 0 is the logo and slot 1 the photo; the properties below index these positions
        /// directly.
        /// </summary>
        private IList<CImgData> m_immagini = new List<CImgData>(new CImgData[] {
            new CImgData(), new CImgData()
        });
    #endregion


    /*
    * Inspect altri tipo
    */
    #region Inspect
        public override bool Inspectable
        {
            get { return true;  }
        }

    #endregion

    /*
    * Scrittura e restituzione parametri
    */
    #region Scrittura e restituzione parametri

    public override bool CanMove
    {
        get { return false; }
    }

    /// <summary>
    /// Ragione sociale famiglia azienda. Obbligatoria.
    /// </summary>
    public string AziendaRagioneSociale
    {
        get { return m_aziendaRagioneSociale; }
        set 
        {            
            // Null or empty is rejected, so a new cover starts with a null name that the
            // inspection reports.
            if (string.IsNullOrEmpty(value)) 
                throw new ApplicationException("Ragione sociale non valida.");
            m_aziendaRagioneSociale = value;
        }
    }

    /// <summary>
    /// Primo rigo dell'indirizzo azienda.
    /// </summary>
    public string AziendaIndirizzoRiga1
    {
        get { return m_aziendaIndirizzoRiga1; }
        set { m_aziendaIndirizzoRiga1=value; }
    }

    /// <summary>
    /// Secondo rigo dell'indirizzo azienda.
    /// </summary>
    public string AziendaIndirizzoRiga2
    {
        get { return m_aziendaIndirizzoRiga2; }
        set { m_aziendaIndirizzoRiga2 = value; }
    }

    /// <summary>
    /// Restituisce o imposta i titoli e la sottofla dei titoli disponibili in copertina. Il valore di default è stringa vuota.
    /// </summary>
    public IList<CTitoloCop> TitoliDiCopertina
    {
      get { return m_titoli; }
      set { m_titoli = value; }
    }

    /// <summary>
    /// Restituisce od imposta il logo o l'immagine di sfondo della copertina. NULL indica il non utilizzo del logo.
    /// </summary>
    [System.Xml.Serialization.XmlIgnore]
    public CImgData UpperLeftLogo
    {
      // Reads slot 0 of Immagini; replacing Immagini with a shorter list makes this throw.
      get { return m_immagini[0]; }
      set { m_immagini[0] = value; }
    }


    /// <summary>
    /// Restituisce od imposta la foto di copertina. NULL indica il non utilizzo della foto.
    /// </summary>
    public CImgData Foto
    {
        get { return m_immagini[1]; }
        set { m_immagini[1] = value; }
    }

    public IList<CImgData> Immagini
    {
        get { return m_immagini; }
        set { m_immagini = value; }
    }

    /// <summary>
    /// Numero dei titoli di copertina effettivamente utilizzati.
    /// </summary>
    public int NumTitoliDiCopertina
    {
      get {
          // Scans from the last title down to the last enabled one; title 0 always counts.
          // Example: only title 1 enabled gives 2; none enabled gives 1.
          int lNT = m_titoli.Count - 1;
          for (; lNT > 0; lNT--)
          {
              if (m_titoli[lNT].Abilitato)
                  break;
          }
          return lNT+1;
        }
    }

    #endregion

        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            base.OnInspect(inspector, alerts, out alertOnFolder);

            // TrimIfNotNull makes a blank-only name count as missing.
            if (string.IsNullOrEmpty(AziendaRagioneSociale.TrimIfNotNull()))
                alerts.Add(new CAlert(EAlertCodes.obbligatorio, "Ragione sociale dell'azienda mancante", this, "La ragione sociale dell'azienda non è stata definita."));
            // Either address line is enough; the alert fires only when both are blank.
            string l = AziendaIndirizzoRiga1.TrimIfNotNull() + AziendaIndirizzoRiga2.TrimIfNotNull();
            if (string.IsNullOrEmpty(l))
                alerts.Add(new CAlert(EAlertCodes.obbligatorio, "Indirizzo dell'azienda mancante", this, "L'indirizzo dell'azienda non è stata definito."));
            for (int lI = 0; lI < NumTitoliDiCopertina; lI++)
            {
                // A single alert is raised at the first empty title, however many are missing.
                if (string.IsNullOrEmpty(TitoliDiCopertina[lI].Testo))
                {
                    alerts.Add(new CAlert(EAlertCodes.obbligatorio, "Titolo di copertina mancante", this, "La copertina risulta con titolo incompleto."));
                    break;                
                }
            }
            // A null logo or photo, or one without an image, raises an alert.
            if (UpperLeftLogo == null || UpperLeftLogo.Immagine == null)
            {
                alerts.Add(new CAlert(EAlertCodes.attenzione, "Logo mancante", this, "Il logo della copertina, posto in alto a sinistra, risulta non definito."));
            }
            if (Foto == null || Foto.Immagine == null)
            {
                alerts.Add(new CAlert(EAlertCodes.attenzione, "Foto mancante", this, "La foto della copertina, posta nella parte centrale, risulta non definita."));
            }
            // Set after the base call, so the folder always shows the cover alerts.
            alertOnFolder = true;


        }

    }
}
