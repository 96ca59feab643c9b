/*
 * Holds the risk factor for one piece of equipment inside an activity, adding equipment name,
 * model and maker to the base risk-factor data. Serialization writes these three strings after the
 * base data, and the reading constructor must take them back in that same order. The owner
 * activity is set by the two-argument constructor or the FattoreOwner property, and it is not part
 * of the written data. Validato reads that owner, and Clone and both CopyFrom overloads rebuild
 * images and risks as new objects tied to the copy.
 */
using System;
using System.Collections.Generic;

using DMSoft.ObjectRepository.Interf;


namespace DvrDesign.Core.DomainDB
{
    /// <summary>
    /// Risk factor for a piece of equipment used in an activity, with its name, model and maker.
    /// </summary>
    [Serializable]
    public class CFattoreRischioAttivitaAttrezzatura : CFattoreRischio
    {
        //-------------------------------------------------------------
        public CFattoreRischioAttivitaAttrezzatura()
            : base()
        {
        }
        //-------------------------------------------------------------
        public CFattoreRischioAttivitaAttrezzatura(CFattoreRischioAttivita owner, string attrNome)
            : base()
        {
            // Only this object's own owner field is set. Nothing is added to the owner's
            // ListaSubFattori here. The title starts out equal to the equipment name.
            m_attrNome = attrNome;
            m_fattoreOwner = owner;
            this.Titolo = attrNome;
            // New equipment factors are always filed under the safety category.
            this.Categoria = ECategoriaFattoreRischio.sicurezza;
        }


        #region **** Serializzazione ****

        //-------------------------------------------------------------
        public CFattoreRischioAttivitaAttrezzatura(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext ctxt)
            : base(info, ctxt)
        {
            int version;
            SerializationReader sr = SerializationReader.GetReader(info, this, out version);
            // Only version 1 is read; order is base data, name, model, maker, matching the writer.
            if (version == 1)
            {
                GetBaseDataFromReader(sr);
                AttrNome = sr.ReadString();
                AttrModello = sr.ReadString();
                AttrCostruttore = sr.ReadString();
            }
        }
        //-------------------------------------------------------------
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
                System.Runtime.Serialization.StreamingContext context)
        {
            // The owner reference is not written here. A deserialized instance keeps a null
            // FattoreOwner until something assigns it.
            SerializationWriter sw = SerializationWriter.GetWriter(this);
            SetBaseDataToWriter(sw);
            sw.Write(AttrNome);
            sw.Write(AttrModello);
            sw.Write(AttrCostruttore);
            sw.AddToInfo(info);
        }

        //-------------------------------------------------------------
        ///<summary>Versione serializzazione</summary>
        public override int Version
        {
            // The reading constructor accepts only version 1. A new value needs a matching branch
            // there, or older data stops loading.
            get { return 1; }
        }

        //-------------------------------------------------------------
        public override string DefaultName
        {
            // With the two-argument constructor this is the equipment name, because Titolo is set
            // from it.
            get { return base.Titolo; }
        }
        #endregion

        //-------------------------------------------------------------
        private CFattoreRischioAttivita m_fattoreOwner = null;

        //-------------------------------------------------------------
        public CFattoreRischioAttivita FattoreOwner
        {
            // Validato uses this owner. When it is null, only the base validation state counts.
            get { return m_fattoreOwner; }
            set { m_fattoreOwner = value; }
        }
        //-------------------------------------------------------------
        private string m_attrNome;

        //-------------------------------------------------------------
        public string AttrNome
        {
            set { m_attrNome = value; }
            get { return m_attrNome; }
        }
        //-------------------------------------------------------------
        private string m_attrModello;

        //-------------------------------------------------------------
        public string AttrModello
        {
            set { m_attrModello = value; }
            get { return m_attrModello; }
        }

        //-------------------------------------------------------------
        private string m_attrCostruttore;

        //-------------------------------------------------------------
        public string AttrCostruttore
        {
            set { m_attrCostruttore = value; }
            get { return m_attrCostruttore; }
        }
        //-------------------------------------------------------------
        public override bool Validato
        {
            get
            {
                // For example, if base.Validato is false and the owner is locked, the result is
                // true. If there is no owner or the owner is unlocked, the base value is returned
                // unchanged.
                bool val = base.Validato;
                // A locked owning activity makes this sub-factor count as validated whatever its
                // own state.
                if (this.FattoreOwner != null && this.FattoreOwner.IsLocked)
                    val = true;
                return val;
            }
        }


