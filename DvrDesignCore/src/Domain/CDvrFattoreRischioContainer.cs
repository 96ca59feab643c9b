/*
 * Abstract risk-factor node that wraps a single CFattoreRischio, a flag confirming that risks are
 * absent, and child document nodes. It persists itself through a version-1 writer and a reader
 * constructor that must handle fields in the same order. Its inspection adds warnings or errors
 * about missing descriptions, unassessed risks and missing measures. It reports whether any alerts
 * were added.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DvrDesign.Core.DomainDB;
using mivatix.ActDoc.Core;
using System.Runtime.Serialization;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.Domain 
{
	/// <summary>
	/// Rappresenta il contenitore vuoto di un fattore di rischio per attività lavorative
	/// </summary>
	public abstract class CDvrFattoreRischioContainer : CDvrFattoreRischio 
	{
		private bool					m_rischiAssenti;
		/// <summary>
		/// Holds zero or one factor, because the Fattore setter clears the list before adding.
		/// </summary>
		private IList<CFattoreRischio>  m_fattore0 = new List<CFattoreRischio>();

		#region Costruttori ---------------------------------------------------

		/// <summary>
		/// Costruttore
		/// </summary>
		public CDvrFattoreRischioContainer() 
			: base() 
		{
		}

		/// <summary>
		/// Costruttore
		/// </summary>
		public CDvrFattoreRischioContainer(CFattoreRischio fattore)
			: base(fattore.Titolo)
		{
			Fattore = fattore;
		}

		/// <summary>
		/// Costruttore per creare un Fattore di rischio AltriRischi con un titolo
		/// personalizzato ...
		/// </summary>
		public CDvrFattoreRischioContainer(string titolo)
			: base(titolo)
		{
		}

		public CDvrFattoreRischioContainer(SerializationInfo info, StreamingContext ctxt) :
			base("") 
		{
			int ver;
			// Only version 1 is restored; any other version leaves an empty title and default
			// fields.
			SerializationReader reader = SerializationReader.GetReader(info, this, out ver);

			if (ver == 1) 
			{
				// The read order (title, RTF, flag, factor, child nodes) must match the write
				// order in GetObjectData.
				Titolo       = reader.ReadString();
				RtfData        = reader.ReadObject() as StringBuilder;
				this.RischiAssenti = reader.ReadBoolean();
				Fattore = reader.ReadObject() as CFattoreRischio;
				Fattore.ItsDvrNode = this;
				// Each restored child gets its Parent reset to this container.
				this.Nodi	   = reader.ReadList<mivatix.ActDoc.Core.CActiveDocNode>();
				foreach (CActiveDocNode node in Nodi)
					node.Parent = this;
			}
		}

		public override void GetObjectData(SerializationInfo info, StreamingContext context) 
		{
			// Changing what is written here requires matching changes in the reading constructor
			// and in Version.
			SerializationWriter writer = SerializationWriter.GetWriter(this);

			writer.Write(Titolo);
			writer.WriteObject(this.RtfData);
			writer.Write(RischiAssenti);
			writer.WriteObject(this.Fattore);
			writer.Write(Nodi);

			writer.AddToInfo(info);
		}

		public override int Version
		{
			get { return 1; }
		}

		public override string DefaultName 
		{
			get { return Titolo; }
		}
		#endregion

		#region Get e Set
		private IList<CFattoreRischio> Fattore0 
		{
			get { return m_fattore0; }
			set { m_fattore0 = value; }
		} 

		public virtual CFattoreRischio Fattore 
		{
			get 
			{ 
				// Returns null when no factor has been assigned.
				if (m_fattore0.Count > 0) return m_fattore0[0];
				return null;
			}
			set 
			{
				// Assigning null clears the list, so Fattore then reads null.
				if (value != null) value.ItsDvrNode = this;
				m_fattore0.Clear();
				if (value != null) m_fattore0.Add(value);
			}
		}

		public bool RischiAssenti
		{
			get {return m_rischiAssenti;}
			set {m_rischiAssenti = value;}
		}


		#endregion

		/// <summary>
		/// Ispezione del nodo
		/// </summary>
		/// <param name="inspector"></param>
		/// <param name="alerts"></param>
		protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
		{
			// The count taken before the checks lets alertOnFolder be true only if this inspection
			// added alerts.
			int numBeforeTest = alerts.Count;

			//***********************************
			// controlliamo che ci sia una descrizione dell fattore di rischio
			// o che venga confermata l'eventuale assenza dei rischi ...

			if (string.IsNullOrEmpty(Fattore.Descrizione)) 
			{
				// A missing description is only a warning when absence of risks is confirmed,
				// otherwise an error.
				if (RischiAssenti)
					alerts.Add(new CAlert (EAlertCodes.Warning, "Descrizione non inserita",
						this, "La descrizione del fattore di rischio risulta non specificata." + Environment.NewLine +
						"E' convieniente indicare esplicitamente sulla descrizione del fattore l'assenza dei rischi."));
				else
					alerts.Add(new CAlert (EAlertCodes.Error, "Descrizione non inserita",
						this, "La descrizione del fattore di rischio risulta non specificata."));
			}

			// ------------------------------------------
			// non sono stati inseriti rischi e non si è indicarto che i rischi sono assenti
			if (this.RischiAssenti == false && this.Fattore.Rischi.Count == 0)
			{
				// nessun rischio inerente il fattore di rischio
				alerts.Add(new CAlert (EAlertCodes.Warning, "Nessun rischio valutato nel Fattore di rischio [" + Fattore.Titolo + "]",
					this, "Il fattore di rischio non presenta rischi valutati." + Environment.NewLine +
					"Per confermare l'assenza dei rischi indicarlo esplicitamente sullo stesso fattore di rischio."));
			}

			// ------------------------------------------
			// controlliamo che i rischi contenuti nel fattore di rischio se riportati nel DVR siano descritti
			// in modo adeguato ...
			CValRischioBase val;
			string msg;
			foreach (CRischio rischio in this.Fattore.Rischi)
			{
				val = rischio.GetValutazione();
				msg = "";
				// Each problem is prefixed with '|'; for example a missing description plus no
				// measures gives "|La descrizione...|Al rischio...".
				if (val == null || val.NonDefinita)
				{
					msg = "|Il rischio non è stato valutato." + Environment.NewLine +
						"Si consiglia di specificare il tipo valutazione (PxD o altro) e di indicarne il valore.";
				}
				if (string.IsNullOrEmpty(rischio.Descrizione))
				{
					msg += "|La descrizione non è stata inserita." + Environment.NewLine +
						"Si consiglia di inserire la descrizione che comparirà nella stampa del DVR.";
				}
				if (rischio.MisurePrevProt.Count == 0)
				{
					msg += "|Al rischio non è associata alcuna misura di prevenzione e protezione.";
				}
				// The health-surveillance check is skipped for CDvrRepartoFattoreRischio nodes.
				if (!(this is CDvrRepartoFattoreRischio))
					// validazione effettuata solo per sorg.di.rischio ...
					if (rischio.SorveglianzaSanitaria == ESorveglianzaSanitaria.incerto)
					{
						msg += "|Non è stata specificata l'opportunità o meno della sorveglianza sanitaria.";
					}
				if (!string.IsNullOrEmpty(msg))
				{
					// Outer '|' are trimmed and the inner ones become line breaks, so each problem
					// sits on its own line.
					msg = msg.Trim('|').Replace("|", Environment.NewLine);
					alerts.Add (new CAlert (EAlertCodes.Warning, rischio.Titolo, this,
						string.Format(
						"Il rischio [{0}] non risulta adeguatamente descritto per la stampa del DVR." + Environment.NewLine + msg,
						rischio.Titolo)));
				}
			}
			alertOnFolder = numBeforeTest < alerts.Count;
		}
	}
}
