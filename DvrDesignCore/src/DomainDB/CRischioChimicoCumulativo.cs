/*
 * Computes a cumulative chemical risk from an inhalation assessment and a skin-contact assessment,
 * held as two inner objects. Most input properties forward to the inhalation object and
 * TipoContatto forwards to the skin object, while TipoUso is written to both. Each partial risk is
 * its exposure factor times the shared IndicePericolosita. The overall ValutazioneRischio is
 * sqrt(Rcute² + Rinal²), and it is null when either part is missing. Option groups and
 * determination tables for display draw on both inner objects, and serialization stores the base
 * data, ModalitaUso, the substance and both inner objects.
 */
using System;
using System.Collections.Generic;
using NHibernate;
using DMSoft.ObjectRepository.Interf;
using ProjectBase.Data;

namespace DvrDesign.Core.DomainDB
{
	[Serializable]
	public class CRischioChimicoCumulativo : CRischioChimico
	{
		/// <summary>
		/// Both sub-assessments are created eagerly, so the forwarding properties work on a new
		/// instance. Their Sostanza is filled in later by the RischioCutaneo and RischioInalazione
		/// getters and by the reading constructor.
		/// </summary>
		private CRischioChimicoCutaneo m_rischioCutaneo = new CRischioChimicoCutaneo();
		private CRischioChimicoInalazione m_rischioInalazione = new CRischioChimicoInalazione();

