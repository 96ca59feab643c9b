/*
 * Defines non-deletable folder nodes that group risk factors of one category, split by a flag into
 * activity-level factors (true) and the other family (false). The base class exposes its
 * risk-factor children, decides which clipboard nodes may be pasted and which database nodes may
 * be imported, in both cases by matching the node's category and the activity flag against its
 * own. The safety and health subclasses add serialization: they write the title, the category, the
 * flag and the child list in that order, and their reading constructor restores them only when the
 * stored version is 1. The two subclasses differ only in their image type and description text.
 */
using System;
using mivatix.ActDoc.Core;
using System.Collections.Generic;
using DvrDesign.Core.DomainDB;
using System.Diagnostics;

namespace DvrDesign.Core.Domain
{
    /// <summary>
    /// Radice della tabella dei fattori di rischio specifici riferiti all'azienda oggetto della valutazione
    /// </summary>
    public class CDvrFattoriRischio : CDvrParRtf
    {
        /// <summary>
        /// Leaves the category at the enum's default and the flag false; the subclass reading
        /// constructors chain here implicitly and then set both from the stream.
        /// </summary>
        public CDvrFattoriRischio() {}

        /// <summary>
        /// The flag fixes which family of child factors the folder takes: activity-based when true,
        /// the other family when false, as the paste and database checks below enforce.
        /// </summary>
        public CDvrFattoriRischio(bool isAttivitaLav, ECategoriaFattoreRischio categoriaFattori, string titolo)
            : base(titolo)
        {
            m_categoriaFattori = categoriaFattori;
            m_isAttivitaLav = isAttivitaLav;
        }
        /// <summary>
        /// Elenco dei fattori di rischio oggettivo
        /// </summary>
        public List<CDvrFattoreRischio> FattoriRischio
        {
            get
            {
                // A new list is built on each read, so adding to or removing from the result does
                // not change the children; Nodi entries of other types are skipped.
                List<CDvrFattoreRischio> listaRisu = new List<CDvrFattoreRischio>();
                foreach (CActiveDocNode nodo in this.Nodi)
                {
                    if (nodo is CDvrFattoreRischio)
                    {
                        listaRisu.Add(nodo as CDvrFattoreRischio);
                    }
                }
                return listaRisu;
            }
        }

        private ECategoriaFattoreRischio m_categoriaFattori;
        /// <summary>
        /// Categoria dei fattori di rischio, per ambiente o per attività/mansione
        /// </summary>
        public ECategoriaFattoreRischio CategoriaFattori
        {
            get { return m_categoriaFattori; }
            set { m_categoriaFattori = value; }
        }
        /// <summary>
        /// Indica se si può cancellare o meno la cartella, sempre false per queste cartelle
        /// </summary>
        public override bool CanDelete
        {
            get
            {
                // Always false, so these root folders can never be deleted by the user.
                return false;
            }
        }

        protected override bool _CanPasteFromClipboard(CActiveDocNode nodeOnClipboard)
        {
            // Department factors are accepted only into a folder of the same category whose flag
            // is false; a mismatch is not refused here but falls through to the base rule.
            if (nodeOnClipboard is CDvrRepartoFattoreRischio)
            {
                if ((nodeOnClipboard as CDvrRepartoFattoreRischio).Fattore.Categoria == this.CategoriaFattori && !this.IsAttivitaLav)
                {
                    return true;
                }
            }
            else if (nodeOnClipboard is CDvrAttivitaLavGestanti || nodeOnClipboard is CDvrAttivitaFattoriConnessiGruppi)
            {
                return false;
            }
            else if (nodeOnClipboard is CDvrAttivitaFattoreRischio)
            {
                // Activity factors need the same category and a folder with the flag true, the
                // mirror of the department rule above.
                if ((nodeOnClipboard as CDvrAttivitaFattoreRischio).Fattore.Categoria == this.CategoriaFattori && this.IsAttivitaLav)
                {
                    return true;
                }
            }
            else if (nodeOnClipboard is CDvrAttivitaFattoreRischioComposto && (nodeOnClipboard as CDvrAttivitaFattoreRischioComposto).CategoriaFattori == this.CategoriaFattori && this.IsAttivitaLav)
            {
                return true;
            }
            // Every case not accepted above, except the two refused types, gets the base class's
            // decision.
            return base._CanPasteFromClipboard(nodeOnClipboard);
        }

        public override bool AcceptFromDb(CActiveDocNode dbNodo)
        {
            // The caller must pass a database node; Trace.Assert reports the failure when it does
            // not.
            Trace.Assert(dbNodo is DbNodoBase);

            // Each check returns false at once, so a node is accepted only if it is a risk factor,
            // not an equipment one, of this folder's category and with the same per-activity flag.
            // Example: an activity-level factor of the right category is rejected by a folder
            // whose IsAttivitaLav is false.
            if (!(dbNodo is DbFattoreRischio))
            {
                return false;
            }
            // Equipment risk factors are refused whatever their category or flag.
            if (dbNodo is DbFattoreRischioAttrezzatura)
            {
                return false;
            }

            if ((dbNodo as DbFattoreRischio).Fattore.Categoria != this.CategoriaFattori)
            {
                return false;
            }
            if ((dbNodo as DbFattoreRischio).IsPerAttivita != this.IsAttivitaLav)
            {
                return false;
            }

            return true;
        }

        private bool m_isAttivitaLav;
        /// <summary>
        /// true quando il fattore di rischio è per tutte le attivita lavorative, false altrimenti
        /// </summary>
        public bool IsAttivitaLav
        {
            get { return m_isAttivitaLav; }
            set { m_isAttivitaLav = value; }
        }

		protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
		{
            // Adds no alerts of its own; it only sets the out flag to true.
            alertOnFolder = true; // segnala sempre tutto
        }

    }

    /// <summary>
    /// Radice della tabella dei fattori di rischio specifici riferiti all'azienda oggetto della valutazione
    /// </summary>
    [Serializable()]
    public class CDvrFattoriRischioSicurezza : CDvrFattoriRischio, DMSoft.ObjectRepository.Interf.IStoreableObject, System.Runtime.Serialization.ISerializable
    {
        public CDvrFattoriRischioSicurezza() { }

        /// <summary>
        /// Only forwards to the base constructor; this subclass adds serialization, naming and the
        /// safety description.
        /// </summary>
        public CDvrFattoriRischioSicurezza(bool isAttivitaLav, ECategoriaFattoreRischio categoriaFattori, string titolo) : base(isAttivitaLav, categoriaFattori, titolo) { }

        // serializzazione
        public CDvrFattoriRischioSicurezza(System.Runtime.Serialization.SerializationInfo info,
                                           System.Runtime.Serialization.StreamingContext ctxt)
        {
            int version;
            // The reader returns the version stored with the data. Values are read in the order
            // GetObjectData writes them, and any version other than 1 leaves title, category, flag
            // and children at their defaults.
            DMSoft.ObjectRepository.Interf.SerializationReader r = DMSoft.ObjectRepository.Interf.SerializationReader.GetReader(info, this, out version);

            if (version == 1)
            {
                Titolo = r.ReadString();
                // The category is stored as its integer value, so renumbering the enum changes how
                // saved documents load.
                CategoriaFattori = (ECategoriaFattoreRischio)r.ReadInt32();
                IsAttivitaLav = r.ReadBoolean();
                Nodi = r.ReadList<CActiveDocNode>();
            }
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
                                           System.Runtime.Serialization.StreamingContext context)
        {
            // Writing order must match the reading constructor exactly: title, category as int,
            // flag, children.
            DMSoft.ObjectRepository.Interf.SerializationWriter w = DMSoft.ObjectRepository.Interf.SerializationWriter.GetWriter(this);

            w.Write(this.Titolo);
            w.Write((int)CategoriaFattori);
            w.Write(IsAttivitaLav);
            w.Write<CActiveDocNode>(Nodi);

            // The collected values go into info only after all four have been written.
            w.AddToInfo(info);
        }

        public override string DefaultName
        {
            // The display name is the folder title.
            get { return this.Titolo; }
        }

        public override int Version
        {
            get
            {
                // The reading constructor only handles version 1, so this value and that check
                // must change together.
                return 1; // attenzione
            }
        }

        public static System.Drawing.Image SmallImage
        {
            // Small image looked up by this exact type, so each subclass shows its own icon.
            get { return CActiveDocNode.GetImage(typeof(CDvrFattoriRischioSicurezza), EImageFormat.img16); }
        }

        public static string ClassDescr
        {
            // User-facing description of this class.
            get { return "rischi per la sicurezza"; }
        }
    }

    /// <summary>
    /// Radice della tabella dei fattori di rischio specifici riferiti all'azienda oggetto della valutazione
    /// </summary>
    [Serializable()]
    public class CDvrFattoriRischioSalute : CDvrFattoriRischio, DMSoft.ObjectRepository.Interf.IStoreableObject, System.Runtime.Serialization.ISerializable
    {
        public CDvrFattoriRischioSalute() { }

        /// <summary>
        /// Only forwards to the base constructor; the health class adds the same serialization as
        /// the safety class.
        /// </summary>
        public CDvrFattoriRischioSalute(bool isAttivitaLav, ECategoriaFattoreRischio categoriaFattori, string titolo) : base(isAttivitaLav, categoriaFattori, titolo) { }

        // serializzazione
        public CDvrFattoriRischioSalute(System.Runtime.Serialization.SerializationInfo info,
                                           System.Runtime.Serialization.StreamingContext ctxt)
        {
            int version;
            // Same layout as the safety class: title, category, flag, children, restored only when
            // the stored version is 1.
            DMSoft.ObjectRepository.Interf.SerializationReader r = DMSoft.ObjectRepository.Interf.SerializationReader.GetReader(info, this, out version);

            if (version == 1)
            {
                Titolo = r.ReadString();
                CategoriaFattori = (ECategoriaFattoreRischio)r.ReadInt32();
                IsAttivitaLav = r.ReadBoolean();
                Nodi = r.ReadList<CActiveDocNode>();
            }
        }

        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
                                           System.Runtime.Serialization.StreamingContext context)
        {
            // Writes the four values in the order the constructor above reads them.
            DMSoft.ObjectRepository.Interf.SerializationWriter w = DMSoft.ObjectRepository.Interf.SerializationWriter.GetWriter(this);

            w.Write(this.Titolo);
            w.Write((int)CategoriaFattori);
            w.Write(IsAttivitaLav);
            w.Write<CActiveDocNode>(Nodi);

            w.AddToInfo(info);
        }

        public override string DefaultName
        {
            get { return this.Titolo; }
        }

        public override int Version
        {
            get
            {
                // Paired with the version-1 check in the reading constructor of this class.
                return 1; // attenzione
            }
        }

        public static System.Drawing.Image SmallImage
        {
            // Looked up by this type so it differs from the safety folder's icon.
            get { return CActiveDocNode.GetImage(typeof(CDvrFattoriRischioSalute), EImageFormat.img16); }
        }

        public static string ClassDescr
        {
            get { return "rischi per la salute"; }
        }
    }
}
