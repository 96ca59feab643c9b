using System.Collections.Generic;
using System.Text;
using DvrDesign.Core.DomainDB;
using VRE = DvrDesign.Core.Domain.VRE;
using mivatix.ActDoc.Core;
using DvrDesign.Core.Domain.VRI;


namespace DvrDesign.Core.Domain.VRE 
{
	/// <summary>
	/// Sezione dedicata al rischio da VRE
	/// </summary>
	public class CDvrSezioneVRE : CDvrSezione {

		#region Campi -------------------------------------------------------

		/// <summary>
		/// The evaluation is held as a list of at most one item, read and written through
		/// RischioEsplosione.
		/// </summary>
		private IList<CValRischioEsplosione> m_RischioEsplosione = new List<CValRischioEsplosione>();

		#endregion

		#region Costruttori -------------------------------------------------

		public CDvrSezioneVRE() {
		}

		public CDvrSezioneVRE(string titolo, int majorNum, CValRischioEsplosione esplosione)
			: base (titolo, majorNum)
		{
			RischioEsplosione = esplosione;
		}

		#endregion

		#region Get e Set ---------------------------------------------------

		public IList<CValRischioEsplosione> RischioEsplosioneImpl 
		{
			get { return m_RischioEsplosione; }
			set { m_RischioEsplosione = value; }
		}

		
		/// <summary>
		/// Corrisponde alla valutazione del rischio 
		/// di esplosione
		/// </summary>
		public CValRischioEsplosione RischioEsplosione {
			get 
			{
				if (m_RischioEsplosione.Count == 0) return null;
				return m_RischioEsplosione[0];
			}
			set 
			{
				// Null empties the list; otherwise the first slot is replaced, so the list never
				// grows past one.
				if (value == null) 
				{
					m_RischioEsplosione.Clear();
					return;
				}

				if (m_RischioEsplosione.Count == 0) 
				{
					m_RischioEsplosione.Add(value);
				}
				else
					m_RischioEsplosione[0] = value;
			}
		}

		#endregion

		#region Creazione default sezione -----------------------------------

		public override void CreateDefaultSubTree(CActiveDocNode parentNode, IBinManager binMan)
		{
			// The evaluation is set first, because AggiungiElemento and OnInspect dereference
			// RischioEsplosione.
			Titolo = "Valutazione del rischio esplosione";
			CValRischioEsplosione val = new CValRischioEsplosione();

			RischioEsplosione = val;

			// parte introduttiva
			CActiveDocNode parDv = new CDvrParRtf (
				"Documento sulla protezione contro le esplosioni");
			parDv.AddNode (new CDvrParRtf("Premessa"));
			parDv.AddNode (new VRI.CDvrParRtfRichiamoSez(
				"Descrizione dell'attività aziendale", new StringBuilder("Vedasi Sez.01")));
			parDv.AddNode (new VRI.CDvrParRtfRichiamoSez(
				"Descrizione dello stabilimento", new StringBuilder("Vedasi Sez.01")));
			parDv.AddNode (new CDvrParRtf("Sostanze e impianti che determinano un rischio"));
			AddNode(parDv);

			// Individuazione e Valutazione delle zone
			parDv = new CDvrIndividuazioneValutazioneZone(
				"Zone pericolose, sorgenti di innesco e rischio");
			parDv.AddNode (new CDvrIndividuazioneZoneVRE(
				"Individuazione delle zone") );
			parDv.AddNode (new CDvrSorgentiEntitaRischioVRE(
				"Sorgenti di innesco e parametri per il calcolo") );
			AddNode(parDv);

			// Provvedimenti ...
			parDv = new CDvrParRtf("Misure di prevenzione e protezione a carattere generale");
			// Each precomposed paragraph loads its default text from binMan and offers a menu
			// entry to restore that same text.
			parDv.AddNode(new CDvrParRtfPrecomp(
				"Premessa", binMan, ETestiPredefiniti.vre_mpp_generali_premessa, new CMenuTestoPredef[] {
					new CMenuTestoPredef (ETestiPredefiniti.vre_mpp_generali_premessa, "Premessa predefinita")
					}));
			parDv.AddNode(new CDvrParRtfPrecomp(
				"Provvedimenti organizzativi", binMan, ETestiPredefiniti.vre_mpp_generali_provv_org, new CMenuTestoPredef[] {
					new CMenuTestoPredef (ETestiPredefiniti.vre_mpp_generali_provv_org, "Testo predefinto")
					}));
			parDv.AddNode(new CDvrParRtfPrecomp(
				"Misure di protezione contro le esplosioni", binMan, ETestiPredefiniti.vre_mpp_generali_mpp, new CMenuTestoPredef[] {
					new CMenuTestoPredef (ETestiPredefiniti.vre_mpp_generali_mpp, "Testo predefinto")
					}));
			AddNode(parDv);

			// conlcusioni
			parDv  = new CDvrParRtfPrecomp("Conclusioni",  binMan, ETestiPredefiniti.vre_conclusioni, new CMenuTestoPredef[] {
				new CMenuTestoPredef (ETestiPredefiniti.vre_conclusioni, "Testo predefinto")
			});
			AddNode(parDv);
		}