		// ================================================================= constructors
		public CRischioChimicoCumulativo()
		{
		}
		// ================================================================= properties
		public EDistanza Distanza
		{
			get
			{
				// Distance exists only in the inhalation model.
				return m_rischioInalazione.Distanza;
			} // get
			set
			{
				m_rischioInalazione.Distanza = value;
			} // set
		} // Distanza
		public CRischioChimicoInalazione.ETipiControllo TipoControllo
		{
			get
			{
				return m_rischioInalazione.TipoControllo;
			} // get
			set
			{
				m_rischioInalazione.TipoControllo = value;
			} // set
		} // TipoControllo
		public CRischioChimicoInalazione.EQtaUso QtaUso
		{
			get
			{
				return m_rischioInalazione.QtaUso;
			} // get
			set
			{
				m_rischioInalazione.QtaUso = value;
			} // set
		} // QtaUso
		public ETempiEsposizione TempoEsposizione
		{
			get
			{
				return m_rischioInalazione.TempoEsposizione;
			} // get
			set
			{
				m_rischioInalazione.TempoEsposizione = value;
			} // set
		} // TempoEsposizione
		public CRischioChimicoInalazione.EPropsChimicoFisiche PropChimicoFisiche
		{
			get
			{
				return m_rischioInalazione.PropChimicoFisiche;
			} // get
			set
			{
				m_rischioInalazione.PropChimicoFisiche = value;
			} // set
		} // PropChimicoFisiche
		public CRischioChimico.ETipiUso TipoUso
		{
			get
			{
				return m_rischioInalazione.TipoUso;
			} // get
			set
			{
				// TipoUso is kept in step in both inner objects, but the getter reads only the
				// inhalation copy. Setting it through RischioCutaneo alone would leave the two
				// copies differing.
				m_rischioInalazione.TipoUso = value;
				m_rischioCutaneo.TipoUso = value;
			} // set
		} // TipoUso
		public CRischioChimicoCutaneo.ELivelliContatto TipoContatto
		{
			get
			{
				return m_rischioCutaneo.TipoContatto;
			} // get
			set
			{
				m_rischioCutaneo.TipoContatto = value;
			} // set
		} // TipoContatto
		public CRischioChimicoCutaneo RischioCutaneo
		{
			get
			{
				// The current Sostanza is pushed into the inner object before it is returned, so
				// callers see the latest substance. FattoreEsposizioneCutaneo reads the field
				// without this step.
				m_rischioCutaneo.Sostanza = Sostanza;
				return m_rischioCutaneo;
			} // get
		} // RischioCutaneo
		public CRischioChimicoInalazione RischioInalazione
		{
			get
			{
				m_rischioInalazione.Sostanza = Sostanza;
				return m_rischioInalazione;
			} // get
		} // RischioInalazione
		public override decimal? FattoreEsposizione
		{
			get
			{
				// No single exposure factor applies here, so the two separate factors are exposed
				// by the properties below.
				return null;
			} // get
		} // FattoreEsposizione
		public decimal? FattoreEsposizioneInalazione
		{
			get
			{
				return m_rischioInalazione.FattoreEsposizione;
			} // get
		} // FattoreEsposizioneInalazione
		public decimal? FattoreEsposizioneCutaneo
		{
			get
			{
				return m_rischioCutaneo.FattoreEsposizione;
			} // get
		} // FattoreEsposizioneCutaneo
		public decimal? Rinal
		{
			get
			{
				// Rinal = Einal × P, and it is null if either value is missing. For example, E 2
				// and P 3 give 6.
				decimal? E = FattoreEsposizioneInalazione;
				decimal? P = IndicePericolosita;
				if (E == null || P == null)
					return null;
				return E.Value * P.Value;
			} // get
		} // Rinal
		public decimal? Rcute
		{
			get
			{
				decimal? E = FattoreEsposizioneCutaneo;
				decimal? P = IndicePericolosita;
				if (E == null || P == null)
					return null;
				return E.Value * P.Value;
			} // get
		} // Rcute
		/// <summary>
		/// Recomputes the same products as Rinal and Rcute. For example, Rinal 6 and Rcute 8 give
		/// sqrt(36 + 64) = 10.
		/// </summary>
		public override decimal? ValutazioneRischio
		{
			get
			{
				decimal? Einal = FattoreEsposizioneInalazione;
				decimal? Pinal = IndicePericolosita;
				decimal? rinal = (Einal != null && Pinal != null ? (decimal?)(Einal.Value * Pinal.Value) : null);
				decimal? Ecute = FattoreEsposizioneCutaneo;
				decimal? Pcute = IndicePericolosita;
				decimal? rcute = (Ecute != null && Pcute != null ? (decimal?)(Ecute.Value * Pcute.Value) : null);
				if (rcute == null || rinal == null)
					return null;
				// Math.Sqrt and Math.Pow work on double, so the values pass through double and the
				// result can carry double rounding.
				double Rc = Convert.ToDouble(rcute);
				double Ri = Convert.ToDouble(rinal);
				return Convert.ToDecimal(Math.Sqrt(Math.Pow(Rc, 2) + Math.Pow(Ri, 2)));
			} // get
		} // ValutazioneRischio
		// ================================================================= methods
		public override GruppiOpzioniDescr GetGruppiOpzioniDescr()
		{
			GruppiOpzioniDescr opts = new GruppiOpzioniDescr();
			opts.Add(m_rischioInalazione.GetOpzioniNome(typeof(CRischioChimicoInalazione.EPropsChimicoFisiche)));
			opts.Add(m_rischioInalazione.GetOpzioniNome(typeof(CRischioChimicoInalazione.EQtaUso)));
			opts.Add(m_rischioInalazione.GetOpzioniNome(typeof(ETipiUso)));
			opts.Add(m_rischioInalazione.GetOpzioniNome(typeof(CRischioChimicoInalazione.ETipiControllo)));
			opts.Add(m_rischioInalazione.GetOpzioniNome(typeof(ETempiEsposizione)));
			opts.Add(m_rischioCutaneo.GetOpzioniNome(typeof(CRischioChimicoCutaneo.ELivelliContatto)));
			opts.Add(m_rischioInalazione.GetOpzioniNome(typeof(EDistanza)));
			// The index n follows the Add order above, from 0 for PropChimicoFisiche to 6 for
			// Distanza. Reordering one block without the other would check the wrong group.
			int n = 0;
			opts[n++].SetChecked(PropChimicoFisiche);
			opts[n++].SetChecked(QtaUso);
			opts[n++].SetChecked(TipoUso);
			opts[n++].SetChecked(TipoControllo);
			opts[n++].SetChecked(TempoEsposizione);
			opts[n++].SetChecked(TipoContatto);
			opts[n++].SetChecked(Distanza);
			return opts;
		} // GetGruppiOpzioniDescr
		public override GruppoOpzioniDescr GetOpzioniNome(Type t)
		{
			GruppoOpzioniDescr opts = new GruppoOpzioniDescr();
			// ELivelliContatto goes to the skin object and every other type goes to the inhalation
			// object. If that yields no options, the base class is asked, and the assert flags a
			// type that none of them knows.
			if (t == typeof(CRischioChimicoCutaneo.ELivelliContatto))
			{
				// The tipoContatto belongs to the risk cutaneo.
				opts = m_rischioCutaneo.GetOpzioniNome(t);
			}
			else
			{
				opts = m_rischioInalazione.GetOpzioniNome(t);
			}
			if (opts.Opzioni.Count == 0)
			{
				opts = base.GetOpzioniNome(t);
			}
			System.Diagnostics.Trace.Assert(opts.Opzioni.Count > 0);
			return opts;
		} // GetOpzioniNome
		public override List<DeterminazioneDescr> GetDeterminazioni()
		{
			List<DeterminazioneDescr> dets = new List<DeterminazioneDescr>();
			// Builds three tables: Einal, Ecute, and then P, Rinal, Rcute and Rcum. Each Nomi
			// array is paired by position with its Valori array, so both must keep the same length
			// and order.
			dets.Add(new DeterminazioneDescr(
				"Determinazione dell’indice di esposizione E|inal|"
				));
			dets[0].Nomi = new string[] { "Determinazione dell’esposizione (E|inal|)" };
			dets[0].Valori = new decimal?[] { m_rischioInalazione.FattoreEsposizione };
			//
			dets.Add(new DeterminazioneDescr(
				"Determinazione dell’indice di esposizione E|cute|"
				));
			dets[1].Nomi = new string[] { "Determinazione dell’esposizione (E|cute|)" };
			dets[1].Valori = new decimal?[] { m_rischioCutaneo.FattoreEsposizione };
			//
			dets.Add(new DeterminazioneDescr(
				"Determinazione dell’indice di rischio R o rischio cumulativo R|cum|"
				));
			dets[2].Nomi = new string[] {
				"Valore dell’indice di pericolosità (P)",
				"Determinazione del rischio da esposizione (R|inal|)",
				"Determinazione del rischio da esposizione (R|cute|)",
				"Determinazione del rischio da esposizione (R|cum|)"
				};
			dets[2].Valori = new decimal?[] { IndicePericolosita, Rinal, Rcute, ValutazioneRischio };
			//
			return dets;
		} // GetDeterminazioni
		// ================================================================= serialization
		public CRischioChimicoCumulativo(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext ctxt)
		{
			int fileVersion;
			SerializationReader reader = SerializationReader.GetReader(info, this, out fileVersion);

			// Only version 1 is read, matching Version.
			if (fileVersion == 1)
			{
				GetBaseDataFromReader(reader);
				ModalitaUso = reader.ReadString();
				Sostanza = reader.ReadObject() as CSostanza;
				// The substance is read before the inner objects, so it can be assigned into each
				// of them right after it is read.
				m_rischioCutaneo = reader.ReadObject() as CRischioChimicoCutaneo;
				m_rischioCutaneo.Sostanza = this.Sostanza;
				m_rischioInalazione = reader.ReadObject() as CRischioChimicoInalazione;
				m_rischioInalazione.Sostanza = this.Sostanza;
			} // if
		} // CRischioChimicoCumulativo
		public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// The write order must mirror the reading constructor: base data, ModalitaUso,
			// Sostanza, the skin object, then the inhalation object.
			SerializationWriter data = SerializationWriter.GetWriter(this);
			SetBaseDataToWriter(data);
			data.Write(ModalitaUso);
			data.WriteObject(Sostanza);
			data.WriteObject(m_rischioCutaneo);
			data.WriteObject(m_rischioInalazione);
			data.AddToInfo(info);
		} // GetObjectData
		public override int Version
		{
			get
			{
				return 1; // belongs to the class itself.
			} // get
		} // Version
		public override string DefaultName
		{
			get
			{
				// Uses the title as the default name.
				return Titolo;
			}
		} // DefaultName
	} // CRischioChimicoCumulativo
} // namespace DvrDesign.Core.DomainDB
