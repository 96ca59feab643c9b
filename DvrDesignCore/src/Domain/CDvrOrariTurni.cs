/*
 * Holds the working hours per activity for a document node, as a list of named entries matched to
 * activities by name. A text property converts the list to and from a string, trying a compact
 * format first and otherwise falling back to a general deserializer. Two methods align the list
 * with the current activities: one builds a separate list in activity order, the other appends
 * missing entries to the stored list. Inspection raises a level-1 alert when the list is empty.
 */
using System.Collections.Generic;
using mivatix.ActDoc.Core;
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain
{
    /// <summary>
    /// Classe per gli orari e i turni di lavoro delle attività
    /// </summary>
	public class CDvrOrariTurni : CDvrParRtf
    {
        public CDvrOrariTurni() : base("")
        {
        }

        public CDvrOrariTurni(string titolo) : base(titolo)
        {
        }

		private IList<CAttivitaOrario> m_orari = new List<CAttivitaOrario>();
		public IList<CAttivitaOrario> Orari {
			get {
				return m_orari;
			}
			set {
                // Walks backwards so RemoveAt does not shift entries not yet visited; entries with
                // a null or empty name are removed from the caller's list itself, and that same
                // list becomes the stored one.
                for (int i = value.Count-1; i >= 0; i--)
                {
                    CAttivitaOrario orario = value[i];
                    if (string.IsNullOrEmpty(orario.Nome))
                    {
                        value.RemoveAt(i);
                    }
                }
                m_orari = value;
			}
		}
		protected string OrariData {
			get {
				FastSimpleStringSerialization serialiser = new FastSimpleStringSerialization();
				return serialiser.Serialize<CAttivitaOrario>(this.Orari);
			}
			set {
				// Null or empty text leaves the current list unchanged; writing the field directly
				// skips the unnamed-entry filter of the Orari setter.
				if(!string.IsNullOrEmpty(value))
				{
					FastSimpleStringSerialization serialiser = new FastSimpleStringSerialization();
					if(serialiser.SupportedFormat(value))
					{
						m_orari = serialiser.DeSerialize<CAttivitaOrario>(value);
					}
					else
					{
						// Text the compact serializer does not recognise is handed to CSerializer
						// as a list.
						m_orari = CSerializer.Deserialize<List<CAttivitaOrario>>(value);
						return;
					}
				}
			}
		}
		/// <summary>
		/// One entry per activity, in activity order; stored entries are reused as the same
		/// objects, missing ones are new and not added to Orari, and stored entries matching no
		/// activity are left out. Example: stored {A, C}, activities [A, B] gives [stored A, new
		/// B].
		/// </summary>
		public IList<CAttivitaOrario> CalcolaAttivitaAllineate(IList<CAttivitaLav> attivitaDvr)
		{
			List<CAttivitaOrario> listaRisu = new List<CAttivitaOrario>();
			foreach(CAttivitaLav attDvr in attivitaDvr)
			{
				CAttivitaOrario ao = GetOrario(attDvr);
				if(ao == null)
				{
					ao = new CAttivitaOrario(attDvr.Nome);
				}
				listaRisu.Add(ao);
			}
			return listaRisu;
		}
		private CAttivitaOrario GetOrario(CAttivitaLav attivita)
		{
			// Returns the first stored entry that Same matches against a temporary item carrying
			// only the activity name, or null.
			foreach(CAttivitaOrario ao in this.m_orari)
			{
				if (ao.Same(new CDvr.CVoceElenco { Nome=attivita.Nome}))
				{ return ao; }
			}
			return null; 
		}
		/// <summary>
		/// Unlike CalcolaAttivitaAllineate, this appends missing entries to the stored list and
		/// keeps entries with no matching activity; it returns the stored list itself.
		/// </summary>
		public IList<CAttivitaOrario> AggiungiAttivitaMancanti(IList<CAttivitaLav> attivitaDvr) 
		{
			foreach (CAttivitaLav attDvr in attivitaDvr)
			{
				CAttivitaOrario ao = GetOrario(attDvr);
				if (ao == null) 
				{
					ao = new CAttivitaOrario(attDvr.Nome);
					Orari.Add(ao);
				}
			}
			return this.Orari;
		}

        public static System.Drawing.Image SmallImage
        {
            get { return CActiveDocNode.GetImage(typeof(CDvrOrariTurni), EImageFormat.img16); }
        }

        public static string ClassDescr
        {
            get { return "orari e turni di lavoro"; }
        }
		protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
		{
            // Alerts are attached to this node only, and an empty list is the only case reported.
            alertOnFolder = false;
            if (this.Orari.Count == 0) 
            {
                alerts.Add(new CAlert(EAlertCodes.AlertLevel1, "Orario e turni di lavoro non specificati.", this, "L'orario ed i turni di lavoro risultano non specificati."));
            }
        }

        public class CAttivitaOrario : CDvr.CVoceElenco
        {
			public string Orario { get; set; }

			public CAttivitaOrario() {}

			public CAttivitaOrario(string nome) : base(nome) {}
		}
    }
}
