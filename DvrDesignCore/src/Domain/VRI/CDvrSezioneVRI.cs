/*
 * Builds and checks the fire-risk assessment section. The section owns one CValRischioIncendio,
 * kept as the single element of a list. CreateDefaultSubTree creates that assessment with default
 * ignition sources and exposed-person groups, then adds the fixed tree of child nodes.
 * AggiundiAmbiente adds environments to the assessment, and OnInspect warns when it has none. Both
 * read RischioIncendio, so an assessment must be set, by the constructor or CreateDefaultSubTree,
 * before either is called.
 */
namespace DvrDesign.Core.Domain.VRI
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.Text;
	using System.Windows;
	using System.Xml.Schema;
	using ProjectBase.Data;
	using ProjectBase.Utils;

	using mivatix.ActDoc.Core;
	using DMSoft.ObjectRepository.Interf;

	using Domain;

	public class CDvrSezioneVRI : CDvrSezione
	{
		/// <summary>
		/// Holds at most one assessment, because the RischioIncendio setter only clears the list,
		/// adds to an empty list or replaces element 0.
		/// </summary>
		private IList<CValRischioIncendio> m_rischioIncendio = new List<CValRischioIncendio>();

		public CDvrSezioneVRI()
		{
		}

		public CDvrSezioneVRI(string titolo, int majorNum, CValRischioIncendio r)
			: base(titolo, majorNum)
		{
			RischioIncendio = r;
		}

		private IList<CValRischioIncendio> RischioIncendioImpl
		{
			get { return m_rischioIncendio; }
			set { m_rischioIncendio = value; }
		}

		public CValRischioIncendio RischioIncendio
		{
			// An empty list reads as null.
			get { return m_rischioIncendio.Count == 0 ? null : m_rischioIncendio[0]; }
			set
			{
				// Null empties the list; any other value takes slot 0, replacing an earlier
				// assessment instead of adding a second one.
				if (value == null)
				{
					m_rischioIncendio.Clear();
				}
				else
				{
					if (m_rischioIncendio.Count == 0)
					{
						m_rischioIncendio.Add(value);
					}
					else
					{
						m_rischioIncendio[0] = value;
					}
				}
			}
		}

		public void AggiundiAmbiente(string nomeReparto)
		{
			CAmbienteIncendio ambiente = new CAmbienteIncendio(nomeReparto);
			// Links the new environment to the current assessment through its ID before adding it
			// to that assessment's Ambienti list.
			ambiente.RischioIncendioId = RischioIncendio.ID;
			RischioIncendio.Ambienti.Add(ambiente);
		}

		/// <summary>
		/// Creazione del nodo e del relative albero.
		/// </summary>
		public override void CreateDefaultSubTree(CActiveDocNode parentNode, IBinManager binMan)
		{
			// Overwrites any title passed to the constructor.
			Titolo = "Valutazione del rischio incendio";

			// creazione dell'oggetto contenuto
			CValRischioIncendio rischioIncendio = new CValRischioIncendio();
			// Each default ignition source receives the assessment it belongs to.
			rischioIncendio.AltreSorgentiInnesco.Add(new AltraSorgenteInnesco("Presenza di fumatori", rischioIncendio));
			rischioIncendio.AltreSorgentiInnesco.Add(new AltraSorgenteInnesco("Protezione contro i fulmini", rischioIncendio));
			rischioIncendio.AltreSorgentiInnesco.Add(new AltraSorgenteInnesco("Presenza di ditte esterne", rischioIncendio));
			// Replaces the exposed-person groups with the default titles built for this
			// assessment.
			rischioIncendio.GruppiPersoneEsposte = GruppoPersoneEsposte.GetTitoliDefault(rischioIncendio);

			// Replaces any assessment passed to the constructor.
			RischioIncendio = rischioIncendio;

			// Sezione Oggetto e scopo
			AddNode(new CDvrParRtf("Oggetto e scopo"));

			// Sezione Caratteristiche insediamento
			AddNode(new CDvrParRtfRichiamoSez("Caratteristiche dell'insediamento", new StringBuilder("Vedasi Sez.01")));

			// Sezione Descrizione attività
			CActiveDocNode nodoAttivita = new CDvrParRtfRichiamoSez("Descrizione dell'attività", new StringBuilder("Vedasi Sez.01"));
			nodoAttivita.AddNode(new CDvrTestiPerAmbiente("Numero di persone presenti", "NumPersonePresenti", true, 2));
			nodoAttivita.AddNode(new CDvrOrarioLavoro("Orario lavoro"));
			nodoAttivita.AddNode(new CDvrMacchineImpianti("Impianti e macchine utilizzate", "ImpiantiMacchineUtilizzate", false, 0));
			nodoAttivita.AddNode(new CDvrMagazziniDepositi("Magazzini, depositi, archivi", "MagazziniDepositiArchivi", false, 0));
			nodoAttivita.AddNode(new CDvrLuoghiImpiantiTecnologici("Locali ed impianti tecnologici", "LocaliImpiantiTecnologici", false, 0));
			nodoAttivita.AddNode(new CDvrAttivitaVVFF("Attività soggette al controllo dei vigili del fuoco"));
			AddNode(nodoAttivita);

			// Sezione Identificazione/riduzione dei pericoli di incendio
			nodoAttivita = new CDvrIndetifRiduzionePericoli("Identificazione/riduzione dei pericoli d'incendio");
			nodoAttivita.AddNode(new CDvrMaterialiInfiammabili("Materiali combustibili e/o prodotti infiammabili"));
			nodoAttivita.AddNode(new CDvrSorgentiInnesco("Sorgenti d'innesco"));
			nodoAttivita.AddNode(new CDvrPersoneEsposte("Individuazione delle persone esposte a rischio d'incendio"));
			AddNode(nodoAttivita);

			// The same variable is reused for each top-level child. Each node is added to this
			// section before the variable is reassigned, so earlier nodes stay in the tree.
			nodoAttivita = new CDvrClassificazioneRischio("Classificazione del livello di rischio");
			AddNode(nodoAttivita);

			// Sezione Verifica adeguatezza misure
			nodoAttivita = new CDvrVerificaAdeguatezza("Verifica dell'adeguatezza delle misure di sicurezza");
			nodoAttivita.AddNode(new CDvrParRtf("Riduzione delle probabilità di incendio"));
			// These nodes take their titles from each class's ClassDescr.
			nodoAttivita.AddNode(new CDvrUsciteEmergenza(CDvrUsciteEmergenza.ClassDescr));
			nodoAttivita.AddNode(new CDvrSegnalazioneIncendio(CDvrSegnalazioneIncendio.ClassDescr));
			nodoAttivita.AddNode(new CDvrSistemiSpegnimento(CDvrSistemiSpegnimento.ClassDescr));
			nodoAttivita.AddNode(new CDvrSorvControlloManutenz(CDvrSorvControlloManutenz.ClassDescr));
			nodoAttivita.AddNode(new CDvrFormazione(CDvrFormazione.ClassDescr));
			AddNode(nodoAttivita);

			// Sezione Conclusioni
			nodoAttivita = new CDvrParRtf("Conclusioni");
			AddNode(nodoAttivita);
		}

		protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out Boolean alertOnFolder)
		{
			// Base checks run first and set alertOnFolder; this override only adds alerts.
			base.OnInspect(inspector, alerts, out alertOnFolder);

			// A section whose assessment has no environments gets a W006 empty-section warning
			// that carries this section's title.
			if (RischioIncendio.Ambienti.Count == 0)
			{
				alerts.Add(new CAlert(EAlertCodes.W006_DatiSezioneVuota,
					Titolo, this, "Nessun ambiente definito." + Environment.NewLine + "Inserire gli ambienti oggetto della Valutazione Rischio Incendio."));
			}
		}
	}
}
