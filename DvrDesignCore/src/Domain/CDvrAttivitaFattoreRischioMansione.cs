/*
 * Specializes CDvrFattoreRischio without new members; both constructors run the base constructor
 * and then set ID to 1.
 */
namespace DvrDesign.Core.Domain {
	using System;

	using ProjectBase.Data;


	/// <summary>
	/// Mansioni fattore di rischio.
	/// </summary>
	public class CDvrAttivitaFattoreRischioMansione : CDvrFattoreRischio {
		public CDvrAttivitaFattoreRischioMansione() : base() { ID = 1; }
		public CDvrAttivitaFattoreRischioMansione(String titolo) : base(titolo) { ID = 1; }
	}
}
