/*
 * Keeps the fire-risk assessment data: the fire environments, introduction and training texts,
 * other ignition sources, exposed groups and two fixed other-material entries. The overall risk
 * index is the highest index among the environments. Its band, from
 * CAmbienteIncendio.FasciaRischio, drives FormazioneInfoFormaz: in auto mode the training text
 * comes from embedded RTF for that band instead of the stored field. The two other-material
 * entries are created on first access, with default texts and a back-reference to this record.
 * ElementoIndivRiduzione is the abstract base for items that carry a title, description, measures
 * and a link back to such a record.
 */
using System.Collections.Generic;
using System.Text;
using DvrDesign.Core.Dao;
using ProjectBase.Utils;

using System.Diagnostics;
using DvrDesign;
using DvrDesign.Core.Domain.Stress;
using System.Collections;

namespace DvrDesign.Core.Domain.VRI
{
    public class CValRischioIncendio : IValRischioIncendio
    {
        /// <summary>
        /// These are the default descriptions given to the two entries that
        /// AssureAltreFontiMateriali creates. They are only starting text and can be overwritten
        /// through Descrizione.
        /// </summary>
        private const string TESTO_PREDEF_MATERIALI_ALTRI_LOCALI = "La presenza di altri materiali combustibili o prodotti infiammabili dislocati in altri punti dei locali, " +
                                                                   "per quantitativi limitati, non costituisce oggetto di particolare valutazione.";

        private const string TESTO_PREDEF_MATERIALI_DITTE_ESTERNE = "All’interno dello stabilimento potrebbero venirsi a trovare lavoratori di ditte esterne (es. elettricista) " +
                                                                    "con la possibilità di introduzione di materiali combustibili o prodotti infiammabili. " +
                                                                    "Tale circostanza dovrà essere regolamentata come previsto nel D.Lgs. 81/08 e s.m.i. .";

        private int m_id;

        private string m_ConsiderazioniGenSorgentiInnesco;
        private string m_introIdentificazionePericoli;
        private string m_introRiduzionePericoli;

        private string m_formazioneIntro;
        private string m_formazioneLavoriDitteEsterne;
        private string m_formazioneInfoFormaz;
        private string m_formazioneGestEmergenza;
        private string m_formazioneEsercitazioneAntincendio;
        private bool m_AziendaSoggettaControlloVVFF = false;

                
        
        #region attributi persistenza

        /// <summary>
        /// Persistence key. It stays 0 until set and feeds GetHashCode.
        /// </summary>
        public int ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        #endregion

        public CValRischioIncendio()
            : base()
        { }

        /// <summary>
        /// Starts at 0 and keeps the largest environment index, so an empty list, or one with only
        /// negative indices, gives 0. Example: indices 2, 5 and 3 give 5.
        /// </summary>
        public int LivelloRischioTotaleIndice 
        {
            get 
            {
                int massimo = 0;
                foreach (CAmbienteIncendio amb in Ambienti)
                {
                    if (massimo < amb.LivelloRischioIndice)
                    {
                        massimo = amb.LivelloRischioIndice;
                    }
                }

                return massimo;
            }
        }

