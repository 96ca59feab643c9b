/*
 * A paragraph of the VRI section that users cannot delete. Its inspection flags an empty
 * introduction and, once, any environment of the section's fire risk that lists no combustible
 * material.
 */
using System;
using System.Text;
using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain.VRI
{
	public class CDvrMaterialiInfiammabili : CDvrParRtf
	{
		#region constructors
		public CDvrMaterialiInfiammabili() : base() {}
		public CDvrMaterialiInfiammabili(string titolo) : base(titolo) {}
		#endregion

		public override bool CanDelete
		{
			get { return false; }
		}
		
		CDvrSezioneVRI SezioneVRI
		{
			get
			{
				// Returns the nearest CDvrSezioneVRI ancestor, or null when there is none.
				CActiveDocNode parent = Parent;
				for (; parent != null; parent = parent.Parent)
				{
					if (parent is CDvrSezioneVRI) { break; }
				}
				return parent as CDvrSezioneVRI;
			}
		}
		
		protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
		{
			// Does not call the base, so alertOnFolder is always false and the base checks do not
			// run.
			alertOnFolder = false;
			StringBuilder sb = RtfData;
			if (CDvrParRtf.RtfIsEmpty(sb))
			{
				alerts.Add(new CAlert(EAlertCodes.PARAGRAFO_INTRODUTTIVO_VUOTO, "Paragrafo [" + Titolo + "] vuoto.", this, "Il paragrafo di introduzione [" + Titolo + "] risulta non inserito." + Environment.NewLine + "Verificare se effettivamente non si vuole inserire alcun testo introduttivo."));
			}
			// se ci sono ambienti senza materiali combustibili va segnalato
			foreach (CAmbienteIncendio ai in SezioneVRI.RischioIncendio.Ambienti)
			{
				if (ai.MaterialiCombustibili.Count == 0)
				{
					alerts.Add(new CAlert(EAlertCodes.PARAGRAFO_INTRODUTTIVO_CHIAVE,
						"Ambienti con nessun materiale combustibile", this,
						"Vi sono ambienti in cui non è indicato alcun materiale combustibile/infiammabile."));
					// Stops after the first such environment, so at most one alert is added
					// however many environments lack materials.
					break;
				}
			}
		}
	}
}
