/*
 * Stores images, byte arrays, text and other objects in one dictionary keyed by the (type, id,
 * field name) triple. Each typed getter casts with as, so a missing key or a value of another type
 * reads as null. Text is the exception: it reads as an empty builder. Text is copied both in and
 * out, so the caller's StringBuilder and the stored one never share edits.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using DvrDesign.Core;

namespace DvrDesign
{
    /// <summary>
    /// Banco binario del programma, in memoria: immagini, testi e dati sono tenuti per
    /// (area, id, campo) e restituiti con la stessa chiave.
    /// </summary>
    public class CBinManager : IBinManager
    {
        private readonly Dictionary<Tuple<ETipoBinData, int, string>, object> m_dati =
            new Dictionary<Tuple<ETipoBinData, int, string>, object>();

        private static Tuple<ETipoBinData, int, string> Chiave(ETipoBinData tipoBinData, int id, string fieldName)
        {
            return Tuple.Create(tipoBinData, id, fieldName);
        }

        private object Get(ETipoBinData tipoBinData, int id, string fieldName)
        {
            object obj;
            m_dati.TryGetValue(Chiave(tipoBinData, id, fieldName), out obj);
            return obj;
        }

        private bool Set(ETipoBinData tipoBinData, int id, string fieldName, object data)
        {
            // Overwrites any earlier value and always reports success. Storing null keeps the key,
            // which ExistsData then counts as absent.
            m_dati[Chiave(tipoBinData, id, fieldName)] = data;
            return true;
        }

        public bool SetImage(ETipoBinData tipoBinData, int id, string fieldName, Image img)
        {
            return Set(tipoBinData, id, fieldName, img);
        }

        public Image GetImage(ETipoBinData tipoBinData, int id, string fieldName)
        {
            return Get(tipoBinData, id, fieldName) as Image;
        }

        public T GetSerializedObject<T>(ETipoBinData tipoBinData, int id, string fieldName) where T : class
        {
            return Get(tipoBinData, id, fieldName) as T;
        }

        public bool SetBinData(ETipoBinData tipoBinData, int id, string fieldName, byte[] data)
        {
            return Set(tipoBinData, id, fieldName, data);
        }

        public byte[] GetBinData(ETipoBinData tipoBinData, int id, string fieldName)
        {
            return Get(tipoBinData, id, fieldName) as byte[];
        }

        public bool SetStringData(ETipoBinData tipoBinData, int id, string fieldName, StringBuilder data)
        {
            // Copied so that later changes to the caller's builder do not alter the stored text.
            return Set(tipoBinData, id, fieldName, data == null ? null : new StringBuilder(data.ToString()));
        }

        /// <summary>
        /// Un testo mai scritto si legge vuoto (i paragrafi predefiniti lo assegnano direttamente).
        /// </summary>
        public StringBuilder GetStringData(ETipoBinData tipoBinData, int id, string fieldName)
        {
            StringBuilder sb = Get(tipoBinData, id, fieldName) as StringBuilder;
            // Returns a new builder on each call, so editing it changes nothing until
            // SetStringData is called.
            return new StringBuilder(sb == null ? "" : sb.ToString());
        }

        public bool ExistsData(ETipoBinData tipoBinData, int id, string fieldName)
        {
            return Get(tipoBinData, id, fieldName) != null;
        }

        /// <summary>
        /// Id dell'area il cui campo fkFieldName contiene il valore fk.
        /// </summary>
        public List<int> GetIdsByForeognKey(ETipoBinData tipoBinData, int fk, string fkFieldName)
        {
            List<int> ids = new List<int>();
            foreach (KeyValuePair<Tuple<ETipoBinData, int, string>, object> kv in m_dati)
            {
                // Values are matched by their string form, so fk 42 finds entries holding the int
                // 42, the string "42" or a builder with the text "42". Every entry is scanned, and
                // one id is added per match, in dictionary order.
                if (kv.Key.Item1 == tipoBinData && kv.Key.Item3 == fkFieldName && kv.Value != null
                    && kv.Value.ToString() == fk.ToString())
                    ids.Add(kv.Key.Item2);
            }
            return ids;
        }
    }
}
