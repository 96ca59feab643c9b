/*
 * Produces and checks the considerations paragraph of a homogeneous group in the work-related
 * stress assessment. ConsiderazioniAutomatiche builds its text from the worst checklist in the
 * given domain and from the stress band computed for that checklist. It chooses between two
 * wordings: an ISPESL one driven by the special cases of a CDvrValGruppoOmogeneoSLCIspesl record,
 * and one whose only special case is the harassment flag returned with the worst checklist. In
 * some branches a subjective-evaluation flag adds a closing recommendation.
 * ConsiderazioniModoManuale only changes OnInspect: when it is true, an empty RTF body raises an
 * alert.
 */
using System;
using System.Collections.Generic;
using System.Text;
using mivatix.ActDoc.Core;
using System.Drawing;
using DvrDesign.Core.Domain.Stress;

namespace DvrDesign.Core.Domain.VRSLC
{
	public class CDvrGruppoOmogeneoConsiderazioni : CDvrParRtf
	{
		/// <summary>
		/// Hides the base DEF_TITLE. ClassDescr lowercases it, giving "considerazioni".
		/// </summary>
		new public const string DEF_TITLE = "Considerazioni";
		
		/// <summary>
		/// Defaults to false, so OnInspect skips the empty-text check on a new paragraph.
		/// </summary>
		private bool m_considerazioniModoManuale;


		public CDvrGruppoOmogeneoConsiderazioni()
		{
		}

		
		public CDvrGruppoOmogeneoConsiderazioni(string titolo)
			: base(titolo)
		{
		}


		/// <summary>
		/// Only OnInspect reads this in this class.
		/// </summary>
		public bool ConsiderazioniModoManuale
		{
			get { return m_considerazioniModoManuale; }

			set { m_considerazioniModoManuale = value; }
		}





		/// <summary>
		/// These static members are hidden with new and are bound by the declared type at compile
		/// time, so they return this class's values only when accessed through
		/// CDvrGruppoOmogeneoConsiderazioni.
		/// </summary>
		new public static Image SmallImage
		{
			get { return CActiveDocNode.GetImage(typeof(CDvrParRtf), EImageFormat.img16); }
		}

		new public static string ClassDescr
		{
			get { return DEF_TITLE.ToLower(); }
		}

