/*
 * Represents a document section that groups attachment nodes. It admits CDvrAllegato as a child
 * type on top of the base types and gathers its attachment children by filtering Nodi. It builds
 * relative links from a folder name derived from its title.
 */
using System;
using System.Collections.Generic;

using ProjectBase.Utils;

using mivatix.ActDoc.Core;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.Domain.Allegati
{
	public class CDvrSezAllegati : CDvrSezione
	{
		#region Costruttori

		public CDvrSezAllegati() { }
		public CDvrSezAllegati(string titolo, int majorNum) : base(titolo, majorNum) { }
		public CDvrSezAllegati(string titolo, int majorNum, int minorNum) : base(titolo, majorNum, minorNum) { }
		public CDvrSezAllegati(string titolo, string descrizione) : base(titolo, descrizione) { }

		#endregion

		/// <summary>
		/// Inizializza il sotto albero dei nodi di default di questo nodo,
		/// se presenti
		/// </summary>
		public override void CreateDefaultSubTree(CActiveDocNode parentNode, IBinManager binMan)
		{
			// No child nodes are created; only the title is set, and that title also fixes the
			// folder name returned by PathAllegato.
			Titolo = "Allegati";
		}

		#region Implementazione di CDvrDesignNode

		public override List<Type> TipiNodiFiglioAmissibili
		{
			get
			{
				// The base list is extended rather than replaced, so the inherited child types
				// stay allowed.
				List<Type> res = base.TipiNodiFiglioAmissibili;
				res.Add(typeof(CDvrAllegato));
				return res;
			}
		}

		#endregion

		#region Public properties

		public List<CDvrAllegato> Allegati
		{
			get
			{
				List<CDvrAllegato> res = new List<CDvrAllegato>();
				// A new list is built on each get, keeping only CDvrAllegato children in node
				// order and skipping other node types.
				foreach (CActiveDocNode node in Nodi)
				{
					if (node is CDvrAllegato)
						res.Add(node as CDvrAllegato);
				}
				return res;
			}
		}

		public string PathAllegato
		{
			get { return FilenameHelperClass.ReplaceInvalidChars(Titolo, '_'); }
		}

		public string LinkAllegato(CDvrAllegato allegato)
		{
			// With the title "Allegati" and NomeFile "doc.pdf", the result is "Allegati/doc.pdf".
			return PathAllegato + '/' + allegato.NomeFile;
		}

		#endregion
	}
}
