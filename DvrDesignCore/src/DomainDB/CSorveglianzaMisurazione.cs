/*
 * A named record with an integer ID, a description and a list of linked CSorvMisurazioneMPP items.
 * The description can be set but never cleared, because empty values are ignored. Lookups in a
 * list match on the description without regard to case. Serialization stores only the description,
 * so the ID and the linked list are not part of the stored data.
 */
using System;
using System.Collections.Generic;
using DMSoft.ObjectRepository.Interf;
using System.Runtime.Serialization;
using ProjectBase.Utils;

namespace DvrDesign.Core.DomainDB
{
    [Serializable]
    public class CSorveglianzaMisurazione : ProjectBase.Utils.DomainObject<int>, IStoreableObject
    {
        private string m_descrizione;

        #region Construct
        public CSorveglianzaMisurazione() { }
        /// <summary>
        /// Costruisce un nuovo oggetto utilizzando le proprietà di un esemplare forito
        /// </summary>
        /// <param name="sample">Esemplare</param>
        public CSorveglianzaMisurazione(CSorveglianzaMisurazione sample)
        {
            // Only the description is copied. SorvMisMpp starts as a new empty list, and the ID is
            // not set here.
            this.Descrizione = sample.Descrizione;
        }
        #endregion

        #region Proprietà
        /// <summary>
        /// Ottiene il codice del dispositivo
        /// </summary>
        public string Codice_
        {
            // The ID is padded to at least four digits: 7 gives "0007", and 12345 stays "12345".
            get { return this.ID.ToString("0000"); }
        }


        /// <summary>
        /// Ottiene e imposta la descrizione del dispositivo
        /// </summary>
        public string Descrizione
        {
            get { return m_descrizione; }
            set
            {
                // Null or empty input is ignored and the earlier value is kept, so a new object's
                // description stays null until a non-empty value is set.
                if (!string.IsNullOrEmpty(value))
                    m_descrizione = value;
            }
        }


        #region SorvMisurazione->1-*->SorvMisMpp
        /// <summary>
        /// Mpp collegati alla sorveglianza fisica/ambientale
        /// </summary>
        private IList<CSorvMisurazioneMPP> m_smMpp = new List<CSorvMisurazioneMPP>();

        /// <summary>
        /// Ottiene e imposta l'elenco degli Mpp collegati alla sorveglianza fisica/ambientale
        /// </summary>
        public IList<CSorvMisurazioneMPP> SorvMisMpp
        {
            get { return m_smMpp; }
            set { m_smMpp = value; }
        }
        #endregion


        #endregion

        #region Sovrascritte
        public override int GetHashCode()
        {
            // The hash comes from the full type name and the ID. Changing the ID while the object
            // sits in a hashed collection breaks lookups there.
            return string.Concat(this.GetType().FullName, "|", this.ID).GetHashCode();
        }
        #endregion

        /// <summary>
        /// Cerca un esemplare presente su una lista
        /// </summary>
        /// <param name="listSM">Lista</param>
        /// <returns>Esemplare trovato</returns>
        public CSorveglianzaMisurazione FindOnList(IList<CSorveglianzaMisurazione> listSM)
        {
            // Returns the first entry whose description equals this one when case is ignored, or
            // null if none does. Two null descriptions count as equal.
            foreach (CSorveglianzaMisurazione sm in listSM)
                if (string.Compare(sm.Descrizione
                    , this.Descrizione, true) == 0)
                    return sm;
            return null;
        }

        #region IStoreableObject Members

        public CSorveglianzaMisurazione(SerializationInfo info, StreamingContext ctxt)
        {
            int version;
            SerializationReader reader = SerializationReader.GetReader(info, this, out version);

            if (version == 1)
            {
                // A null read value keeps the description unset, because the setter ignores it.
                this.Descrizione = reader.ReadObject() as string;
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter writer = SerializationWriter.GetWriter(this);
        
            // DefaultName returns Descrizione, so this single object is the value the constructor
            // reads back.
            writer.WriteObject(this.DefaultName);

            writer.AddToInfo(info);
        }

        public string DefaultName
        {
            get { return this.Descrizione; }
        }

        public int Version
        {
            get { return 1; }
        }

        #endregion
    }
}
