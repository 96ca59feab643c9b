using System;
using System.Runtime.Serialization;
using DMSoft.ObjectRepository.Interf;


namespace DvrDesign.Core.DomainDB
{
    /// <summary>
    /// La classe CValRischioElenco rappresenta la valutazione del rischio con una selezione dell'utente da un elenco di voci.
    /// Ogni voce appartiene ad una categoria di valore compreso tra 0 e 3.
    /// </summary>
    /// <remarks>
    /// Categoria e voce possono avere valore di stringa nulla (string.Empty). Questo avviene quando è stata definita una valutazione
    /// di tipo "bozza", ad esempio per pianificare in un momento successivo la valutazione del rischio.
    /// </remarks>
    [Serializable]
    public class CValRischioElenco : CValRischioBase, IStoreableObject, ISerializable,IEquatable<CValRischioElenco>
    {
    /*
     * Dichiarazioni
     */
    #region Dichiarazioni
        
        private string m_valutazioneCategoria;
        /// <summary>
        /// Category and entry are both needed; either one empty means a draft rating.
        /// </summary>
        private string m_valutazioneVoce;

    #endregion

        public CValRischioElenco(string valutazioneCategoria, string valutazioneVoce)
        {
            m_valutazioneCategoria = valutazioneCategoria;
            m_valutazioneVoce = valutazioneVoce;
        }

        public CValRischioElenco()
        {
        }

        /// <summary>
        /// Restituisce o imposta la categoria della valutazione.
        /// </summary>
        public string ValutazioneCategoria
        {
            get { return m_valutazioneCategoria; }
            set { m_valutazioneCategoria=value; }
        }

        /// <summary>
        /// Restituisce o imposta la voce selezionata per la valutazione.
        /// </summary>
        public string ValutazioneVoce
        {
            get { return m_valutazioneVoce; }
            set { m_valutazioneVoce=value; }
        }

        /// <summary>
        /// Restituisce la descrizione della valutazione del rischio.
        /// </summary>
        public override string GetAsString()
        {
            // Only the entry is shown; the category is not part of the text.
            return ValutazioneVoce;
        }

        /// <summary>
        /// Indica se la valutazione del rischio non è stata assegnata.
        /// </summary>
        public override bool NonDefinita
        {
            get
            {
                // Null and empty count the same, since serialization writes null as an empty
                // string.
                if (string.IsNullOrEmpty(m_valutazioneCategoria)
                    || string.IsNullOrEmpty(m_valutazioneVoce))
                    return true;
                return false;
            }
        }

    /*
     * Metodi
     */
    #region Metodi
        /// <summary>
        /// Inizializza i dati quando vengono estratti da un oggetto "de-serializzato"
        /// </summary>
        /// <param name="info">Dati della serializzazione</param>
        /// <param name="ctxt">Contesto dello stream</param>
        public CValRischioElenco(SerializationInfo info, StreamingContext ctxt)
        {
            int lVer;
            SerializationReader sr = SerializationReader.GetReader(info, this, out lVer);
            // Only version 1 data is read; any other version leaves both fields null.
            if (lVer == 1)
            {
                // A null field comes back as an empty string, which NonDefinita still treats as
                // undefined but Equals does not match to null.
                m_valutazioneCategoria = sr.ReadString();
                m_valutazioneVoce = sr.ReadString();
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
            // Null is stored as an empty string, so the reader never gets a null back.
            sw.Write(m_valutazioneCategoria ?? "");
            sw.Write(m_valutazioneVoce ?? "");
            sw.AddToInfo(info);
        }
   
    #endregion

        public string DefaultName
        {
            get { return ""; }
        }

        public int Version
        {
            get { return 1; }
        }

    #region Operatori "equals" e simili

        /// <summary>
        /// Confronto uguaglianza tipicizzato.
        /// </summary>
        /// <param name="cValRischioElenco">Elemento con cui confrontare l'istanza.</param>
        /// <returns>"true" se gli oggetti risultano uguali.</returns>
        public bool Equals(CValRischioElenco cValRischioElenco)
        {
            if (cValRischioElenco == null)
            {
                return false;
            }
            // Comparison is ordinal and case-sensitive on both strings.
            return object.Equals(m_valutazioneCategoria, cValRischioElenco.m_valutazioneCategoria) && object.Equals(m_valutazioneVoce, cValRischioElenco.m_valutazioneVoce);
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

            return Equals(obj as CValRischioElenco);
        }

        /// <summary>
        /// Calcola un codice di hash per l'oggetto.
        /// </summary>
        /// <returns>Valore intero a 32 bit che definisce l'istanza.</returns>
        public override int GetHashCode()
        {
            // A null field adds 0, consistent with Equals treating two nulls as equal.
            return (m_valutazioneCategoria != null ? m_valutazioneCategoria.GetHashCode() : 0) + 29 * (m_valutazioneVoce != null ? m_valutazioneVoce.GetHashCode() : 0);
        }

        /// <summary>
        /// Compara due oggetti per verificarne l'uguaglianza strutturale.
        /// </summary>
        /// <param name="v1">Oggetto di sinistra</param>
        /// <param name="v2">Oggetto di destra</param>
        /// <returns>"true" se sono uguali, "false" se sono diversi.</returns>
        public static bool IsEqual(CValRischioElenco v1, CValRischioElenco v2)
        {
            if (v1 == null)
                return v2 == null;
            return v1.Equals(v2);
        }
     

    #endregion

    }
}