		/// <summary>
		/// The band tests are nested, so each combination of band and special cases appends its
		/// text once. A band other than indefinito, alto, medio or basso appends nothing, and the
		/// method returns an empty builder.
		/// </summary>
		private System.Text.StringBuilder ConsiderazioniAutomaticheISPESL(List<CQuestionarioSpisal> dominio, bool? valSoggettivaRichiesta, CDvrValGruppoOmogeneoSLCIspesl valGruppoOmogeneoISPESL, bool isFinoA10)
		{
			StringBuilder valutazioneSLC = new StringBuilder();

			// A null answer counts as no subjective questions.
			bool presenzaDomandeSoggettive = valSoggettivaRichiesta != null && (bool)valSoggettivaRichiesta;

			bool presentiMolestie;

			// presentiMolestie is never read in this branch; special cases come from
			// valGruppoOmogeneoISPESL instead.
			CQuestionarioSpisal questionario = CQuestionarioModelloSpisal.GetWorstCheckList(dominio, out presentiMolestie, isFinoA10);

			// With no worst checklist, the special-case record is not consulted at all, and only
			// the missing-evaluation text is written.
			if (questionario == null)
			{
				valutazioneSLC.Append("L'assenza della valutazione degli indicatori oggettivi non consente di stabilire se vi sono condizioni organizzative che possono determinare la presenza di stress correlato al lavoro.");
				if (presenzaDomandeSoggettive)
				{
					valutazioneSLC.Append(Environment.NewLine + "Si ritiene comunque necessario effettuare una valutazione della percezione dello stress dei lavoratori, coinvolgendo il medico competente o altre figure specializzate.");
				}

			}
			else
			{
				// Special cases come from the ISPESL record through EsisteAlmenuUnCasoParticolare
				// and GetCasiParticolari. A null record would throw here, which
				// ConsiderazioniAutomatiche prevents by sending only non-null records to this
				// method.
				bool nonSonoPresentiCasiParticolari = !valGruppoOmogeneoISPESL.EsisteAlmenuUnCasoParticolare;

				CRisultatoFinaleStressSpisal fascia = CQuestionarioModelloSpisal.CalcolaStressLavoroCorrelato(questionario, isFinoA10);
				// A null result and the indefinito band get the same treatment, as an incomplete
				// evaluation.
				if ((fascia == null) || (fascia.Fascia == CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.indefinito))
				{
					// Incomplete evaluation. With no special cases it writes the
					// missing-evaluation text plus the optional subjective sentence. With special
					// cases it writes a fixed lead-in and the list, and ignores the subjective
					// flag.
					if (nonSonoPresentiCasiParticolari)
					{
						valutazioneSLC.Append("L'assenza di una valutazione completa degli indicatori oggettivi non consente di stabilire se vi sono condizioni organizzative che possono determinare la presenza di stress correlato al lavoro.");
						if (presenzaDomandeSoggettive)
						{
							valutazioneSLC.Append(Environment.NewLine + "Si ritiene comunque necessario effettuare una valutazione della percezione dello stress dei lavoratori, coinvolgendo il medico competente o altre figure specializzate.");
						}
					}
					else
					{
						valutazioneSLC.Append("Nonostante non sia stata effettuata una valutazione completa degli indicatori oggettivi, sono stati evidenziati uno o più casi particolari che richiedono l'approfondimento soggettivo dell'indagine e il coinvolgimento del medico competente e di altre figure specializzate. In particolare sono stati riscontrati:");
						valutazioneSLC.Append(Environment.NewLine + valGruppoOmogeneoISPESL.GetCasiParticolari("- "));
					}
				}
				else
				{
					// High band: the band note is always written, and any special cases are listed
					// after it. The subjective flag adds nothing here.
					if (fascia.Fascia == CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto)
					{
						valutazioneSLC.Append(CQuestionarioModelloIspesl.GetNoteFasciaIspesl(fascia.Fascia));

						if (!nonSonoPresentiCasiParticolari)
						{//Se ho anche situazioni particolari
							valutazioneSLC.Append("Risulta inoltre l'aggravante della presenza di una o più situazioni particolari di per sè sufficienti a richiedere l'approfondimento soggettivo dello stress correlato al lavoro, coinvolgendo il medico competente o altre figure specializzate.");
							valutazioneSLC.Append(Environment.NewLine + "Le situazioni riscontrate sono:");
							valutazioneSLC.Append(Environment.NewLine + valGruppoOmogeneoISPESL.GetCasiParticolari("- "));
						}
					}
					else
					{
						// Medium band with no special cases: a requested subjective evaluation
						// replaces the band note with a single sentence instead of adding to it.
						// Example: valSoggettivaRichiesta true gives only the MEDIO sentence;
						// false or null gives only the band note.
						if (fascia.Fascia == CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio)
						{
							if (nonSonoPresentiCasiParticolari)
							{
								if (presenzaDomandeSoggettive)
								{
									valutazioneSLC.Append("Nonostante l’analisi degli indicatori evidenzi un valore di rischio MEDIO, si ritiene comunque necessario effettuare una valutazione della percezione dello stress dei lavoratori, coinvolgendo il medico competente o altre figure specializzate.");
								}
								else
								{
									valutazioneSLC.Append(CQuestionarioModelloIspesl.GetNoteFasciaIspesl(fascia.Fascia));
								}
							}
							else
							{
								//Se ho anche situazioni particolari
								valutazioneSLC.Append("Nonostante l’analisi degli indicatori evidenzi un valore di rischio MEDIO, resta necessario l'approfondimento soggettivo delle stress correlato al lavoro dal momento che sono state evidenziate situazioni particolari:");
								valutazioneSLC.Append(Environment.NewLine + valGruppoOmogeneoISPESL.GetCasiParticolari("- "));
								valutazioneSLC.Append(Environment.NewLine + "L'approfondimento dovrà essere condotto coinvolgendo il medico competente o altre figure specializzate.");
								valutazioneSLC.Append(Environment.NewLine + "Si prevede il monitoraggio delle condizioni di stress e dell'efficacia delle azioni di miglioramento.");
							}
						}
						else
						{


                            // Low band: the band note plus an optional subjective sentence, or,
                            // when special cases exist, a fixed lead-in and the list, with the
                            // subjective flag ignored.
                            if (fascia.Fascia == CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso) {
                                if (nonSonoPresentiCasiParticolari) {
                                    valutazioneSLC.Append(CQuestionarioModelloIspesl.GetNoteFasciaIspesl(fascia.Fascia));
                                    if (presenzaDomandeSoggettive) {
                                        valutazioneSLC.Append("Si ritiene comunque necessario effettuare una valutazione della percezione dello stress dei lavoratori, coinvolgendo il medico competente o altre figure specializzate.");
                                    }

                                }
                                else {
                                    valutazioneSLC.Append("Nonostante l'analisi degli indicatori non evidenzi particolari condizioni organizzative che possono determinare la presenza di stress correlato al lavoro, sono stati riscontrati uno o più casi particolari che richiedono l'approfondimento della valutazione mediante indagine soggettiva, condotta con il coinvolgimento del medico competente o di altre figure specializzate." + Environment.NewLine + Environment.NewLine + "Le situazioni evidenziate sono:");
                                    valutazioneSLC.Append(Environment.NewLine + valGruppoOmogeneoISPESL.GetCasiParticolari("- "));
                                }

                            }

                        }
                    }
                }
            }


			return valutazioneSLC;
		}





