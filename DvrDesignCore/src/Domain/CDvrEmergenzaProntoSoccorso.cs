/*
 * A rich-text paragraph node for the "Emergenza e pronto soccorso" section. Its constructors
 * forward to CDvrParRtf, and it adds a static small icon and a fixed display name.
 */
using System;
using System.Runtime.Serialization;
using mivatix.ActDoc.Core;
using NHibernate.Mapping;
using NHibernate.Cfg;
using DMSoft.ObjectRepository.Interf;
using DvrDesign.Core.DomainDB;
using System.Drawing;

namespace DvrDesign.Core.Domain
{
	/// <summary>
	/// Nodo che rappresenta la sez. "Emergenza e pronto soccorso"
	/// </summary>
	[Serializable]
	public class CDvrEmergenzaProntoSoccorso : CDvrParRtf
	{
        public CDvrEmergenzaProntoSoccorso() : base() { }

        public CDvrEmergenzaProntoSoccorso(string titolo): base(titolo) { }

		#region deserializzazione
        public CDvrEmergenzaProntoSoccorso(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt) : base(info,ctxt) {}
		#endregion

		public static Image SmallImage
		{
			// The image is looked up by this exact type with the EImageFormat.img16 format.
			get { return GetImage(typeof(CDvrEmergenzaProntoSoccorso), EImageFormat.img16); }
		}

		/// <summary>
		/// Fixed label for this node type, matching the section it represents.
		/// </summary>
		public static string ClassDescr { get { return "Emergenza e pronto soccorso"; } }
    }
}
