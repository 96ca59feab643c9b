/*
 * A rich-text paragraph node for the "Organizzazione del lavoro" section. It adds only the TITOLO
 * constant and constructors that forward to CDvrParRtf.
 */
using System;
using mivatix.ActDoc.Core;
using DvrDesign.Core.DomainDB;
using NHibernate.Mapping;
using NHibernate.Cfg;
using DMSoft.ObjectRepository.Interf;
using System.Runtime.Serialization;

namespace DvrDesign.Core.Domain
{
	/// <summary>
	/// Nodo speciale extended object, rappresenta la sez. "Organizzazione del lavoro"
	/// </summary>
	[Serializable]
	public class CDvrAttivitaOrgLav : CDvrParRtf, IStoreableObject, ISerializable
	{
		public const string TITOLO = "Organizzazione del lavoro";

		public CDvrAttivitaOrgLav() : base() {}
		
		public CDvrAttivitaOrgLav(string titolo) : base(titolo) {}

		#region deserializzazione
		/// <summary>
		/// All state is restored by the base constructor, since this class has no fields of its
		/// own.
		/// </summary>
		public CDvrAttivitaOrgLav(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info,ctxt) {}
		#endregion
	}
}