        /// <summary>
        /// Returns false when the environment list is empty.
        /// </summary>
        public bool ExistsAmbienteRischioUndef
        {
            get
            {
                foreach (CAmbienteIncendio amb in Ambienti)
                {
                    // True as soon as any single environment's index maps to the undef band.
                    if (CAmbienteIncendio.FasciaRischio(amb.LivelloRischioIndice) == EValIncendio.undef)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
  

        /// <summary>
        /// Initialised to an empty list, but the setter accepts any list; a null list would make
        /// the loops over Ambienti throw.
        /// </summary>
        private IList<CAmbienteIncendio> m_ambienti = new List<CAmbienteIncendio>();
        public IList<CAmbienteIncendio> Ambienti
        {
            get { return m_ambienti; }
            set { m_ambienti = value; }
        }


        public string IntroIdentificazionePericoli
        {
            get { return m_introIdentificazionePericoli; }
            set { m_introIdentificazionePericoli = value; }
        }

        public string IntroRiduzionePericoli
        {
            get { return m_introRiduzionePericoli; }
            set { m_introRiduzionePericoli = value; }
        }    
	

        /// <summary>
        /// Reads index 0 of AltreFontiMateriali. AssureAltreFontiMateriali runs first so that the
        /// default entries exist before the list is indexed.
        /// </summary>
        public AltraFonteMateriali AltriLocaliMateriali
        {
            get { AssureAltreFontiMateriali(); return AltreFontiMateriali[0]; }
            set { AssureAltreFontiMateriali(); AltreFontiMateriali[0] = value; }
        }
        /// <summary>
        /// Reads index 1. This works only while the list holds either zero entries or at least two,
        /// because AssureAltreFontiMateriali seeds only an empty list.
        /// </summary>
        public AltraFonteMateriali DitteEsterneMateriali
        {
            get { AssureAltreFontiMateriali(); return AltreFontiMateriali[1]; }
            set { AssureAltreFontiMateriali(); AltreFontiMateriali[1] = value; }
        }

        private IList<AltraFonteMateriali> m_altreFontiMateriali = new List<AltraFonteMateriali>();
        protected IList<AltraFonteMateriali> AltreFontiMateriali
        {
            get { return m_altreFontiMateriali; }
            set { m_altreFontiMateriali = value; }
        }

        /// <summary>
        /// Seeds exactly two entries, other-premises materials first and external contractors
        /// second, and only when the list is empty. A non-empty list is left untouched, so entries
        /// that are already loaded are not added again.
        /// </summary>
        private void AssureAltreFontiMateriali()
        {
            if (AltreFontiMateriali.Count == 0)
            {
                AltraFonteMateriali afm = new AltraFonteMateriali();
                afm.Titolo = "Presenza di altri materiali/prodotti in altri locali";
                afm.Descrizione = TESTO_PREDEF_MATERIALI_ALTRI_LOCALI;
                afm.RischioIncendio = this;
                AltreFontiMateriali.Add(afm);

                afm = new AltraFonteMateriali();
                afm.Titolo = "Presenza di ditte esterne";
                afm.Descrizione = TESTO_PREDEF_MATERIALI_DITTE_ESTERNE;
                afm.RischioIncendio = this;
                AltreFontiMateriali.Add(afm);
            }
        }

        /// <summary>
        /// Holds ignition sources outside the environments. It starts empty and, unlike
        /// AltreFontiMateriali, is never seeded.
        /// </summary>
        private IList<AltraSorgenteInnesco> m_altreSorgentiInnesco = new List<AltraSorgenteInnesco>();
        public IList<AltraSorgenteInnesco> AltreSorgentiInnesco
        {
            get { return m_altreSorgentiInnesco; }
            set { m_altreSorgentiInnesco = value; }
        }

        public string ConsiderazioniGenSorgentiInnesco
        {
            get { return m_ConsiderazioniGenSorgentiInnesco; }
            set { m_ConsiderazioniGenSorgentiInnesco = value; }
        }

        private IList<GruppoPersoneEsposte> m_gruppiPersoneEsposte = new List<GruppoPersoneEsposte>();
        public IList<GruppoPersoneEsposte> GruppiPersoneEsposte
        {
            get { return m_gruppiPersoneEsposte; }
            set { m_gruppiPersoneEsposte = value; }
        }


        /// <summary>
        /// The training texts other than FormazioneInfoFormaz are plain stored strings with no
        /// default.
        /// </summary>
        public string FormazioneIntro
        {
            get { return m_formazioneIntro; }
            set { m_formazioneIntro = value; }
        }

        public string FormazioneLavoriDitteEsterne
        {
            get { return m_formazioneLavoriDitteEsterne; }
            set { m_formazioneLavoriDitteEsterne = value; }
        }

        /// <summary>
        /// Raw stored training text; FormazioneInfoFormaz decides when it is read or written.
        /// </summary>
        protected string FormazioneInfoFormazImpl
        {
            get { return m_formazioneInfoFormaz; }
            set { m_formazioneInfoFormaz = value; }
        }

        /// <summary>
        /// In auto mode, reading returns the default RTF for the band of the overall index and
        /// ignores the stored value, except in band undef, where the stored value is returned.
        /// </summary>
        public string FormazioneInfoFormaz
        {
            get
            {
                if (AutoCompilaInformazioneFormazione)
                {
                    // Example: environments with indices 2 and 7 give 7, and the band of 7 selects
                    // which embedded RTF is returned.
                    EValIncendio indice = CAmbienteIncendio.FasciaRischio(LivelloRischioTotaleIndice);
					return indice == EValIncendio.undef ? FormazioneInfoFormazImpl : GetDefaultTestoInfFormaz(indice).ToString();
                }
                else
                {
					return FormazioneInfoFormazImpl;
                }
            }
            set
            {
                EValIncendio indice = CAmbienteIncendio.FasciaRischio(LivelloRischioTotaleIndice);
                // In auto mode a write is kept only while the band is undef, the case where the
                // default text is empty. Other writes are dropped.
                if (!AutoCompilaInformazioneFormazione || indice == EValIncendio.undef)
                {
					             FormazioneInfoFormazImpl = value;
				        }
            }
        }

		/// <summary>
		/// Returns the embedded RTF for each band and an empty text for undef. Any other value trips
		/// an assertion and still returns empty.
		/// </summary>
		public static StringBuilder GetDefaultTestoInfFormaz(EValIncendio fasciaRischio)
		{
			if (fasciaRischio == EValIncendio.basso)
			{
				return new StringBuilder(EmbeddedTextData.VRI_InfoFormaz_RischioBasso_rtf);
			}
			else if (fasciaRischio == EValIncendio.medio)
			{
				return new StringBuilder(EmbeddedTextData.VRI_InfoFormaz_RischioMedio_rtf);
			}
			else if (fasciaRischio == EValIncendio.elevato)
			{
				return new StringBuilder(EmbeddedTextData.VRI_InfoFormaz_RischioElevato_rtf);
			}
			
			else if (fasciaRischio == EValIncendio.undef)
			{
				return new StringBuilder("");
			}

			Trace.Assert(false);
			return new StringBuilder("");
		}

        public string FormazioneGestEmergenza
        {
            get { return m_formazioneGestEmergenza; }
            set { m_formazioneGestEmergenza = value; }
        }

        public string FormazioneEsercitazioneAntincendio
        {
            get { return m_formazioneEsercitazioneAntincendio; }
            set { m_formazioneEsercitazioneAntincendio = value; }
        }


        /// <summary>
        /// Builds a new list on each call, holding the environments whose HasCPI is true; null and
        /// false are both left out. It iterates the backing field directly.
        /// </summary>
        public List<CAmbienteIncendio> GetAmbientiConCPI()
        {
            List<CAmbienteIncendio> ambientiConCPI = new List<CAmbienteIncendio>();
            foreach (CAmbienteIncendio ambiente in m_ambienti)
            {
                if (ambiente.HasCPI != null)
                {
                    if (ambiente.HasCPI.Value)
                    {
                        ambientiConCPI.Add(ambiente);
                    }
                }
            }

            return ambientiConCPI;
        }

		/// <summary>
		/// Defaults to false on a new record.
		/// </summary>
		public bool AziendaSoggettaControlloVVFF
		{
			get { return m_AziendaSoggettaControlloVVFF; }
			set { m_AziendaSoggettaControlloVVFF = value; }
		}


        private bool? m_NumLavoratoriNonMenoDi10 = null;
        /// <summary>
        /// True se ci sono almeno 10 lavoratori, false se ne ho meno di 10, null se non ho risposto al questito
        /// </summary>
        public bool? NumLavoratoriNonMenoDi10 {
            get { return m_NumLavoratoriNonMenoDi10; }
            set { m_NumLavoratoriNonMenoDi10 = value; }
        }

        /// <summary>
        /// True by default, so a new record starts in auto mode and FormazioneInfoFormaz drops
        /// writes unless the band is undef.
        /// </summary>
        private bool m_AutoCompilaInformazioneFormazione = true;
        public bool AutoCompilaInformazioneFormazione
        {
            get { return m_AutoCompilaInformazioneFormazione; }
            set { m_AutoCompilaInformazioneFormazione = value; }
        }

        /// <summary>
        /// The hash combines the full type name and ID, so every record of this type whose ID is
        /// still 0 shares one hash.
        /// </summary>
        public override int GetHashCode()
        {
            return (this.GetType().FullName + "|" + ID).GetHashCode();
        }

    }

    /// <summary>
    /// Abstract base holding a title, description, measures and the owning fire-risk record. The
    /// parameterless constructor leaves all four null.
    /// </summary>
    public abstract class ElementoIndivRiduzione : DomainObject<int>
    {

        public ElementoIndivRiduzione() : base () { }
        /// <summary>
        /// Sets only the title and the owner; description and measures stay null.
        /// </summary>
        public ElementoIndivRiduzione(string titolo, CValRischioIncendio rischioIncendio)
        {
            m_titolo = titolo;
            m_rischioIncendio = rischioIncendio;
        }

        private string m_titolo;
        public string Titolo
        {
            get { return m_titolo; }
            set { m_titolo = value; }
        }

        private string m_descrizione;
        public string Descrizione
        {
            get { return m_descrizione; }
            set { m_descrizione = value; }
        }

        private string m_misure;
        public string Misure
        {
            get { return m_misure; }
            set { m_misure = value; }
        }

        private CValRischioIncendio m_rischioIncendio;
        public CValRischioIncendio RischioIncendio
        {
            get { return m_rischioIncendio; }
            set { m_rischioIncendio = value; }
        }

        /// <summary>
        /// The hash includes Titolo, so renaming an item that is already in a hashed collection
        /// changes its hash, and lookups stop finding it.
        /// </summary>
        public override int GetHashCode()
        {
            return (this.GetType().FullName + "|" + this.Titolo + "|" + base.ID).GetHashCode();
        }
    }
}
