/*
 * Wraps one Spisal questionnaire as a summary row. The area indicators, the final stress result
 * and their coloured badge images are computed from CQuestionarioModelloSpisal each time a
 * property is read, with nothing cached; only the worst-row flag is stored. The flag passed to the
 * constructor is forwarded to the final stress calculation. CompilatoreQuest, defined alongside,
 * is a serializable record of a person who filled in the questionnaire, and its roles and names
 * feed the compilers text.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ProjectBase.Utils;
using DMSoft.ObjectRepository.Interf;
using System.Runtime.Serialization;
namespace DvrDesign.Core.Domain.Stress
{
    #region classe che riepiloga i questionari stress spisal
    /// <summary>
    /// Riepilogo per il questionario di stress da lavoro correlato metodo spisal
    /// </summary>
    public class CRiepilogoQuestSpisal
    {
        /// <summary>
        /// Only TestoCompilatori checks for a null questionnaire; DataCompilazione reads it without
        /// a check.
        /// </summary>
        public CRiepilogoQuestSpisal(CQuestionarioSpisal quest,bool isFinoA10)
        {
            m_Questionario = quest;
            m_isFinoA10 = isFinoA10;
        }
        #region proprieta'
        public string TestoCompilatori
        {
            get
            {
                if (Questionario != null)
                {
                    return PrepareTesto();
                }
                else
                {
                    return "";
                }
            }
        }
        public DateTime? DataCompilazione
        {
            get
            {
                return Questionario.DataCompilazione;
            }

        }

        /// <summary>
        /// Draws an 80x30 badge: a lightened fill of c inside a black border, the text centred in
        /// the area to the right of the first 20 pixels, and a 16-pixel circle at x = 2, y = (30 -
        /// 20) / 2 = 5, shaded from white to c. A new bitmap is created on every call and returned
        /// to the caller.
        /// </summary>
        static private Bitmap DrawIndicatore(Color c, string testo)
        {
            Bitmap imBack = new Bitmap(80, 30, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            using (Graphics gfx = Graphics.FromImage(imBack))
            {
                gfx.Clear(Color.Transparent);
                gfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                Color claro = System.Windows.Forms.ControlPaint.Light(c, 1.3F);
                gfx.FillRectangle(new SolidBrush(claro), 0, 0, imBack.Width - 1, imBack.Height - 1);
                gfx.DrawRectangle(new Pen(Color.Black, 1), 0, 0, imBack.Width - 1, imBack.Height - 1);
                Font font = new Font("Arial", 8, FontStyle.Bold);
                StringFormat sf = new StringFormat();
                sf.Alignment = StringAlignment.Center;
                sf.LineAlignment = StringAlignment.Center;
                gfx.DrawString(testo, font, new SolidBrush(Color.Black), new RectangleF(20, 0, imBack.Width - 20, imBack.Height), sf);
                gfx.FillEllipse(new System.Drawing.Drawing2D.LinearGradientBrush(new Point(2, 2), new Point(18, 18), Color.White, c), 2, (imBack.Height - 20) / 2, 16, 16);
                gfx.DrawEllipse(new Pen(Color.Black, 1), 2, (imBack.Height - 20) / 2, 16, 16);
            }
            return imBack;
        }
        /// <summary>
        /// Shows the value and its percentage, or " - " when there is no result. The colour comes
        /// from the result's band, or from the indefinito band when the result is null. The getter
        /// reads IndAziendali several times, and each read recomputes the indicator.
        /// </summary>
        public Image ImIndAziendali
        {
            get
            {
                string testo = " - ";
                if (IndAziendali != null)
                {
                    testo = IndAziendali.Valore.ToString() + " (" + CQuestionarioModelloSpisal.GetPercentualeFromRisAsString(IndAziendali) + ")";
                }
                return DrawIndicatore(GetColore(IndAziendali), testo);
            }
        }

        public Image ImIndContesto
        {
            get
            {
                string testo = " - ";
                if (IndContesto != null)
                {
                    testo = IndContesto.Valore.ToString() + " (" + CQuestionarioModelloSpisal.GetPercentualeFromRisAsString(IndContesto) + ")";
                }
                return DrawIndicatore(GetColore(IndContesto), testo);
            }
        }
        public Image ImIndContenuto
        {
            get
            {
                string testo = " - ";
                if (IndContenuto != null)
                {
                    testo = IndContenuto.Valore.ToString() + " (" + CQuestionarioModelloSpisal.GetPercentualeFromRisAsString(IndContenuto) + ")";
                }
                return DrawIndicatore(GetColore(IndContenuto), testo);
            }

        }
        /// <summary>
        /// Same layout as the area badges, but for the overall result, which is recomputed with the
        /// stored flag on every read.
        /// </summary>
        public Image ImTotale
        {
            get
            {
                string testo = " - ";
                if (IndTotale != null)
                {
                    testo = IndTotale.Valore.ToString() + " (" + CQuestionarioModelloSpisal.GetPercentualeFromRisAsString(IndTotale) + ")";
                }
                
                return DrawIndicatore(GetColore(IndTotale),testo);
            }
        }
        /// <summary>
        /// Returns the shared resource image when this row is marked worst. Otherwise it returns a
        /// new 1x1 bitmap that starts fully transparent, since nothing is drawn on it.
        /// </summary>
        public Image ImPeggiore
        {
            get
            {
                if (m_peggiore)
                {
                    return NodeImages.CRiepilogoQuestSpisal_ImPeggiore_24;
                }
                else
                {
                    //restituisce un'immagine trasparente
                    Bitmap img2 = new Bitmap(1, 1, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
                    using (Graphics gfx = Graphics.FromImage(img2))
                    { }
                    return img2;
                }
            }
        }

        public CRisultatoIndicatoreSpisal IndAziendali
        {
            get
            {
                return CQuestionarioModelloSpisal.AreaIndicatoriAziendali(Questionario);
            }
        }
        public CRisultatoIndicatoreSpisal IndContesto
        {
            get
            {
                return CQuestionarioModelloSpisal.AreaContestoLavoro(Questionario);
            }
        }
        public CRisultatoIndicatoreSpisal IndContenuto
        {
            get
            {
                return CQuestionarioModelloSpisal.AreaContenutoLavoro(Questionario);
            }
        }
        /// <summary>
        /// Calls the final calculation with m_isFinoA10; this is the only place the constructor
        /// flag is used.
        /// </summary>
        public CRisultatoFinaleStressSpisal IndTotale
        {
            get
            {
                return CQuestionarioModelloSpisal.CalcolaStressLavoroCorrelato(Questionario, m_isFinoA10);
            }
        }
        public CQuestionarioSpisal Questionario
        {
            get
            {
                return m_Questionario;
            }
        }
        public bool Peggiore
        {
            get
            {
                return m_peggiore;
            }
            set
            {
                m_peggiore = value;
            }
        }
        #endregion
        #region campi
        private CQuestionarioSpisal m_Questionario;
        private bool m_peggiore;
        private bool m_isFinoA10;
        #endregion

        /// <summary>
        /// Builds one line per compiler in the form Incarico (Nome Cognome), with
        /// Environment.NewLine only between lines. Two compilers give two lines, and no compilers
        /// give an empty string.
        /// </summary>
        public string PrepareTesto()
        {
            string s = "";
            foreach (CompilatoreQuest item in Questionario.Compilatori)
            {
                if (s.Length > 0)
                {
                    s += Environment.NewLine;
                }
                s += (item.Incarico + " (" + item.Nome + " " + item.Cognome + ")");
            }
            return s;
        }

        /// <summary>
        /// A null result is drawn with the colour of the indefinito band instead of failing.
        /// </summary>
        private Color GetColore(CRisultatoIndicatoreSpisal ris)
        {
            if (ris != null)
                return CQuestionarioModelloSpisal.GetColoreFascia(ris.Fascia);
            else
                return CQuestionarioModelloSpisal.GetColoreFascia(CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.indefinito);

        }
    }
    #endregion

    #region compilatore Questionario
    /// <summary>
    /// Contiene i dati relativi a un compilatore del questionario
    /// </summary>
    /// <remarks></remarks>
    [Serializable]
    public class CompilatoreQuest : ISerializable, IStoreableObject
	{

		private string m_cognome;

		private string m_nome;

		private string m_incarico;

		public CompilatoreQuest()
		{
		}
		/// <summary>
		/// Restituice nome e cognome
		/// </summary>
		public string Nominativo
		{
			// A null part becomes empty, leaving a leading or trailing space.
			get { return m_nome + " " + m_cognome; }
		}

		public string Cognome
		{
			get
			{
				return m_cognome;
			}
			set
			{
				m_cognome = value;
			}
		}

		public string Nome
		{
			get
			{
				return m_nome;
			}
			set
			{
				m_nome = value;
			}
		}

		public string Incarico
		{
			get
			{
				return m_incarico;
			}
			set
			{
				m_incarico = value;
			}
        }

        /// <summary>
        /// Joins role names with commas, and Trim(',') removes the leading comma. It also strips
        /// commas at the outer ends of the first and last role names, and an empty list gives an
        /// empty string.
        /// </summary>
        public void SetIncarichi(IList<CIncarico> listaIncarichi)
        {
            string s ="";
            foreach (CIncarico incarico in listaIncarichi)
            {
                s += ("," + incarico.Incarico);
            }
            Incarico = s.Trim(',');
        }

        /// <summary>
        /// Splits on commas, so a role whose name contained a comma comes back as several roles. An
        /// empty Incarico gives one role with an empty name, and a null Incarico throws
        /// NullReferenceException.
        /// </summary>
        public IList<CIncarico> GetIncarichi()
        {
            IList<CIncarico> res = new List<CIncarico>();
            foreach (string incarico in Incarico.Split(','))
            {
                res.Add(new CIncarico(incarico));
            }
            return res;
        }

        #region ISerializable Members
        /// <summary>
        /// Reads the three strings in the order GetObjectData writes them; data with a version
        /// other than 1 leaves every field null.
        /// </summary>
        public CompilatoreQuest(SerializationInfo info, StreamingContext ctxt)
        {
            int version;
            SerializationReader reader = SerializationReader.GetReader(info, this, out version);
            if (version == 1)
            {
                this.Cognome = reader.ReadString();
                this.Nome = reader.ReadString();
                this.Incarico = reader.ReadString();
            }
        }
        /// <summary>
        /// The write order Cognome, Nome, Incarico must match the reading constructor.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter writer = SerializationWriter.GetWriter(this);
            writer.Write(Cognome);
            writer.Write(Nome);
            writer.Write(Incarico);
            writer.AddToInfo(info);
        }
        #endregion

        #region IStoreableObject Members

        /// <summary>
        /// Version 1 is the only format the deserialization constructor reads.
        /// </summary>
        public int Version
        {
            get { return 1; }
        }
        public string DefaultName
        {
            get
            {
                return "Compilatore quest";
            }
        }
        #endregion
    }

    #endregion
}
