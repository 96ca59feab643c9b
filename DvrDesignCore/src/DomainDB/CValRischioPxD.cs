using System;
using System.Drawing;
using System.Runtime.Serialization;
using DMSoft.ObjectRepository.Interf;


namespace DvrDesign.Core.DomainDB
{
    /// <summary>
    /// La classe CValRischioPxD rappresenta la valutazione del rischio con il metodo P x D dove
    /// P (probabilità) e D (danno) possono essere rappresentati da numeri interi.
    /// La classe implementa le informazioni specifiche del metodo P x D e deriva dalla classe CValRischioBase che
    /// implementa le informazioni comuni a tutti i metodi di calcolo del rischio.
    /// </summary>
    /// <remarks>
    /// In enrambi i campi (P e D) è possibile specificare il "nessun valore" con un valore NULL.
    /// Questo succede quando la valutazione del rischio è in stato di "bozza" e le informazioni non sono complete.
    /// Nel caso della classe CValRischioPxD, il valore complessivo di P o D rimane NULL in questi casi.
    /// </remarks>
    [Serializable]
    public class CValRischioPxD : CValRischioBase, IStoreableObject, ISerializable,IEquatable<CValRischioPxD>
    {
    /*
     * Dichiarazioni
     */
    #region Dichiarazioni
        
        private int? m_valutazioneP = null;   // Valutazione della probabilità
        /// <summary>
        /// Both values stay null while the assessment is a draft.
        /// </summary>
        private int? m_valutazioneD = null;   // Valutazione del Danno

    #endregion


    /*
     * Accesso ai dati
     */
    #region Accesso ai dati

        /// <summary>
        /// Restituisce o imposta la valutazione della probabilità.
        /// </summary>
        public int? ValutazioneP
        {
            get { return m_valutazioneP; }
            set { m_valutazioneP = value; }
        }

        /// <summary>
        /// Restituisce o imposta la valutazione del danno.
        /// </summary>
        public int? ValutazioneD
        {
            get { return m_valutazioneD; }
            set { m_valutazioneD = value; }
        }

        public override string GetAsString()
        {
            if (NonDefinita)
                return "---";
            // A missing factor shows as "---", so a partial rating still shows which half is set.
            string lValStr=(ValutazioneP==null ? "---" : ValutazioneP.ToString())+"x"+
                                               (ValutazioneD==null ? "---" : ValutazioneD.ToString());
            // Example: P=2, D=3 gives "6 (2x3)".
            lValStr = (ValR==null? "---" : ValR.ToString()) + " (" + lValStr + ")";
            return lValStr;            
        }

        #endregion

        /// <summary>
        /// Restituisce il valore di P*D che corrisponde alla valutazione di rischio complessiva.
        /// Il codice ignora se la valutazione è stata eseguita o definita in bozza.
        /// </summary>        
        public int? ValR
        {
            get 
            {
                // R is null unless both factors are set; example P=3, D=4 gives 12.
                if (ValutazioneD != null && ValutazioneP != null)
                    return Convert.ToInt32(ValutazioneP) * Convert.ToInt32(ValutazioneD);
               return null; 
            }
        }

        /// <summary>
        /// Restituisce il colore di sfondo e di foreground per la cella che rappresenta il valore di rischio in base al valore di R.
        /// </summary>
        /// <param name="bgColor">Colore di background</param>
        /// <param name="fgColor">Colore di foreground</param>
        public void ValRColor(out Color bgColor, out Color fgColor)
        {
            int? lR = ValR;
            fgColor = Color.Black;
            // An undefined R gets a dark gray cell with white text so it stands apart from any
            // rated level.
            if (lR == null)
            {
                bgColor = Color.DarkGray;
                fgColor = Color.White;
                return;
            }
            // The thresholds are checked in ascending order, so each branch covers the range above
            // the previous one: up to 1 white, 2-3 green, 4-8 yellow, 9 and above red.
            if (lR <= 1)
            {
                bgColor = Color.White;
                return;
            }
            if (lR <= 3)
            {
                bgColor = Color.FromArgb(0, 255, 0);
                return;
            }
            if (lR <= 8)
            {
                bgColor = Color.Yellow;
                return;
            }
            bgColor = Color.Red;
            fgColor = Color.White;
        }

        /// <summary>
        /// Indica se i valori assegnati sono corretti o non sono stati completati.
        /// </summary>
        public override bool NonDefinita
        {
            get
            {
                // Defined only when both P and D are set, matching when ValR is not null.
                if (m_valutazioneP.HasValue && m_valutazioneD.HasValue)
                    return false;
                else
                    return true;
            }
        }