        //-------------------------------------------------------------
        public void CopyFrom(CFattoreRischioAttivitaAttrezzatura attrezzatura)
        {
            // ID and FattoreOwner are not copied, so the target keeps its own identity and owner.
            // A null argument throws at this first access. That is also what happens when the
            // override below passes a factor of another type, because the as-cast yields null.
            this.AttrCostruttore = attrezzatura.AttrCostruttore;
            this.AttrModello = attrezzatura.AttrModello;
            this.AttrNome = attrezzatura.AttrNome;
            this.Categoria = attrezzatura.Categoria;
            this.Descrizione = attrezzatura.Descrizione;
            // Images are rebuilt as new objects pointing to this factor, sharing only the image
            // content with the source.
            this.Immagini = new List<CFattoreRischioImg>();
            foreach (CFattoreRischioImg img in attrezzatura.Immagini)
            {
                CFattoreRischioImg img2 = new CFattoreRischioImg();
                img2.Fattore = this;
                img2.Immagine = img.Immagine;
                img2.Descrizione = img.Descrizione;
                Immagini.Add(img2);
            }
            this.Titolo = attrezzatura.Titolo;
            // Existing risks are dropped before copying, so the result mirrors the source exactly.
            this.Rischi.Clear();
            CRischio cc;
            foreach (CRischio rischio in attrezzatura.Rischi)
            {
                // Each risk is cloned and re-pointed to this factor, so changing a copied risk
                // leaves the source's risk untouched.
                cc = rischio.Clone();
                cc.FattoreRischio = this;
                // Cloned risks get ID zero so they are stored as new rows, not as the source's
                // risks.
                cc.ID = 0;
                this.Rischi.Add(cc);
            }

        }
        //-------------------------------------------------------------
        public override void CopyFrom(CFattoreRischio f, bool deepCopy)
        {
            // The base copy runs first. The typed copy then overwrites title, description,
            // category, images and risks from the same source, so those end up with the typed
            // copy's values.
            base.CopyFrom(f, deepCopy);
            // The type-specific copy always copies risks; a shallow copy then removes them again.
            CopyFrom(f as CFattoreRischioAttivitaAttrezzatura);
            if (!deepCopy)
                this.Rischi.Clear();
        }

        //-------------------------------------------------------------
        public bool IsSimilar(CFattoreRischioAttivitaAttrezzatura fa)
        {
            // Texts are compared ignoring case, and images only by count and pixel size, not by
            // content.
            if (string.Compare(fa.Titolo, this.Titolo, true) != 0)
                return false;
            if (string.Compare(fa.Descrizione, this.Descrizione, true) != 0)
                return false;
            if (string.Compare(fa.AttrCostruttore, this.AttrCostruttore, true) != 0)
                return false;
            if (string.Compare(fa.AttrModello, this.AttrModello, true) != 0)
                return false;
            if (string.Compare(fa.AttrNome, this.AttrNome, true) != 0)
                return false;
            // Images are matched by position. The same pictures in a different order count as
            // similar only if their sizes happen to line up index by index.
            if (fa.Immagini.Count != this.Immagini.Count)
                return false;
            for (int i = 0; i < this.Immagini.Count; i++)
            {
                if (fa.Immagini[i].Immagine.Width != this.Immagini[i].Immagine.Width)
                    return false;
                if (fa.Immagini[i].Immagine.Height != this.Immagini[i].Immagine.Height)
                    return false;
            }
            return true;
        }
        
        //-------------------------------------------------------------
        public override CFattoreRischio Clone(bool deepCopy)
        {
            // Copying goes through the virtual CopyFrom. A clone with deepCopy false therefore
            // ends with an empty risk list but still gets its own copies of the images.
            CFattoreRischioAttivitaAttrezzatura copy = new CFattoreRischioAttivitaAttrezzatura();
            copy.CopyFrom(this, deepCopy);
            return copy;
        }
    }
}
