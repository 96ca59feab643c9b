using System;
using System.Runtime.Serialization;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.DomainDB
{
    /// <summary>
    /// Rappresenta il periodo di validità di un documento
    /// </summary>
    [Serializable]
    public class CPeriodicita : IStoreableObject
    {
        #region Attributi
        /// <summary>
        /// Unità di misura della periodicità
        /// </summary>
		private EPeriodicitaUM m_um;

        /// <summary>
        /// Numero di unità di misura
        /// </summary>
		private int m_num;
        #endregion

        #region Construct
        public CPeriodicita()
        {
			// An undefined period always has Num 1.
			m_um = EPeriodicitaUM.indefinita;
			m_num = 1;
        }
        /// <summary>
        /// Costruisce la nuova istanza.
        /// </summary>
        /// <param name="um">Unità di misura della periodicità</param>
        /// <param name="num">Numero di unità della periodicità</param>
        public CPeriodicita(EPeriodicitaUM um, int num)
        {
            // Zero is replaced by 1; negative numbers are kept as they are.
            if (num == 0)
                num = 1;
            // An undefined unit forces Num to 1 whatever was passed, so undefined periods hash the
            // same.
            if (um == EPeriodicitaUM.indefinita)
                num = 1;
            this.UM = um;
            this.Num = num;
        }
        #endregion

        #region Properità
        /// <summary>
        /// Ottiene o imposta l'unità di misura della periodicità.
        /// </summary>
		public EPeriodicitaUM UM
		{
			get { return m_um; }
			set { m_um = value; }
		}

        /// <summary>
        /// Ottiene o imposta il numero di unità di misura della periodicità.
        /// </summary>
		public int Num
		{
			get { return m_num; }
			// Repeats the zero rule for direct assignments and for deserialization.
			set { m_num = (value==0 ? 1 : value); }
		}
        /// <summary>
        /// Indica se la periodicità non è definita.
        /// </summary>
        public bool Indefinita
        {
            get { return this.UM == EPeriodicitaUM.indefinita; }
        }

        /// <summary>
        /// Esprime il valore in forma testuale.
        /// </summary>
        /// <returns>Forma testuale della periodicità.</returns>
		public string GetAsString()
		{
			string res = "non definita";
			// Undefined, or any value not listed here, falls back to "non definita".
			switch(this.UM)
			{
				case EPeriodicitaUM.giorno:
                    res =  "giorni: " + this.Num;
					break;
				case EPeriodicitaUM.settimana:
                    res ="settimane: " + this.Num;
					break;
				case EPeriodicitaUM.mese:
                    res = "mesi: " + this.Num;
					break;
				case EPeriodicitaUM.anno:
                    res = "anni: " + this.Num;
					break;
			}
			return res;
		}
        #endregion

        #region Sovrascrittura
        public override bool Equals(object obj)
        {
            // Equal unit and number make equal periods, in line with GetHashCode.
            CPeriodicita p = obj as CPeriodicita;
            return p != null && p.UM == this.UM && p.Num == this.Num;
        }

        public override int GetHashCode()
        {
            // Based on unit and number, so equal periods give equal hashes.
            return (this.GetType().FullName + "|" + this.UM + "|" + this.Num).GetHashCode();
        }
        #endregion

        #region ICloneable Members
        /// <summary>
        /// Restituisce un nuovo oggetto CPeriodicita identico a questo.
        /// </summary>
        /// <returns>Nuovo oggetto.</returns>
        public object Copy()
        {
            // Goes through the normalizing constructor, so an undefined copy always has Num 1 even
            // if Num was changed directly.
            return new CPeriodicita(this.UM, this.Num);
        }
        #endregion

        #region IStoreableObject Members
        /// <summary>
        /// Costruce un oggetto scorrendo le informazioni in un oggeto info.
        /// </summary>
        /// <param name="info">Oggetto che serve da archivio per la deserializzazione dell'oggetto.</param>
        /// <param name="ctxt">Indica il contesto della deserializzazione.</param>
        public CPeriodicita(SerializationInfo info, StreamingContext ctxt)
        {
            int version;
            SerializationReader reader = SerializationReader.GetReader(info, this, out version);

            if (version == 1)
            {
                // The unit is stored as uint; this must match the cast in GetObjectData.
                this.UM = (EPeriodicitaUM)reader.ReadUInt32();
                this.Num = reader.ReadInt32();
            }
        }

        /// <summary>
        /// ferisce l'oggetto all'oggetto specificato per la serializzazione.
        /// </summary>
        /// <param name="info">Oggetto che serve da archivio per la serializzazione dell'oggetto.</param>
        /// <param name="context">Indica il contenuto della serializzazione.</param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter writer = SerializationWriter.GetWriter(this);

            // Unit first, then number; the reading constructor expects this order.
            writer.Write((uint)this.UM);
            writer.Write(this.Num);

            writer.AddToInfo(info);
        }

        /// <summary>
        /// Escrive il nome dell'oggetto.
        /// </summary>
        public string DefaultName
        {
            get { return "Periodicità"; }
        }
        #endregion

        #region Versioning
        /// <summary>
        /// Indica la versione dell'implementazione della serializzazione
        /// </summary>
        public int Version
        {
            get { return 1; }
        }
        #endregion
    }
}
