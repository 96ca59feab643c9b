/*
 * Models work-related stress as a risk factor whose assessment is referred to a separate report
 * among the attachments. CreateInstance builds a health-category activity factor named
 * NOME_FATTORE, marks its risks as absent, and sets a description pointing the reader to that
 * report. It then attaches the new node under the given risk-factors node and returns it.
 */
using System;
using System.Runtime.Serialization;
using mivatix.ActDoc.Core;
using DvrDesign.Core.DomainDB;
using NHibernate.Mapping;
using NHibernate.Cfg;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.Domain
{
	/// <summary>
	/// Nodo aggiuntivo per rappresentare l'inclusione dei rischi stress lavoro correlati come fattore di rischio.
	/// </summary>
	[Serializable]
	public class CDvrAttivitaFattoreRischioStress : CDvrAttivitaFattoreRischio
	{
		public const string NOME_FATTORE = "Rischi stress - lavoro correlati";

		public CDvrAttivitaFattoreRischioStress() : base() {}
		
		public CDvrAttivitaFattoreRischioStress(CFattoreRischio fattore) : base(fattore) { Fattore = fattore; }

		/// <summary>
		/// The caller must pass a non-null parent, because the node is attached to it before being
		/// returned.
		/// </summary>
		public static CDvrAttivitaFattoreRischioStress CreateInstance(CDvrFattoriRischio nodoFattoriRischio) {
			CFattoreRischioAttivita fattore_stress = new CFattoreRischioAttivita("MIVATIX_ATT", NOME_FATTORE, ECategoriaFattoreRischio.salute);
			CDvrAttivitaFattoreRischioStress nodo_stress = new CDvrAttivitaFattoreRischioStress(fattore_stress);
			nodo_stress.RischiAssenti = true;
			nodo_stress.Fattore.Descrizione = "Relativamente alla valutazione dei rischi stress lavoro correlati, si faccia riferimento alla relazione specifica nella sezione 'ALLEGATI'.";
			nodoFattoriRischio.AddNode(nodo_stress);
			return nodo_stress;
		}

		#region deserializzazione
		/// <summary>
		/// The deserialization constructor defers entirely to the base class.
		/// </summary>
		public CDvrAttivitaFattoreRischioStress(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info,ctxt) {}
		#endregion
	}
}