		/// <summary>
		/// Entry point. When a special-cases record is given, the ISPESL wording is used. Otherwise
		/// presentiMolestie stands for the special case, and every message in this path treats
		/// it as harassment lawsuits being present.
		/// </summary>
		public StringBuilder ConsiderazioniAutomatiche(List<CQuestionarioSpisal> dominio, bool? valSoggettivaRichiesta, CDvrValGruppoOmogeneoSLCIspesl valGruppoOmogeneoISPESL, bool isFinoA10)
		{
			// A non-null ISPESL record switches to the other wording. The rest of this method uses
			// only the harassment flag.
			if (valGruppoOmogeneoISPESL != null)
			{                
				return ConsiderazioniAutomaticheISPESL(dominio, valSoggettivaRichiesta, valGruppoOmogeneoISPESL, isFinoA10);
			}

            // Null counts as false, as in the ISPESL path.
            bool presenzaDomandeSoggettive = valSoggettivaRichiesta != null && (bool)valSoggettivaRichiesta;

            bool presentiMolestie;
            // Returns the worst checklist and sets presentiMolestie. isFinoA10 is passed unchanged
            // here and to CalcolaStressLavoroCorrelato.
            CQuestionarioSpisal questionario = CQuestionarioModelloSpisal.GetWorstCheckList(dominio, out presentiMolestie, isFinoA10);

            // With no checklist the harassment flag is ignored, and only the missing-evaluation
            // text plus the optional subjective sentence is returned.
            if (questionario == null)
            {
                StringBuilder temp = new StringBuilder("L'assenza della valutazione degli indicatori oggettivi non consente di stabilire se vi sono condizioni organizzative che possono determinare la presenza di stress correlato al lavoro.");
                if (presenzaDomandeSoggettive)
                {
                    temp.Append(Environment.NewLine + "Si ritiene comunque necessario effettuare una valutazione della percezione dello stress dei lavoratori, coinvolgendo il medico competente o altre figure specializzate.");
                }
                return temp;
            }

            CRisultatoFinaleStressSpisal fascia = CQuestionarioModelloSpisal.CalcolaStressLavoroCorrelato(questionario, isFinoA10);
            // An incomplete result without harassment returns here. With harassment it falls
            // through to the next test, which returns the harassment text. So past both tests,
            // fascia is non-null and its band is not indefinito.
            if ((fascia == null) || (fascia.Fascia == CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.indefinito))
            {
                if (!presentiMolestie)
                {
                    StringBuilder temp = new StringBuilder("L'assenza di una valutazione completa degli indicatori oggettivi non consente di stabilire se vi sono condizioni organizzative che possono determinare la presenza di stress correlato al lavoro.");
                    if (presenzaDomandeSoggettive)
                    {
                        temp.Append(Environment.NewLine + "Si ritiene comunque necessario effettuare una valutazione della percezione dello stress dei lavoratori, coinvolgendo il medico competente o altre figure specializzate.");
                    }
                    return temp;
                }
            }


            if ((fascia == null) || (fascia.Fascia == CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.indefinito))
            {
                if (presentiMolestie)
                {
                    return new StringBuilder("Nonostante non sia stata effettuata una valutazione completa degli indicatori oggettivi, si sono riscontrate istanze giudiziarie per molestie morali/sessuali." + Environment.NewLine + "Tale situazione vincola la valutazione all'approfondimento soggettivo dello stress lavoro correlato coinvolgendo il medico competente o altre figure specializzate.");
                }
            }

            // High band: the band note from CQuestionarioModelloSpisal, with a harassment sentence
            // appended when present. The subjective flag is not used.
            if (fascia.Fascia == CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto)
            {
                StringBuilder temp = new StringBuilder(CQuestionarioModelloSpisal.GetNoteFascia(CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.alto));
                //condizioni particolari presenti
                if (presentiMolestie) {
                    temp.Append(Environment.NewLine + "Considerando, inoltre, la presenza di istanze giudiziarie per molestie morali/sessuali, la valutazione all'approfondimento soggettivo dello stress lavoro correlato è più che mai obbligatoria.");
                }
                return temp;
            }
            // Medium band: harassment replaces the band note with a fixed text; otherwise the note
            // is written plus the optional subjective sentence.
            if (fascia.Fascia == CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio)
            {
                StringBuilder temp;
                //condizioni particolari presenti
                if (presentiMolestie)
                {
                    temp = new StringBuilder("L'analisi degli indicatori evidenzia condizioni organizzative che possono determinare la presenza di stress correlato al lavoro." + Environment.NewLine + "Risulta, inoltre, l'aggravante della presenza di istanze giudiziarie per molestie morali/sessuali." + Environment.NewLine + "Tale situazione vincola la valutazione all'approfondimento soggettivo dello stress lavoro correlato coinvolgendo il medico competente o altre figure specializzate." + Environment.NewLine + "Monitoraggio delle condizioni di stress e dell’efficacia delle azioni di miglioramento.");
                }
                //condizioni particolari assenti
                else
                {
                    temp = new StringBuilder(CQuestionarioModelloSpisal.GetNoteFascia(CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.medio));
                    if (presenzaDomandeSoggettive)
                    {
                        temp.Append(Environment.NewLine + "Si ritiene comunque necessario effettuare una valutazione della percezione dello stress dei lavoratori, coinvolgendo il medico competente o altre figure specializzate.");
                    }
                }
                return temp;
            }
            // The low band follows the same pattern as the medium band, with its own fixed
            // harassment text.
            if (fascia.Fascia == CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso)
            {
                StringBuilder temp;

                //condizioni particolari presenti
                if (presentiMolestie)
                {
                    temp = new StringBuilder("Nonostante l'analisi degli indicatori non evidenzi particolari condizioni organizzative che possono determinare la presenza di stress correlato al lavoro, è risultata la presenza di istanze giudiziarie per molestie morali/sessuali." + "Tale situazione vincola la valutazione all'approfondimento soggettivo dello stress lavoro correlato coinvolgendo il medico competente o altre figure specializzate.");
                }
                //condizioni particolari assenti
                else
                {
                    temp = new StringBuilder(CQuestionarioModelloSpisal.GetNoteFascia(CRisultatoIndicatoreSpisal.ETipoFasciaSpisal.basso));
                    if (presenzaDomandeSoggettive)
                    {
                        temp.Append(Environment.NewLine + "Si ritiene comunque necessario effettuare una valutazione della percezione dello stress dei lavoratori, coinvolgendo il medico competente o altre figure specializzate.");
                    }
                }
                return temp;
            }

            // Any band other than the four handled ones ends here with an ArgumentException,
            // whereas the ISPESL path returns empty text.
            throw new ArgumentException();
        }

