using System;
using System.Runtime.Serialization;
using DMSoft.ObjectRepository.Interf;
using ProjectBase.Utils;

namespace DvrDesign.Core.DomainDB
{
   /*
    * Classe CFormazioneRischio
    */
    /// <summary>
    /// La classe CFormazioneRischio implementa l'oggetto che rappresenta le informazioni
    /// legate alla formazione di un rischio definito nella sezione C.
    /// </summary>
    [Serializable]
    public class CFormazioneRischio : DomainObject<int>, IStoreableObject, ISerializable
    {
        /*
         * Dichiarazioni
         */
        #region Dichiarazioni

        private bool m_primario = false;

        /// <summary>
        /// The risk is not serialized or copied by Clone; the owner must set it again.
        /// </summary>
        private CRischio m_rischio;
        private CFormazione m_formazione;
        private string m_appoggioRiepilogo;
        private string m_tipologia = "";
        private CPeriodicita m_periodicita = new CPeriodicita();

        #endregion

        public CFormazioneRischio()
        { }

        public CFormazioneRischio Clone()
        {
            // Clone shares the same CFormazione but copies the periodicity, and leaves the risk
            // and ID unset.
            CFormazioneRischio l=new CFormazioneRischio();
            l.m_primario = m_primario;
            l.m_tipologia = m_tipologia;
            // Throws if the periodicity was set to null.
            l.Periodicita=m_periodicita.Copy() as CPeriodicita;
            l.m_formazione = m_formazione;
            return l;        
        }

        public string RifLegs
        {
            get { if (Formazione != null) return Formazione.RifLegs; return ""; }
        }

        /// <summary>
        /// Indica se l'aggiornamento è principale.
        /// </summary>
        public bool Primario
        {
            get { return m_primario; }
            set { m_primario = value; }
        }

        /// <summary>
        /// Restituisce gli argomenti degli aggiornamenti di formazione.
        /// </summary>
        public string Contenuti
        {
            get { if (Formazione != null) return Formazione.Contenuti; return ""; }
        }
        /// <summary>
        /// Restituisce gli argomenti troncati degli aggiornamenti di formazione.
        /// </summary>
        public string ContenutiTruncated
        {
            get { if (Formazione != null) return Formazione.ContenutiTruncated; return ""; }
        }

        /// <summary>
        /// Restituisce il tipo di rischio associato all'aggiornamento di formazione.
        /// </summary>
        public CRischio Rischio
        {
            get { return m_rischio; }
            set { m_rischio = value; }
        }      

        /// <summary>
        /// Restituisce la periodicità dell'aggiornamento formazione del rischio.
        /// </summary>
        public CPeriodicita Periodicita
        {
            get { return m_periodicita; }
            set { m_periodicita = value; }
        }

        /// <summary>
        /// (Shortcut) Restituisce l'unità di tempo relativa alla periodicità della formazione (Periodicita.UM).
        /// </summary>
        public EPeriodicitaUM PeriodicitaUM
        {
            // A null periodicity reads as undefined with a count of 0, and writes to it are
            // ignored.
            get { if (m_periodicita == null) return EPeriodicitaUM.indefinita; return m_periodicita.UM; }
            set { if (m_periodicita != null) m_periodicita.UM = value;  }
        }

        /// <summary>
        /// (Shortcut) Restituisce l'intervallo  di tempo relativa alla periodicità della formazione (Periodicita.Num).
        /// </summary>
        public int PeriodicitaNum
        {
            get { if (m_periodicita == null) return 0; return m_periodicita.Num; }
            set { if (m_periodicita != null) m_periodicita.Num = value; }
        }
        /// <summary>
        /// Restituisce il tipo di formazione legata all'aggiornamento del rischio.
        /// </summary>
        public string Tipologia
        {
            get { return m_tipologia; }
            set { m_tipologia = value; }
        }

        /// <summary>
        /// Restituisce la formazione associata al rischio.
        /// </summary>
        public CFormazione Formazione
        {
            get { return m_formazione; }
            set { m_formazione = value; }
        }

        /// <summary>
        /// Campo di appoggio per la gestione della sezione riepilogativa.
        /// </summary>
        public string AppoggioRiepilogo
        {
            get { return m_appoggioRiepilogo; }
            set { m_appoggioRiepilogo = value; }
        }

        /// <summary>
        /// Calcola il codice di hash associato all'istanza specificata.
        /// </summary>
        /// <returns>Valore di hash da utilizzare in una hash-table.</returns>
        public override int GetHashCode()
        {
            // The hash depends on ID, so it changes when the object gets its persisted ID.
            return (this.GetType().FullName + "|" + ID).GetHashCode();
        }

        /// <summary>
        /// Inizializza i dati quando vengono estratti da un oggetto "de-serializzato"
        /// </summary>
        /// <param name="info">Dati della serializzazione</param>
        /// <param name="ctxt">Contesto dello stream</param>
        public CFormazioneRischio(SerializationInfo info, StreamingContext ctxt)
        {
            int lVersione;
            SerializationReader sr = SerializationReader.GetReader(info, this, out lVersione);
            if (lVersione == 1)
            {
                Tipologia = sr.ReadString();
                Primario = sr.ReadBoolean();
                Periodicita = sr.ReadObject() as CPeriodicita;
                // Fields are read in the same order GetObjectData writes them.
                Formazione = sr.ReadObject() as CFormazione;

                // Adesso associamo il puntatore indietro della formazione
                if (Formazione != null)
                    Formazione.FormazioneRischi.Add(this);
            }            
        }

        /// <summary>
        /// Metodo eseguito per costruire il campo State del campo info.
        /// </summary>
        /// <param name="info">Oggetto in cui vengono inseriti i dati di stato.</param>
        /// <param name="context">Struttura che descrive lo stream dove venè rappresentat l'oggetto serializzato.</param>        
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter sw = SerializationWriter.GetWriter(this);
            sw.Write(Tipologia);
            sw.Write(Primario);
            sw.WriteObject(Periodicita);
            // The risk is not written; it is expected to be set again after loading.
            sw.WriteObject(Formazione);            
            sw.AddToInfo(info);
        }

        public string DefaultName
        {
            get { return "Formazione"; }
        }

        public int Version
        {
            get { return 1; }
        }
    }
}