    /*
    * Metodi
    */
    #region Metodi

        /// <summary>
        /// Costruttore
        /// </summary>
        public CValRischioPxD()
            : base()
        {}

        /// <summary>
        /// Costruttore da un oggetto definito come parametro.
        /// </summary>
        /// <param name="o">Oggetto contenente le informazioni di partenza.</param>
        public CValRischioPxD(CValRischioPxD o)
        {
            // A null source leaves both values null, which is a draft rating.
            if (o != null)
            {
                m_valutazioneP = o.ValutazioneP;
                m_valutazioneD = o.ValutazioneD;
            }
        }

        /// <summary>
        /// Costruttore con valori iniziali.
        /// </summary>
        /// <param name="valP">Valore assegnato alla probabilità.</param>
        /// <param name="valD">Valore assegnato al danno.</param>
        public CValRischioPxD(int? valP, int? valD)
        {
            m_valutazioneP = valP;
            m_valutazioneD = valD;
        }



        public string DefaultName
        {
            get { return ""; }
        }

        public int Version
        {
            get { return 1; }
        }

        /// <summary>
        /// Inizializza i dati quando vengono estratti da un oggetto "de-serializzato"
        /// </summary>
        /// <param name="info">Dati della serializzazione</param>
        /// <param name="ctxt">Contesto dello stream</param>
        public CValRischioPxD(SerializationInfo info, StreamingContext ctxt)
        {
            // Only version 1 data is read; any other version leaves both values null.
            int lVer;
            SerializationReader sr = SerializationReader.GetReader(info, this, out lVer);
            if (lVer == 1)
            {
                string lStr = sr.ReadString();
                // An empty string stands for a null value, mirroring GetObjectData.
                m_valutazioneP = (string.IsNullOrEmpty(lStr) ? (int?)null : int.Parse(lStr));
                lStr = sr.ReadString();
                m_valutazioneD = (string.IsNullOrEmpty(lStr) ? (int?)null : int.Parse(lStr));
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
            // A null value is written as an empty string; the reader turns it back into null.
            sw.Write(m_valutazioneP == null ? "" : m_valutazioneP.ToString());
            sw.Write(m_valutazioneD == null ? "" : m_valutazioneD.ToString());
            sw.AddToInfo(info);
        }
   
    #endregion

    #region Operatori "equals" e simili


        /// <summary>
        /// Confronto uguaglianza tipicizzato.
        /// </summary>
        /// <param name="cValRischioPxD">Elemento con cui confrontare l'istanza.</param>
        /// <returns>"true" se gli oggetti risultano uguali.</returns>
        public bool Equals(CValRischioPxD cValRischioPxD)
        {
            if (cValRischioPxD == null)
            {
                return false;
            }
            // object.Equals treats two nulls as equal, so two draft ratings compare equal.
            return object.Equals(m_valutazioneP, cValRischioPxD.m_valutazioneP) && object.Equals(m_valutazioneD, cValRischioPxD.m_valutazioneD);
        }

        /// <summary>
        /// Confronto uguaglianza tra oggetti.
        /// </summary>
        /// <param name="obj">Oggetto da confrontare.</param>
        /// <returns>"true" se gli oggetti risultano uguali.</returns>
        public override bool Equals(Object obj)
        {
            //
            // Vedere alle indicazioni su come implementare i "Equals" sui tipi valore.
            // http://msdn.microsoft.com/it-it/library/336aedhh(VS.80).aspx
            //

            // If parameter is a reference to this object, return true.
            if (object.ReferenceEquals(this, obj))
                return true;

            return Equals(obj as CValRischioPxD);
        }

        /// <summary>
        /// Calcola un codice di hash per l'oggetto.
        /// </summary>
        /// <returns>Valore intero a 32 bit che definisce l'istanza.</returns>
        public override int GetHashCode()
        {
            // A null int? hashes to 0, so the hash matches Equals for draft values too.
            return m_valutazioneP.GetHashCode() + 29 * m_valutazioneD.GetHashCode();
        }

        /// <summary>
        /// Compara due oggetti per verificarne l'uguaglianza strutturale.
        /// </summary>
        /// <param name="v1">Oggetto di sinistra</param>
        /// <param name="v2">Oggetto di destra</param>
        /// <returns>"true" se sono uguali, "false" se sono diversi.</returns>
        public static bool IsEqual(CValRischioPxD v1, CValRischioPxD v2)
        {
            // Two nulls are equal; a null and a non-null are not.
            if (v1 == null)
                return v2 == null;
            return v1.Equals(v2);
        }
     

    #endregion

    }
}
