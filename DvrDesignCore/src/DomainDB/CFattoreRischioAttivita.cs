/*
 * Holds a general risk factor tied to an activity. It adds a label for its elements (NomeElementi)
 * and a list of equipment sub-factors. Sub-factors can be filtered by sector and then sorted by
 * that sector, and the list reports whether any of them is locked. Serialization version 1 writes
 * the base data followed by NomeElementi, and the deserializing constructor reads them back in
 * that order. Clone builds a fresh instance and fills it through CopyFrom, which also copies
 * NomeElementi.
 */
using System;
using System.Collections.Generic;

using DMSoft.ObjectRepository.Interf;

/*
 * Questa classe rappresenta sul database un fattore di rischio generale, ad esempio
 * "Rischio incendio", associato ad un attività vera e propria.
*/
namespace DvrDesign.Core.DomainDB
{
    [Serializable]
    public class CFattoreRischioAttivita : CFattoreRischio
    {
        //-------------------------------------------------------------
        public CFattoreRischioAttivita() : base()
        {
        }
        public CFattoreRischioAttivita(string codice, string titolo, ECategoriaFattoreRischio categoria)
            : base(codice, titolo, categoria)
        { }

        public CFattoreRischioAttivita(string codice, string titolo, ECategoriaFattoreRischio categoria, string titoloRischio)
            : this(codice, titolo, categoria)
        {
            // Creates one risk with the given title, links it back to this factor and adds it to
            // the inherited Rischi list.
            CRischio r = new CRischio();
            r.Titolo = titoloRischio;
            r.FattoreRischio = this;
            base.Rischi.Add(r);
        }

        #region **** Serializzazione ****

        //-------------------------------------------------------------
        public CFattoreRischioAttivita(System.Runtime.Serialization.SerializationInfo info,
            System.Runtime.Serialization.StreamingContext ctxt)
        {
            int version;
            // Only version 1 is read: base data first, then NomeElementi, matching GetObjectData.
            SerializationReader sr = SerializationReader.GetReader(info, this, out version);
            if (version == 1)
            {
                GetBaseDataFromReader(sr);
                // Goes through the setter, so a stored empty value leaves the initial empty
                // string.
                NomeElementi = sr.ReadString();
            }

        }
        //-------------------------------------------------------------
        public override void GetObjectData(System.Runtime.Serialization.SerializationInfo info,
                System.Runtime.Serialization.StreamingContext context)
        {
            SerializationWriter sw = SerializationWriter.GetWriter(this);
            SetBaseDataToWriter(sw);
            sw.Write(NomeElementi);
            sw.AddToInfo(info);
        }

        //-------------------------------------------------------------
        ///<summary>Versione serializzazione</summary>
        public override int Version
        {
            get { return 1; }
        }

        //-------------------------------------------------------------
        public override string DefaultName
        {
            get { return base.Titolo; }
        }
        #endregion

        //-------------------------------------------------------------
        private string m_nomeElementi = "";

        //-------------------------------------------------------------
        public string NomeElementi
        {
            set {
                // Null or empty input is ignored. Once set, the value cannot be cleared back to
                // empty through this property.
                if(!string.IsNullOrEmpty(value))
                    m_nomeElementi = value; 
            }
            get { return m_nomeElementi; }
        }
        //-------------------------------------------------------------
        public bool ExistsLockedSubFattore
        {
            get
            {
                // True as soon as any sub-factor is locked. An empty list gives false.
                foreach (CFattoreRischioAttivitaAttrezzatura subf in ListaSubFattori)
                    if (subf.IsLocked)
                        return true;
                return false;
            }
        }
        //-------------------------------------------------------------
        private IList<CFattoreRischioAttivitaAttrezzatura> m_lista = new List<CFattoreRischioAttivitaAttrezzatura>();

        //-------------------------------------------------------------
        public IList<CFattoreRischioAttivitaAttrezzatura> ListaSubFattori
        {
            get { return m_lista; }
            set { m_lista = value; }
        }
        //-------------------------------------------------------------
        public IList<CFattoreRischioAttivitaAttrezzatura> GetListaSubFattoriDiSettore(CSettore settore)
        {
            // Keeps the sub-factors linked to the sector, in list order, then lets the sector sort
            // them.
            List<CFattoreRischioAttivitaAttrezzatura> result = new List<CFattoreRischioAttivitaAttrezzatura>() ;
            foreach (CFattoreRischioAttivitaAttrezzatura f in this.ListaSubFattori)
            {
                if (f.CollegatoAlSettore(settore))
                    result.Add(f);
            }
            // Called even when nothing matched, so settore must not be null.
            settore.SortFattori(result);
            return result;
        }

        //-------------------------------------------------------------
        public override void CopyFrom(CFattoreRischio f, bool deepCopy)
        {
            base.CopyFrom(f, deepCopy);
            // The source must be a CFattoreRischioAttivita, or the as cast yields null and reading
            // NomeElementi throws. An empty source value leaves this object's value unchanged
            // because of the setter.
            NomeElementi = (f as CFattoreRischioAttivita).NomeElementi;
        }
        //-------------------------------------------------------------
        public override CFattoreRischio Clone(bool deepCopy)
        {
            // The copy starts from a new empty instance, so deepCopy only affects what CopyFrom
            // copies.
            CFattoreRischio copy = new CFattoreRischioAttivita();
            copy.CopyFrom(this, deepCopy);
            return copy;
        }
    }
}
