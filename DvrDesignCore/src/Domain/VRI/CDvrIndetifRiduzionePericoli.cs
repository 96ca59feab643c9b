/*
 * Checks, during inspection, two introductory rich-text paragraphs that are stored on the
 * fire-risk data of the enclosing VRI section, not on this node. The node climbs its parent chain
 * to find that section, tests each intro text for emptiness, and adds a separate empty-node alert
 * for each missing text after the base inspection has run.
 */
using System;
using System.Text;
//
using mivatix.ActDoc.Core;
using ProjectBase.Data;
//
using DvrDesign.Core.DomainDB;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.Domain.VRI
{
	public class CDvrIndetifRiduzionePericoli : CActiveDocNode
	{
		public CDvrIndetifRiduzionePericoli()
		{
		} // CDvrIndetifRiduzionePericoli
		public CDvrIndetifRiduzionePericoli(string titolo)
			: base(titolo)
		{
		} // CDvrIndetifRiduzionePericoli
		//
		private CDvrSezioneVRI SezioneVRI
		{
			get
			{
				// The search starts from the parent, not from this node, and stops at the first
				// ancestor of that type. If the root is passed without a match, the loop ends with
				// n null and the property returns null.
				CActiveDocNode n = this.Parent;
				while (n != null)
				{
					if (n is CDvrSezioneVRI)
						break;
					n = n.Parent;
				} // while
				return n as CDvrSezioneVRI;
			} // get
		} // SezioneVRI
		//
		protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
		{
			base.OnInspect(inspector, alerts, out alertOnFolder);
			//
			bool seAS = !CDvrParRtf.RtfIsEmpty(new StringBuilder(this.SezioneVRI.RischioIncendio.IntroIdentificazionePericoli));
			bool seRP = !CDvrParRtf.RtfIsEmpty(new StringBuilder(this.SezioneVRI.RischioIncendio.IntroRiduzionePericoli));
			//
			if (!seAS)
			{
				alerts.Add(new CAlert(EAlertCodes.nodoVuoto, "Paragrafo [" + this.Titolo + "] vuoto.", this,
					"Il paragrafo [identificazione dei pericoli] risulta non inserito." + Environment.NewLine +
					"Valutare eventualmente di inserire un testo introduttivo per la identificazione dei pericoli."));
			}

			// The two checks are independent, so one inspection can add both alerts, one alert or
			// none.
			if (!seRP)
			{
				alerts.Add(new CAlert(EAlertCodes.nodoVuoto, "Paragrafo [" + this.Titolo + "] vuoto.", this,
					"Il paragrafo [riduzione/eliminazione dei pericoli] risulta non inserito." + Environment.NewLine +
					"Valutare eventualmente di inserire un testo introduttivo per la riduzione/eliminazione dei pericoli."));
			}
		} // OnInspect
	} // CDvrIndetifRiduzionePericoli
} // DvrDesign.Core.Domain.VRI
