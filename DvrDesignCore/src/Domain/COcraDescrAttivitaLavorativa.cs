/*
 * Abstract base holding a work shift's descriptive data as nullable integers, where null means the
 * value is not entered yet. Each numeric setter rejects negative values with
 * OcraNegativeValException and accepts null. EsisteDatoNonDefinito reports whether any of the
 * twelve values is still missing. Derived classes supply MinutiLavoroRip, and none of the stored
 * values feed it here.
 */
using System;

namespace DvrDesign.Core.Domain
{
    [Serializable]
    public abstract class COcraDescrAttivitaLavorativa
    {
	    /// <summary>
	    /// All twelve numeric fields start null, so a new instance reports missing data until each
	    /// one is assigned.
	    /// </summary>
	    private int? m_durataUffMinuti;
	    private int? m_durataEffMinuti;
	    private int? m_pauseUffMinuti;
	    private int? m_altrePauseMinuti;
	    private int? m_mensaUffMinuti;
	    private int? m_mensaEffMinuti;
	    private int? m_lavoriNonRipUffMinuti;
	    private int? m_lavoriNonRipEffMinuti;
	    private int? m_cicliPezziProg;
	    private int? m_cicliPezziEff;
	    private int? m_tempoNettoCicloSecondi;
	    private int? m_tempoOssCicloSecondi;

	    private string m_turnoNote;
	    private string m_turnoRiferimenti;

        /// <summary>
        /// Computed by each derived class; nothing in this base class reads it.
        /// </summary>
        public abstract int MinutiLavoroRip { get; }

        public COcraDescrAttivitaLavorativa()
	    {
	    }

	    public int? MinutiDurataUff
	    {
		    get
		    {
			    return m_durataUffMinuti;
		    }
		    set
		    {
                // The HasValue test lets null through explicitly. Zero is accepted, and any
                // negative value throws before the field changes.
                if (value.HasValue && value< 0)
                    throw new OcraNegativeValException();
                m_durataUffMinuti = value;
            }
	    }

	    /// <summary>
	    /// No setter compares values with one another, so an effective duration larger than the
	    /// official one is accepted.
	    /// </summary>
	    public int? MinutiDurataEff
	    {
		    get
		    {
			    return m_durataEffMinuti;
		    }
		    set
		    {
                if (value.HasValue && value < 0)
                    throw new OcraNegativeValException();
                m_durataEffMinuti = value;
            }
	    }

    	public int? MinutiPauseUff
	    {
		    get
		    {
			    return m_pauseUffMinuti;
		    }
		    set
		    {
                if (value.HasValue && value < 0)
                    throw new OcraNegativeValException();
                m_pauseUffMinuti = value;
            }
	    }

    	public int? MinutiAltrePause
	    {
		    get
		    {
			    return m_altrePauseMinuti;
		    }
		    set
		    {
                if (value.HasValue && value < 0)
                    throw new OcraNegativeValException();
                m_altrePauseMinuti = value;
            }
	    }

    	public int? MinutiMensaUff
	    {
		    get
		    {
			    return m_mensaUffMinuti;
		    }
		    set
		    {
                if (value.HasValue && value < 0)
                    throw new OcraNegativeValException();
                m_mensaUffMinuti = value;
            }
	    }

    	public int? MinutiMensaEff
	    {
		    get
		    {
			    return m_mensaEffMinuti;
		    }
		    set
		    {
                if (value.HasValue && value < 0)
                    throw new OcraNegativeValException();
                m_mensaEffMinuti = value;
            }
	    }

    	public int? MinutiLavoriNonRipUff
	    {
		    get
		    {
			    return m_lavoriNonRipUffMinuti;
		    }
		    set
		    {
                if (value.HasValue && value < 0)
                    throw new OcraNegativeValException();
                m_lavoriNonRipUffMinuti = value;
            }
	    }

    	public int? MinutiLavoriNonRipEff
	    {
		    get
		    {
			    return m_lavoriNonRipEffMinuti;
		    }
		    set
		    {
                if (value.HasValue && value < 0)
                    throw new OcraNegativeValException();
                m_lavoriNonRipEffMinuti = value;
            }
	    }

    	public int? CicliPezziProg
	    {
		    get
		    {
			    return m_cicliPezziProg;
		    }
		    set
		    {
                if (value.HasValue && value < 0)
                    throw new OcraNegativeValException();
                m_cicliPezziProg = value;
            }
	    }

    	public int? CicliPezziEff
	    {
		    get
		    {
			    return m_cicliPezziEff;
		    }
		    set
		    {
                if (value.HasValue && value < 0)
                    throw new OcraNegativeValException();
                m_cicliPezziEff = value;
            }
	    }

    	/// <summary>
    	/// Validated only against zero, like the minute values above; no link to the cycle counts
    	/// is checked.
    	/// </summary>
    	public int? TempoNettoCicloSecondi
	    {
		    get
		    {
			    return m_tempoNettoCicloSecondi;
		    }
		    set
		    {
                if (value.HasValue && value < 0)
                    throw new OcraNegativeValException();
                m_tempoNettoCicloSecondi = value;
            }
	    }

    	public int? TempoOssCicloSecondi
	    {
		    get
		    {
			    return m_tempoOssCicloSecondi;
		    }
		    set
		    {
                if (value.HasValue && value < 0)
                    throw new OcraNegativeValException();
                m_tempoOssCicloSecondi = value;
            }
	    }

    	/// <summary>
    	/// Free text with no validation, so null and empty strings are stored as given.
    	/// </summary>
    	public string TurnoNote
	    {
            get { return m_turnoNote; } 
            set { m_turnoNote = value; }
	    }

    	public string TurnoRiferimenti
	    {
            get { return m_turnoRiferimenti; }
            set { m_turnoRiferimenti = value; }
	    }

        /// <summary>
        /// Returns false only when all twelve nullable values hold a number; the two strings are
        /// not considered. Example: every value set except TempoOssCicloSecondi gives true.
        /// </summary>
        public bool EsisteDatoNonDefinito
        {
            get
            {
                if (    MinutiDurataUff.HasValue            && MinutiDurataEff.HasValue && 
                        MinutiPauseUff.HasValue             && MinutiAltrePause.HasValue &&
                        MinutiMensaUff.HasValue             && MinutiMensaEff.HasValue &&
                        MinutiLavoriNonRipUff.HasValue      && MinutiLavoriNonRipEff.HasValue &&
                        CicliPezziProg.HasValue             && CicliPezziEff.HasValue &&
                        TempoNettoCicloSecondi.HasValue     && TempoOssCicloSecondi.HasValue)
                    return false;
                return true;
            }
        }

    }
}
