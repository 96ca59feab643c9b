using System;
using System.Collections.Generic;
using mivatix.ActDoc.Core;
using DvrDesign.Core.Domain.VRI;
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain 
{
	public class CDvrSezione : CActiveDocNode, IParContainer
	{
		private int m_majorNum;
		private int? m_minorNum;
		/// <summary>
		/// A new section starts at revision 0 dated on the day it is created.
		/// </summary>
		private CRevisioneSez m_revisioneCorrente = new CRevisioneSez(0, DateTime.Today);
		private IList<CRevisioneSezStoriche> m_revisioniPrecedenti = new List<CRevisioneSezStoriche>();

		public CDvrSezione()
			: base("", "")
		{
		}

		public CDvrSezione(string titolo, int majorNum)
			: base(titolo) 
		{
			MajorNum = majorNum;
			MinorNum = null;
			DescrizioneNodo = "Nodo che rappresenta una sezione.";
		}

		public CDvrSezione(string titolo, int majorNum, int minorNum)
			: base(titolo) 
		{
			MajorNum = majorNum;
			MinorNum = minorNum;
			DescrizioneNodo = "Nodo che rappresenta una sezione.";
		}

		public CDvrSezione(string titolo, string descrizione)
			: base(titolo) 
		{
			// This constructor leaves MajorNum at 0 and MinorNum null, so Number yields "00".
			DescrizioneNodo = "Nodo che rappresenta un capitolo.\r\n" + descrizione;
		}

		#region Ispezionabile -----------------------------------------------

		public override bool Inspectable 
		{
			get { return true; }
		}
		#endregion

		#region Get e Set ---------------------------------------------------

		/// <summary>
		/// Corrisponde alla revisione alla quale
		/// corrisponde il nodo sezione ...
		/// NB: In fase di importazione ha 
		/// il significato di revisione 
		/// corrente ...
		/// </summary>
		public CRevisioneSez RevisioneCorrente {
			get {return m_revisioneCorrente;}
			set {m_revisioneCorrente = value;}
		}

		public string RevisioneCorrenteData {
			get 
			{
				// FastSimpleStringSerialization nasce da esigenze 
				// di refactoring su nuovi formati di salvataggio stringhe...

				FastSimpleStringSerialization fastSer = new FastSimpleStringSerialization();
				// ci vuole una lista ... se no (dato che si serializza direttamente l'interfaccia)
				// non viene trovata ...
				List<CRevisioneSez> revisioneList = new  List<CRevisioneSez>(1);
				revisioneList.Add (m_revisioneCorrente);
				// The single revision is wrapped in a one-element list for the serializer; the
				// setter expects the same shape.
				return fastSer.Serialize (revisioneList);
			}
			set 
			{
				if (!string.IsNullOrEmpty(value)) 
				{
					FastSimpleStringSerialization fastSer = new FastSimpleStringSerialization();
					if (fastSer.SupportedFormat(value)) 
					{
						// ci vuole una lista ... se no (dato che si serializza direttamente l'interfaccia)
						// non viene trovata ...
						List<CRevisioneSez> revisioneList = fastSer.DeSerialize<CRevisioneSez>(value);
						// Results of any other length are ignored and the current revision is
						// kept.
						if (revisioneList.Count == 1) 
						{
							m_revisioneCorrente =	revisioneList[0];
						}
					}
					else 
					{
						// vecchio formato soap ...
						m_revisioneCorrente = CSerializer.Deserialize<CRevisioneSez> (value);
					}
				}
				
			}
		}

		public string RevNum
		{
			get {return RevisioneCorrente.RevNumAsString; }
		}

		public DateTime RevData 
		{
			get { return RevisioneCorrente.Data;}
		}

		public void RiapriRevisione() 
		{
			RevisioneCorrente.Data = DateTime.Today;
			RevisioneCorrente.Stato = EStatoRevisione.aperta;
		}

		public void ChiudiRevisione() 
		{
			RevisioneCorrente.Data = DateTime.Today;
			RevisioneCorrente.Stato = EStatoRevisione.chiusa;
		}

		public CRevisioneSez RevisioneSuccessiva() 
		{
			// Only builds the next revision; the current one is left unchanged until
			// NuovaRevisione copies it in.
			return new CRevisioneSez (RevisioneCorrente.RevNumber + 1, DateTime.Today);
		}

		public void NuovaRevisione(CRevisioneSez r) 
		{
			// Fields are copied into the existing object rather than replacing it, and the
			// revision is reopened.
			RevisioneCorrente.Data		= r.Data;
			RevisioneCorrente.RevNumber = r.RevNumber;
			RevisioneCorrente.Stato	    = EStatoRevisione.aperta;
		}

		public bool RevisioneChiusa 
		{
			get { return ( this.RevisioneCorrente.Stato == EStatoRevisione.chiusa);}
		}

		public IList<CRevisioneSezStoriche> RevisioniPrecedenti 
		{
			get { return m_revisioniPrecedenti; }
			set { m_revisioniPrecedenti = value; }
		}

		public string Number 
		{
			get 
			{
				string tmp; 
				// Major is zero-padded to two digits, minor is not: 3 and 8 give "03.8", 3 and
				// null give "03".
				tmp = this.MajorNum.ToString("00");
				if (this.MinorNum != null) 
					tmp = tmp + "." + this.MinorNum.ToString();
				return tmp;
			}
		}
		/// <summary>
		/// Indice del capitolo
		/// </summary>
		public int MajorNum 
		{
			get { return m_majorNum; }
			set { m_majorNum = value; }
		}

		/// <summary>
		/// indice del paragrafo
		/// </summary>
		public int? MinorNum 
		{
			get { return m_minorNum; }
			set { m_minorNum = value; }
		}

		public string BookMarkArea 
		{
			get 
			{
				return "bk_sez" + this.ID;
			}
		}


		public override bool IsReadOnly 
		{
			get 
			{
				if (base.IsReadOnly) return true;
				// A closed revision makes the section read-only; TipiNodiFiglioAmissibili then
				// offers no child types.
				return this.RevisioneCorrente.Stato == EStatoRevisione.chiusa;
			}
		}

		public virtual void CreateDefaultSubTree (CActiveDocNode parentNode, IBinManager binMan)
		{
			Titolo = "Nuova sezione...";
		}

		/// <summary>
		/// Indica se la sezione deve essere generata obbligatoriamente
		/// o meno.
		/// true se la sezione è obbligatoria
		/// false se la sezione non è obbligatoria
		/// <remarks>
		/// Indirizza tutti i casi, sono state implementate alcune sezioni
		/// con proprietà foward per maggiore chiarezza del codice.
		/// </remarks>
		/// </summary>
		public virtual bool Obbligatoria 
		{
			get {return false;}
		}

		public override System.Collections.Generic.List<Type> TipiNodiFiglioAmissibili 
		{
			get 
			{
				if (this.IsReadOnly)
					return new List<Type>();
				else
				{
					return base.TipiNodiFiglioAmissibili;
				}
			}
		}

		/// <summary>
		/// Revisioni delle revisioni da riportare nel
		/// quadro delle revisioni per questa sezioni.
		/// Tali revisioni sono quelle successive alle
		/// revisioni archiviate (RevisioniPrecedenti).
		/// Contiene una copia della revisione corrente
		/// codificata per il quadro delle revisioni.
		/// </summary>
		public List<CRevisioneSez> RevisioniDaRiportare 
		{
			get 
			{
				List<CRevisioneSez> l = new List<CRevisioneSez> ();
				
				// aggiungiamo le revisioni archiviate in ordine
				foreach (CRevisioneSezStoriche rev in this.RevisioniPrecedenti)
					if (rev.RevNumber < this.RevisioneCorrente.RevNumber) l.Add(rev);
				
				// aggiungiamo la revisione corrente...
				l.Add(RevisioneCorrente);
				return l;
			}
		}

		public List<CRevisioneSezStoriche> RevisioniPrecedentiAttuali 
		{
			get 
			{
				List<CRevisioneSezStoriche> l = new List<CRevisioneSezStoriche> ();
				
				// aggiungiamo le revisioni archiviate in ordine
				foreach (CRevisioneSezStoriche rev in this.RevisioniPrecedenti)
					if (rev.RevNumber <= this.RevisioneCorrente.RevNumber) l.Add(rev);
				
				return l;
			}
		}

		/// <summary>
		/// Archive della revisione per mantenene la storia ...
		/// 
		/// Non sono prese in considerazione le sezioni con 
		/// revisione aperta ... mentre per quelle chiuse si aggiorna
		/// lo storico delle revisioni precedenti ...
		/// </summary>
		/// <returns>true se la memorizzazione è avvenuta con successo false nel caso contrario</returns>
		public bool ArchiveRevisione(out CRevisioneSezStoriche newRevSez)
		{
			newRevSez = null;
			// Open revisions are never archived; the method returns false and newRevSez stays
			// null.
			if (!this.RevisioneChiusa) return false;

			// controlliamo se la revisione in questione è già memorizzata storicamente ...
			CRevisioneSez revArchTmp = this.FindRevisioneArchiviata(m_revisioneCorrente.RevNumber);

			// flag di ritorno se un dato è cambiato ...
			bool modified = false;
			if (revArchTmp == null) 
			{
				// questa revisione non è ancora registrata si aggiunta la copia della 
				// revisione corrente alla sezione ...
				newRevSez = new CRevisioneSezStoriche(this, this.m_revisioneCorrente);
				this.RevisioniPrecedenti.Add(newRevSez);
				modified = true;
			} 
			else 
			{
				// aggiorniamo la revisione archiviata con i dati storicizzati
				// della revisione corrente.
				modified = revArchTmp.IsDifferent(m_revisioneCorrente);
				if (modified)
					revArchTmp.CopyFrom(m_revisioneCorrente);
			}
			return modified;
		}

		private CRevisioneSez FindRevisioneArchiviata (int number) 
		{
			foreach(CRevisioneSez rev in m_revisioniPrecedenti) 
			{
				if (rev.RevNumber == number) return rev;
			}
			return null;
		}
		#endregion

		/// <summary>
		/// Ispezione del nodo
		/// </summary>
		/// <param name="inspector"></param>
		/// <param name="alerts"></param>
		protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
		{
			alertOnFolder = true;
		}

		/// <summary>
		/// Controlla che la sezione successiva sia contigua alla precedente
		/// </summary>
		/// <param name="sezionePrec"></param>
		/// <returns></returns>
		public bool NumerazioneContigua (CDvrSezione sezionePrec) 
		{
			if (sezionePrec == null) 
			{
				// sezione inziale
				// deve essere possibilmente la Sez.01 oppure Sez.01.01
				if (this.m_majorNum <= 1 && (!this.m_minorNum.HasValue || this.m_minorNum <= 1) )
					return true;
				return false;
			}
			else 
			{
				// sezioni successive
				if (this.MajorNum == sezionePrec.MajorNum) 
				{
						
					if (sezionePrec.MinorNum == null)
					{	// si passa per esempio da sez.03 a sez.03.01
						// After an unnumbered section with the same major, only a minor of 1 or
						// less follows.
						return this.MinorNum.HasValue && this.MinorNum <= 1;
					}
					else if (this.MinorNum == sezionePrec.MinorNum + 1)
					{	
						// si passa da sez.03.08 a sez.03.09
						return true;
					}
					
					return false;
				}
				else if (this.MajorNum == sezionePrec.MajorNum + 1) 
				{
					// si passa da SEZ.05.08 a SEZ.06
					if (this.m_minorNum.HasValue && this.m_minorNum > 1 )
						return false;
					return true;
				}
				else 
				{
					// si passa da SEZ.05 a SEZ.07 ...
				}
				return false;
			}
		}

		/// <summary>
		/// Indica se la sezione può essere indicizzata automaticamente
		/// </summary>
		public virtual bool IsIndexHidden 
		{
			get { return false;}
		}
	}
}
