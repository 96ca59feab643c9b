using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DvrDesign.Core.DomainDB
{
	/// <summary>
	/// Fattore di rischio per l'esposizione ad agenti chimici: i rischi sono il rischio risultante
	/// (il primo che non è un agente) e gli agenti chimici (CRischioChimico).
	/// </summary>
	[Serializable]
	public class CFattoreRischioChimico : CFattoreRischio
	{
		#region Costruttori

		public CFattoreRischioChimico() { }
		public CFattoreRischioChimico(string codice, string titolo, ECategoriaFattoreRischio cat) : base(codice, titolo, cat) { }
		/// <summary>
		/// Without a code, "COD00" is used; the resulting risk is created with the factor.
		/// </summary>
		public CFattoreRischioChimico(ECategoriaFattoreRischio cat)
			: base("COD00", "Agenti chimici", cat)
		{
			CRischio r = new CRischio();
			r.Titolo = "Rischio chimico";
			r.FattoreRischio = this;
			base.Rischi.Add(r);
		}
		public CFattoreRischioChimico(SerializationInfo info, StreamingContext ctxt) : base(info, ctxt) { }

		#endregion

		/// <summary>
		/// The chemical agents among the risks; a new list on every read.
		/// </summary>
		public IList<CRischioChimico> AgentiChimici
		{
			get
			{
				List<CRischioChimico> agenti = new List<CRischioChimico>();
				foreach (CRischio r in Rischi)
					if (r is CRischioChimico)
						agenti.Add((CRischioChimico)r);
				return agenti;
			}
		}

		/// <summary>
		/// The resulting risk: the first risk that is not a chemical agent, null if none.
		/// </summary>
		public CRischio Rischio
		{
			get
			{
				foreach (CRischio r in Rischi)
					if (!(r is CRischioChimico))
						return r;
				return null;
			}
		}

		public IList<CDpiRischio> DPIList
		{
			get { return Rischio.DPIList; }
		}

		/// <summary>
		/// True when every agent is irrelevant for health, false when one is not; null with no
		/// agents or with an agent not yet evaluated.
		/// </summary>
		public bool? RischioRisultanteIrrilevante
		{
			get
			{
				IList<CRischioChimico> agenti = AgentiChimici;
				if (agenti.Count == 0)
					return null;
				bool irrilevante = true;
				foreach (CRischioChimico a in agenti)
				{
					bool? moderato = a.Moderato;
					if (!moderato.HasValue)
						return null;
					irrilevante &= moderato.Value;
				}
				return irrilevante;
			}
		}

		public override CFattoreRischio Clone(bool deepCopy)
		{
			CFattoreRischioChimico clone = new CFattoreRischioChimico();
			clone.CopyFrom(this, deepCopy);
			return clone;
		}
	}
}
