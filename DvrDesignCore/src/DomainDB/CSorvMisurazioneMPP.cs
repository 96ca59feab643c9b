/*
 * Links a CMisurePrevProt to a CSorveglianzaMisurazione with a periodicity, and exposes flat
 * read-only values from both. Version 1 serialization stores only the surveillance item and the
 * periodicity. On load the object adds itself to that item's SorvMisMpp, which rebuilds the back
 * link. MisuraPrevProt is not part of the stream.
 */
using System;
using ProjectBase.Utils;
using System.Runtime.Serialization;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.DomainDB
{
    [Serializable]
    public class CSorvMisurazioneMPP : DomainObject<int>, ISerializable, IStoreableObject
    {
        CMisurePrevProt m_mpp;
        public CMisurePrevProt MisuraPrevProt
        {
            get { return m_mpp; }
            set { m_mpp = value; }
        }

        CSorveglianzaMisurazione m_sorvMis;
        public CSorveglianzaMisurazione SorvMis
        {
            get { return m_sorvMis; }
            set { m_sorvMis = value; }
        }
        /// <summary>
        /// Reads through SorvMis, so SorvMis must be set first.
        /// </summary>
        public string SorvMisCodice
        {
            get { return SorvMis.Codice_; }
        }
        public string SorvMisDescr
        {
            get { return SorvMis.Descrizione; }
        }

        CPeriodicita m_periodicita = new CPeriodicita();
        public CPeriodicita Periodicita
        {
            get { return m_periodicita; }
            set { m_periodicita = value; }
        }
        public EPeriodicitaUM PeriodicitaUM
        {
            get { return Periodicita.UM; }
        }
        public int PeriodicitaNum
        {
            get { return Periodicita.Num; }
        }


        public CSorvMisurazioneMPP() { }
        public CSorvMisurazioneMPP(CSorveglianzaMisurazione sm) { m_sorvMis = sm; }
        /// <summary>
        /// Shares the surveillance item reference and copies the periodicity values into this
        /// object's own CPeriodicita. MisuraPrevProt is left unset.
        /// </summary>
        public CSorvMisurazioneMPP(CSorvMisurazioneMPP sample)
        {
            this.SorvMis = sample.SorvMis;
            this.Periodicita.UM = sample.Periodicita.UM;
            this.Periodicita.Num = sample.Periodicita.Num;
        }

        public override int GetHashCode()
        {
            // Needs both MisuraPrevProt and SorvMis to be set.
            return (this.GetType().FullName + "|" + this.MisuraPrevProt.ID + "|" + SorvMis.ID).GetHashCode();
        }

        #region serializzazione
        public CSorvMisurazioneMPP(SerializationInfo info, StreamingContext ctxt)
        {
            int VersionID;
            SerializationReader sr = SerializationReader.GetReader(info, this, out VersionID);
            // Only version 1 is read. For any other version the object keeps no SorvMis and its
            // default periodicity.
            if (VersionID == 1)
            {
                // carico la voce di sorveglianza
                SorvMis = sr.ReadObject() as CSorveglianzaMisurazione;
                SorvMis.SorvMisMpp.Add(this);
                
                // legge periodicità
                Periodicita = sr.ReadObject() as CPeriodicita;
            }
        }
        /// <summary>
        /// Writes the item and then the periodicity, the same order the reading constructor
        /// expects.
        /// </summary>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter writer = SerializationWriter.GetWriter(this);

            // scrive voce di sorveglianza
            writer.WriteObject(SorvMis);

            // scrive periodicità
            writer.WriteObject(Periodicita);

            writer.AddToInfo(info);
        }
        #endregion

        #region Istanziabile
        public string DefaultName
        {
            get { return ""; }
        }
        public int Version
        {
            get { return 1; }
        }
        #endregion
    }
}
