/*
 * Represents a risk factor bound to a department, adding only constructors and a type-preserving
 * clone to CFattoreRischio.
 */
using System;
using System.Runtime.Serialization;

namespace DvrDesign.Core.DomainDB
{
	/// <summary>
	/// Un fattore di rischio legato ad un reparto
	/// </summary>
	[Serializable]
	public class CFattoreRischioReparto : CFattoreRischio
	{
		#region Costruttori

		public CFattoreRischioReparto() { }
		public CFattoreRischioReparto(string codice, string titolo, ECategoriaFattoreRischio cat) : base(codice, titolo, cat) { }
		/// <summary>
		/// Without an explicit code, the factor gets the fixed code "COD00".
		/// </summary>
		public CFattoreRischioReparto(string titolo, ECategoriaFattoreRischio cat) : base("COD00", titolo, cat) { }
		/// <summary>
		/// Serialization constructor, needed to rebuild the object from SerializationInfo.
		/// </summary>
		public CFattoreRischioReparto(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

		#endregion

		public override CFattoreRischio Clone(bool deepCopy)
		{
			// Creating a CFattoreRischioReparto before CopyFrom keeps the derived type in the
			// clone.
			CFattoreRischioReparto clone = new CFattoreRischioReparto();
			clone.CopyFrom(this, deepCopy);
			return clone;
		}
	}
}