		#endregion

		public void AggiungiElemento (CElementoEsplosione el) 
		{
			// The back-reference is set before adding; this throws if no evaluation has been set.
			el.RischioEsplosione = this.RischioEsplosione;
			this.RischioEsplosione.Elementi.Add(el);
		}

		/// <summary>
		/// Ispezione della struttura dati allo /scopo di rilevare eventuali anomalie
		/// <remarks>
		/// - Controllo che non siano stati inseriti impianti pericolosi,
		/// - Controllo che per ogni impianto pericoloso siano state individuate almeno delle situazioni,
		/// - Controllo che eneventuali situazioni non trascurbile abbiano almeno un misura di prevenzione
		/// </remarks>
		/// </summary>
		/// <param name="inspector"></param>
		/// <param name="alerts"></param>
		/// <param name="alertOnFolder"></param>
		protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
		{
			// The base call always sets alertOnFolder to true, whatever checks follow.
			base.OnInspect(inspector, alerts, out alertOnFolder);

			// controlliamo che ci siano degli impianti potenzialmente escplosivi da analizzare ...
			if (this.RischioEsplosione.Elementi.Count == 0)
			{
				alerts.Add(new CAlert (EAlertCodes.Warning, "Impianti / sostanze pericolosi non inseriti.",
					this, "Non sono stati inseriti impianti / sostanze pericolosi per l'esplosione"));
				// With no elements there is nothing to inspect, so the later checks are skipped.
				return;
			}

			// controlliamo che ogni sostanza abbia un caso pericoloso ...
			foreach(CElementoEsplosione elemento in this.RischioEsplosione.Elementi)
			{
				// nessuna situazione individuata
				if (elemento.Casi.Count == 0)
				{
					alerts.Add(new CAlert (EAlertCodes.Warning, 
						"Impianto/sostanza: " + elemento.Nome + " senza situazioni da valutare.",
						this, "Per l'impianto/sostanza " + elemento.Nome + " non sono state inserite situazioni pericolose"));
				}
			}

			// controlliamo che ogni caso non trascurabile abbia un misura di prevenzione
			foreach(CElementoEsplosione elemento in this.RischioEsplosione.Elementi)
			{
				foreach(CCasoEsplosioneVRE caso in elemento.Casi) 
				{
					// caso trascurabile non abbisogna di misure ...
					if (caso.Trascurabile) continue;
					// nessuna situazione individuata
					if (caso.Misure.Count == 0)
					{
						alerts.Add(new CAlert (EAlertCodes.Warning, 
							"Impianto/sostanza: " + elemento.Nome + " - Situazione " + caso.Nome + " senza misure di prevenzione.",
							this, "Per l'impianto/sostanza " + elemento.Nome + " - " + caso.Nome + " non sono state inserite misure di prevenzione e protezione"));
					}
				}
			}
		}
	}
}
