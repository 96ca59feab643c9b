/*
 * Tree nodes for the risk-factor database view, each wrapping a risk factor together with the
 * sector it is shown under. The title always comes from the factor, so the title setters discard
 * their value. Each icon is taken from a newly created document node of the matching kind. The
 * composite subclass wraps grouped activity factors and differs in its icon and, through the type
 * name, in its hash.
 */
using System.Drawing;
using DvrDesign.Core.Domain;
using System.Diagnostics;

namespace DvrDesign.Core.DomainDB
{
    public class DbFattoreRischio : DbNodoBase 
    {
        private CFattoreRischio m_fattore;
        private CSettore m_settore;

        public DbFattoreRischio(CSettore settore, CFattoreRischio fr):
            base( fr.Titolo)
        {
            m_fattore = fr;
            Settore = settore;
        }

        public override Image Image16
        {
            get 
            {
                // Non-activity factors get the department-factor icon, with a separate icon for
                // factors kept only on the database side (OnDbOnlyMPP); activity factors get the
                // activity-factor icon.
                if (!IsPerAttivita)
                {
                    if (Fattore.OnDbOnlyMPP) return new CDvrRepartoFattoreRischio().ImgSoloMPP16;

                    return new CDvrRepartoFattoreRischio().Image16;
                }
                return new CDvrAttivitaFattoreRischio().Image16;
            }
        }
        public CFattoreRischio Fattore
        {
            get { return m_fattore; }
        }

        public override string Titolo
        {
            get
            {
                 
                    return Fattore.Titolo;
            }
            // Assignments are ignored; the title follows Fattore.Titolo.
            set
            {
            }
        }
        public bool IsPerAttivita
        {
            // Chemical factors count as per-activity too, so they also get the activity icon in
            // Image16.
            get { return Fattore is CFattoreRischioAttivita || Fattore is CFattoreRischioChimico; }
        }
        
        public CSettore Settore
        {
            get { return m_settore; }
            set { m_settore = value; }
        }
        public override int GetHashCode()
        {
            // Factor "Rumore" with ID 12 under sector ID 3 hashes "<type>|Rumore|3|12"; with no
            // sector the middle part is empty.
            return (this.GetType().FullName + "|" +
                Fattore.Titolo + "|" +
                (Settore == null ? "" : Settore.ID.ToString()) + "|" + 
                Fattore.ID).GetHashCode();
        }
        public override bool CanDelete
        {
            get { return true;}
        }
    }
    public class DbFattoreRischioComposto : DbFattoreRischio
    {
        public DbFattoreRischioComposto(CSettore settore, CFattoreRischioAttivita fr):
            base(settore, fr)
        {
            // Trace.Assert reports a factor that is not a group.
            Trace.Assert(fr.IsGroup);
        }

        public override Image Image16
        {
            get
            {
                return new CDvrAttivitaFattoreRischioComposto().Image16;
            }
        }
        public override string Titolo
        {
            get
            {
                return Fattore.Titolo;

            }
            set
            {
            }
        }
        
        /// <summary>
        /// Same formula as the base, but GetType().FullName differs, so a composite node hashes
        /// differently from a plain node for the same factor.
        /// </summary>
        public override int GetHashCode()
        {
            return (this.GetType().FullName + "|" +
                Fattore.Titolo + "|" +
                (Settore == null ? "" : Settore.ID.ToString()) + "|" +
                Fattore.ID).GetHashCode();
        }
    }
}
