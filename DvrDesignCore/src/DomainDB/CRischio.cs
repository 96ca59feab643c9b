/*
 * Holds one risk entry of the domain database: its descriptive text, the evaluation selected by
 * TipoValutazione, and child lists of protective equipment, training, preventive measures and
 * measure-program entries, each pointing back to its owning risk. GetValutazione picks the
 * evaluation object that ValutazioneAsString renders. CoreAsString folds the title, flags,
 * evaluation and sorted child texts into one string, so IsTheSame can compare two risks regardless
 * of child order. Clone fills a new risk through CopyTo, while serialization writes and reads the
 * same fields in one fixed sequence under version 1. The link methods keep this risk's SettoriLink
 * and each sector's RischiLink in step, and the share members track editing, publication and a
 * linked revision through ShareState and IdLinkedElement.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DvrDesign.Core.Domain.ProgMisure;
using DMSoft.ObjectRepository.Interf;
using System.Diagnostics;
using System.Runtime.Serialization;
using System.Drawing;

namespace DvrDesign.Core.DomainDB
{  
    [Serializable]
    public class CRischio : CRischioBase, IStoreableObject, ISerializable, IShareableObject
    {

        public CRischio()
        {}

        /// <summary>
        /// Picks the evaluation by TipoValutazione. PxD and elencoVoci return the stored instances,
        /// so callers work on the risk's own data. rimandoFattoreSalute builds a fresh
        /// CValRischiRefSalute on every call and keeps nothing. _undef or any other value yields
        /// null, which ValutazioneAsString shows as four dashes.
        /// </summary>
        public override CValRischioBase GetValutazione()
        {
            if (TipoValutazione == ETipoValutazioneRischio._undef)
                return null;
            if (TipoValutazione == ETipoValutazioneRischio.PxD)
                return ValRischioPxD;
            else if (TipoValutazione == ETipoValutazioneRischio.elencoVoci)
                return ValRischioElenco;
            else if (TipoValutazione == ETipoValutazioneRischio.rimandoFattoreSalute)
                return new CValRischiRefSalute();   
            return null;
        }
        #region prop

        private string m_quando;
        public string Quando
        {
            get { return m_quando; }
            set { m_quando = value; }
        }
       
        private string m_dove;
        public string Dove
        {
            get { return m_dove; }
            set { m_dove = value; }
        }

        private Boolean m_doveQuandoPresente;
        public Boolean DoveQuandoPresente
        {
            get { return m_doveQuandoPresente; }
            set { m_doveQuandoPresente = value; }
        }
             
        private IList<CMisurePrevProt> m_misurePrevProt = new List<CMisurePrevProt>();
        public IList<CMisurePrevProt> MisurePrevProt
        {
            get { return m_misurePrevProt; }
            set { m_misurePrevProt = value; }
        }

        /// <summary>
        /// Returns true at the first measure whose Periodicita is not Indefinita; an empty
        /// MisurePrevProt list gives false.
        /// </summary>
        public Boolean EsisteMPPConPeriodicita
        {
            get {
                foreach (CMisurePrevProt mpp in MisurePrevProt)
                    if(!mpp.Periodicita.Indefinita)
                        return true;
                return false;
            }
        }

        /// <summary>
        /// This flag is stored apart from the list and is not derived from whether
        /// VociProgrammaMisure has items; CopyTo and the reader carry it over separately.
        /// </summary>
        private bool m_hasVociProgrammaMisure;
        private IList<CVoceProgrammaMisure> m_vociProgrammaMisure = new List<CVoceProgrammaMisure>();
        public IList<CVoceProgrammaMisure> VociProgrammaMisure
        {
            get { return m_vociProgrammaMisure; }
            set { m_vociProgrammaMisure = value; }
        }

        public bool HasVociProgrammaMisure
        {
            get { return m_hasVociProgrammaMisure; }
            set { m_hasVociProgrammaMisure = value; }
        }

        /// <summary>
        /// Both evaluation objects start as new instances, so a freshly built risk has both
        /// whichever TipoValutazione is chosen later.
        /// </summary>
        private CValRischioPxD m_valRischioPxD = new CValRischioPxD();
        public CValRischioPxD ValRischioPxD
        {
            get { return m_valRischioPxD; }
            set { m_valRischioPxD = value; }
        }

        private CValRischioElenco m_valRischioElenco = new CValRischioElenco();
        public CValRischioElenco ValRischioElenco
        {
            get { return m_valRischioElenco; }
            set { m_valRischioElenco = value; }
        }

        private string m_valutazioneNota;
        public string ValutazioneNota
        {
            get { return m_valutazioneNota; }
            set { m_valutazioneNota = value; }
        }

        private bool m_consideraPerGestanti;
        public bool ConsideraPerGestanti
        {
            get { return m_consideraPerGestanti; }
            set { m_consideraPerGestanti = value; }
        }

        private bool m_consideraPerDiffGenere;
        public bool ConsideraPerDiffGenere
        {
            get { return m_consideraPerDiffGenere; }
            set { m_consideraPerDiffGenere = value; }
        }

        private bool m_consideraPerDiffEta;
        public bool ConsideraPerDiffEta
        {
            get { return m_consideraPerDiffEta; }
            set { m_consideraPerDiffEta = value; }
        }

        private bool m_consideraPerStranieri;
        public bool ConsideraPerStranieri
        {
            get { return m_consideraPerStranieri; }
            set { m_consideraPerStranieri = value; }
        }

        /// <summary>
        /// A null evaluation gives "----". This text also feeds CoreAsString, so IsTheSame treats
        /// two risks as equal only if their evaluations render the same string, ignoring case.
        /// </summary>
        public string ValutazioneAsString
        {
            get
            {
                CValRischioBase valutazione = GetValutazione();
                if (valutazione == null)
                    return "----";
                return valutazione.GetAsString();
            }
        }

        #endregion prop
        /// <summary>
        /// The hash depends only on the concrete type name and ID. For example, a CRischio with ID
        /// 42 hashes the text "DvrDesign.Core.DomainDB.CRischio|42", so separately loaded instances
        /// of the same record hash alike. Changing ID after the object is placed in a hashed
        /// collection leaves it under the old hash.
        /// </summary>
        public override int GetHashCode()
        {
            return string.Concat(this.GetType().FullName, "|", this.ID).GetHashCode();
        }
        #region Clone

        /// <summary>
        /// The result is always a plain CRischio filled by CopyTo; the method is virtual so
        /// subclasses can supply their own copy.
        /// </summary>
        public virtual CRischio Clone()
        {
            CRischio nuovoRischio = new CRischio();
            CopyTo(nuovoRischio);
            return nuovoRischio;
        }

        /// <summary>
        /// Child collections are rebuilt with their back-reference set to the copy, and the
        /// evaluation objects are copied, so editing the copy leaves the source unchanged.
        /// </summary>
        private void CopyTo(CRischio nuovoRischio)
        {
            nuovoRischio.Descrizione = Descrizione;
            foreach (CDpiRischio dpir in DPIList)
            {
                // Each equipment link is rebuilt rather than shared. The Dpi stays the same
                // reference, while Periodicita is copied so schedule changes on the copy stay
                // local.
                CDpiRischio ndpir = new CDpiRischio();
                ndpir.Rischio = nuovoRischio;
                ndpir.Dpi = dpir.Dpi;
                ndpir.Periodicita = dpir.Periodicita.Copy() as CPeriodicita;
                ndpir.Quando = dpir.Quando;
                nuovoRischio.DPIList.Add(ndpir);
            }
            foreach (CFormazioneRischio fr in Formazioni)
            {

                // Rischio is reassigned so the cloned training points at the copy, whatever Clone
                // left there.
                CFormazioneRischio nfr = fr.Clone();
                nfr.Rischio = nuovoRischio;
                nuovoRischio.Formazioni.Add(nfr);
            }
            nuovoRischio.Primario = Primario;
            nuovoRischio.SorveglianzaSanitaria = SorveglianzaSanitaria;
            nuovoRischio.Titolo = Titolo;
            nuovoRischio.ConsideraPerGestanti = ConsideraPerGestanti;
            nuovoRischio.TipoValutazione = TipoValutazione;
            nuovoRischio.Dove = Dove;
            nuovoRischio.DoveQuandoPresente = DoveQuandoPresente;
            nuovoRischio.Revisione = Revisione;

            foreach(CMisurePrevProt mpp in m_misurePrevProt)
            {
                // The copy constructor duplicates the measure, then its back-reference is moved to
                // the new risk.
                CMisurePrevProt mppClone = new CMisurePrevProt(mpp);
                mppClone.Rischio = nuovoRischio;
                nuovoRischio.MisurePrevProt.Add(mppClone);
            }
            foreach (CVoceProgrammaMisure vocePM in VociProgrammaMisure)
            {
                CVoceProgrammaMisure clone = new CVoceProgrammaMisure(vocePM);
                // IdRischio is cleared so the copied program entries are not tied to the source
                // risk's ID; GetBaseDataFromReader assigns it again from ID when a risk is loaded.
                clone.IdRischio = null;
                nuovoRischio.VociProgrammaMisure.Add(clone);
            }
            nuovoRischio.HasVociProgrammaMisure = HasVociProgrammaMisure;
            nuovoRischio.Quando = Quando;
            // New evaluation objects are built so that editing the copy's evaluations does not
            // alter the source. The list evaluation is rebuilt from just its category and item.
            nuovoRischio.ValRischioPxD = new CValRischioPxD(ValRischioPxD);
            nuovoRischio.ValutazioneNota = ValutazioneNota;
            nuovoRischio.ValRischioElenco = new CValRischioElenco(ValRischioElenco.ValutazioneCategoria, ValRischioElenco.ValutazioneVoce);
        }

        #endregion
        
        //aggiungo la possibilità di distinguere graficamente i rischi primari dai secondari

        public System.Drawing.Image Image16
        {
            // Non-primary risks get the secondary 16-pixel icon, primary ones the primary icon.
            get {
                if (!Primario)
                    return NodeImages.DbRischio_secondario_16;
                return NodeImages.DbRischio_primario_16;
            }
        }

        #region ISerialize

        /// <summary>
        /// The reader reports the stored version, and only version 1 is read. Any other version
        /// leaves the fields declared here at their initializer values, such as the empty lists and
        /// new evaluation objects.
        /// </summary>
        public CRischio(SerializationInfo info, StreamingContext ctxt)
        {
            Int32 version;
            SerializationReader sr = SerializationReader.GetReader(info, this, out version);
            switch (version)
            {
                case 1:
                    GetBaseDataFromReader(sr);
                    break;
            }
        }
                
        /// <summary>
        /// Write order in SetBaseDataToWriter must match read order in GetBaseDataFromReader
        /// exactly; add new fields at the end together with a version bump.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter sw = SerializationWriter.GetWriter(this);
            SetBaseDataToWriter(sw);
            sw.AddToInfo(info);
        }
       
        /// <summary>
        /// The serialization constructor only has a case for version 1.
        /// </summary>
        public virtual Int32 Version
        {
            get { return 1; }
        }

        public virtual String DefaultName
        {
            get { return Titolo; }
        }

        /// <summary>
        /// Each child list is followed by a loop that sets every item's back-reference to the
        /// object being built. Program entries receive ID as it stands at this point of
        /// construction.
        /// </summary>
        protected void GetBaseDataFromReader(SerializationReader sr)
        {
            Titolo = sr.ReadString();
            Descrizione = sr.ReadString();
            Primario = sr.ReadBoolean();
            Quando = sr.ReadString();
            Dove = sr.ReadString();
            DoveQuandoPresente = sr.ReadBoolean();
            SorveglianzaSanitaria = (ESorveglianzaSanitaria)sr.ReadInt32();
            TipoValutazione = (ETipoValutazioneRischio)sr.ReadInt32();
            // The as casts turn an object of an unexpected type into null instead of throwing, so
            // either evaluation can end up null after a read.
            ValRischioPxD = sr.ReadObject() as CValRischioPxD;
            ValRischioElenco = sr.ReadObject() as CValRischioElenco;
            Posizione = sr.ReadInt32();
            ConsideraPerGestanti = sr.ReadBoolean();
            ConsideraPerDiffEta = sr.ReadBoolean();
            ConsideraPerDiffGenere = sr.ReadBoolean();
            ConsideraPerStranieri = sr.ReadBoolean();
            ValutazioneNota = sr.ReadString();
            DPIList = sr.ReadList<CDpiRischio>();
            foreach (CDpiRischio dpir in DPIList)
                dpir.Rischio = this;

            Formazioni = sr.ReadList<CFormazioneRischio>();
            foreach (CFormazioneRischio fr in Formazioni)
                fr.Rischio = this;
            
            MisurePrevProt = sr.ReadList<CMisurePrevProt>();
            foreach (CMisurePrevProt mpp in MisurePrevProt)
                mpp.Rischio = this;
            
            HasVociProgrammaMisure = sr.ReadBoolean();
            VociProgrammaMisure = sr.ReadList<CVoceProgrammaMisure>();
            foreach (CVoceProgrammaMisure vocePM in VociProgrammaMisure)
                vocePM.IdRischio = ID;
            
        }

        /// <summary>
        /// Enums are written as ints so the reader can cast them back. The asserts report a null
        /// child list before it reaches the writer.
        /// </summary>
        protected void SetBaseDataToWriter(SerializationWriter sw)
        {
            sw.Write(Titolo);
            sw.Write(Descrizione);
            sw.Write(Primario);
            sw.Write(Quando);
            sw.Write(Dove);
            sw.Write(DoveQuandoPresente);
            sw.Write((int)SorveglianzaSanitaria);
            sw.Write((int)TipoValutazione);
            sw.WriteObject(ValRischioPxD);
            sw.WriteObject(ValRischioElenco);
            sw.Write(Posizione);
            sw.Write(ConsideraPerGestanti);
            sw.Write(ConsideraPerDiffEta);
            sw.Write(ConsideraPerDiffGenere);
            sw.Write(ConsideraPerStranieri);
            sw.Write(ValutazioneNota);
            Trace.Assert(DPIList != null);
            sw.Write(DPIList);
            Trace.Assert(Formazioni != null);
            sw.Write(Formazioni);
            Trace.Assert(MisurePrevProt != null);
            sw.Write(MisurePrevProt);
            sw.Write(HasVociProgrammaMisure);
            sw.Write(VociProgrammaMisure);
        }

        #endregion

        #region Funzioni di link col settore

        /// <summary>
        /// Repeated calls for an already linked sector do nothing. Otherwise one CRischioLink is
        /// added to both the sector's RischiLink and this risk's SettoriLink, keeping the two lists
        /// in step.
        /// </summary>
        public void AddSettoreLink(CSettore settore)
        {
            if (IsLinkedToSettore(settore))
                return;
            CRischioLink rischioLink = new CRischioLink(settore, this);
            settore.RischiLink.Add(rischioLink);
            SettoriLink.Add(rischioLink);
        }

        //Totogliere il rischio dal settore
        public void RemoveSettoreLink(CSettore settore)
        {
            //rimuovo prima il link dalla lista nel settore, altrimenti non trova
            //il rimando a cui togliere il rischio
            foreach (CRischioLink link in SettoriLink)
                if (link.Settore.ID == settore.ID)
                {
                    // Sectors are matched by ID rather than by reference, so another instance of
                    // the same sector still matches. The loop ends right after removal, so
                    // enumeration does not continue over the changed SettoriLink.
                    settore.RemoveRischioLink(this);
                    SettoriLink.Remove(link);
                    break;
                }
        }

        //elimino tutti è return la lista dei settori prima di eliminare
        public List<CSettore> RemoveAllSettoriLink()
        {
            // Sectors are collected in link order before each link is removed, so the caller
            // learns which sectors lost this risk.
            List<CSettore> retVal = new List<CSettore>();
            //devo duplicare lista per togliere elementi mentre itero
            List<CRischioLink> settoriLinkClone = new List<CRischioLink>(SettoriLink); 
            foreach (CRischioLink link in settoriLinkClone)
            {
                retVal.Add(link.Settore);
                RemoveSettoreLink(link.Settore);
            }
            return retVal;
        }

        #endregion

        #region proprietà di share e funzioni

        /// <summary>
        /// A validating user may always delete. Anyone else may delete only when the state is not
        /// published, validating or validated; for example, editing gives true and published gives
        /// false.
        /// </summary>
        public bool Eliminabile(bool isUtenteValidatore)
        {
            if (isUtenteValidatore)
                return true;
            return (this.ShareState != EShareState.published &&
            this.ShareState != EShareState.validating &&
            this.ShareState != EShareState.validated);
        }

        EShareState m_shareState;
        public EShareState ShareState
        {
            get { return m_shareState; }
            set { m_shareState = value; }
        }

        private int? m_userOwner;
        public int? UserOwner
        {
            get { return m_userOwner; }
            set { m_userOwner = value; }
        }

        private IList<ShareStateHistory> m_statesList = new List<ShareStateHistory>();
        public IList<ShareStateHistory> StatesList
        {
            get { return m_statesList; }
            set { m_statesList = value; }
        }

        /// <summary>
        /// Records who took the risk into editing and when, in local time; a null idUser clears the
        /// owner.
        /// </summary>
        public void ShareSetEditing(int? idUser)
        {
            this.UserOwner = idUser;
            this.ShareState = DomainDB.EShareState.editing;
            this.DataEditing = DateTime.Now;
        }

        /// <summary>
        /// Publishing clears IdLinkedElement, so HasNewRevInEdit reads false right after
        /// publication until a new link is set.
        /// </summary>
        public void ShareSetPublished()
        {
            this.ShareState = DomainDB.EShareState.published;
            this.DataPublished = DateTime.Now;
            this.IdLinkedElement = null;
        }

        /// <summary>
        /// Data dell'ultimo stato editing
        /// </summary>
        private DateTime? m_dataEditing = null;
        public DateTime? DataEditing
        {
            get { return m_dataEditing; }
            set { m_dataEditing = value; }
        }
       
        /// <summary>
        /// Data in cui stato pubblicato l'elemento
        /// </summary>
        private DateTime? m_dataPublished = null;
        public DateTime? DataPublished
        {
            get { return m_dataPublished; }
            set { m_dataPublished = value; }
        }

        private int m_revisione;
        public int Revisione
        {
            get { return m_revisione; }
            set { m_revisione = value; }
        }

        /// <summary>
        /// Se l'oggetto è publicato, segnala il fatto che ne esiste una versione in editing
        /// </summary>
        public bool HasNewRevInEdit
        {
            // IdLinkedElement means different things depending on state. On a published risk it
            // marks a revision being edited; in any other state HasPublishedRev reads it as an
            // existing published revision.
            get {
                if (ShareState != EShareState.published)
                    return false;
                return IdLinkedElement.HasValue;
            }
        }

        /// <summary>
        /// Indica se esiste una revisione pubblicata di questo oggetto. Se esistesse la proprietà
        /// IdLinkedElement conterrebbe ID della revisione publicata.
        /// Usata quando l'utente crea una revisione, prima di creare questa rev controlla se ne esiste già una.... 
        /// nel caso viene indicato. (non ci dovrebbe servire)
        /// </summary>
        public bool HasPublishedRev
        {
            get {
                // This mirrors HasNewRevInEdit: the same field counts only when the risk is not
                // published.
                if (ShareState == DomainDB.EShareState.published)
                    return false;
                return IdLinkedElement.HasValue;
            }
        }

        private int? m_idLinkedRevRischio = null;
        public int? IdLinkedElement
        {
            get { return m_idLinkedRevRischio; }
            set { m_idLinkedRevRischio = value; }
        }

        /// <summary>
        /// Compares content, not identity. The assert expects the other risk to be null or a
        /// different record, and null gives false. Then the risk factor IDs must match, the titles
        /// must match ignoring case, and the trimmed descriptions must match ignoring case. Finally
        /// the whole CoreAsString text is compared, also ignoring case.
        /// </summary>
        public bool IsTheSame(CRischio rischio)
        {
            Trace.Assert(rischio == null || this.ID != rischio.ID);
            if (rischio == null)
                return false;

            if (rischio.FattoreRischio.ID != this.FattoreRischio.ID)
                return false;
            if (0 != string.Compare(Titolo, rischio.Titolo, true))
                return false;

            if (0 != string.Compare(Trim(Descrizione), Trim(rischio.Descrizione), true))
                return false;

            if (0 != string.Compare(rischio.CoreAsString(), this.CoreAsString(), true))
                return false;

            return true;
        }
        #region Funzioni private

        /// <summary>
        /// Null and empty strings pass through unchanged so missing values can be trimmed;
        /// string.Compare treats two nulls as equal.
        /// </summary>
        private string Trim(string s)
        {
            if (string.IsNullOrEmpty(s))
                return s;
            return s.Trim();
        }

        /// <summary>
        /// Builds a canonical text of the risk's content for IsTheSame. The four flags are appended
        /// with no separators and share a line with the evaluation; for example, True, False,
        /// False, True and "----" give "TrueFalseFalseTrue----". Measures, equipment types and
        /// training contents are each sorted before being appended, so the same items in a
        /// different order produce the same text.
        /// </summary>
        private string CoreAsString()
        {
            List<string> lst = new List<string>();
            StringBuilder sb = new StringBuilder();
            sb.AppendLine("titolo:" + Trim(this.Titolo));
            sb.AppendLine("descr:" + Trim(this.Descrizione));
            sb.Append(ConsideraPerGestanti);
            sb.Append(ConsideraPerDiffEta);
            sb.Append(ConsideraPerDiffGenere);
            sb.Append(ConsideraPerStranieri);
            sb.AppendLine(this.ValutazioneAsString);
            sb.AppendLine(Trim(this.Dove));
            sb.AppendLine(Trim(Quando));

            lst.Clear();
            foreach (CMisurePrevProt mpp in MisurePrevProt)
                lst.Add(Trim(mpp.Descrizione) + System.Environment.NewLine +
                    mpp.PeriodicitaAsString);
            lst.Sort();
            foreach (string s in lst)
                sb.AppendLine(s);

            lst.Clear();
            foreach (CDpiRischio dpir in DPIList)
                lst.Add(Trim(dpir.Dpi.Tipologia));
            lst.Sort();
            foreach (string s in lst)
                sb.AppendLine(s);

            lst.Clear();
            foreach (CFormazioneRischio form in this.Formazioni)
                lst.Add(Trim(form.Formazione.Contenuti));
            lst.Sort();
            foreach (string s in lst)
                sb.AppendLine(s);

            // Surveillance is written as its integer value, so renumbering the enum changes this
            // text but renaming a member does not.
            sb.AppendLine("sorv.san.:" + (int)this.SorveglianzaSanitaria);
            return sb.ToString();
        }

        #endregion

        #endregion
    }
}