        /// <summary>
        /// Scans the parent's child nodes in order and returns the first
        /// CDvrGruppoOmogeneoCheckList sibling, or null if there is none. Parent must be set.
        /// </summary>
        public CDvrGruppoOmogeneoCheckList GetNodoCheckList()
        {
            foreach (CActiveDocNode node in Parent.Nodi)
            {
				if (node is CDvrGruppoOmogeneoCheckList)
				{
					return node as CDvrGruppoOmogeneoCheckList;
				}
            }
            return null;
        }


        /// <summary>
        /// Only a manual paragraph is checked for empty text; automatic paragraphs raise no alert
        /// here, and alertOnFolder is always false.
        /// </summary>
        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            if (ConsiderazioniModoManuale)
            {
                // RtfData is read fresh and tested with RtfIsEmpty. The alert code here is
                // eacEmpty, while CDvrSorgentiInnesco uses eacNotRecommended for the same case.
                StringBuilder text = RtfData;
                if (RtfIsEmpty(text))
                {
                    alerts.Add(new CAlert(EAlertCodes.eacEmpty, "Paragrafo [" + Titolo + "] vuoto.",
                       this, "Il paragrafo [" + Titolo + "] risulta non inserito." + Environment.NewLine +
                             "Se non è intenzione inserirlo nel documento è conveniente rimuoverlo."));
                }
            }


            alertOnFolder = false;
        }
	}
}
