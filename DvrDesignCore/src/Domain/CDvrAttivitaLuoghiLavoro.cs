/*
 * Keeps a paragraph's list of work places alongside its RTF text, in three forms: the in-memory
 * list, a string property for XML, and a versioned binary form. The public list setter rejects any
 * entry without a name, so both replacing the list and binary loading go through that check.
 * AddLuoghoLavoro instead appends straight to the current list after a case-insensitive duplicate
 * test. During inspection an empty list raises an alert.
 */
#region Namespace di import
using System;
using System.Text;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using System.Collections.Generic;
using DMSoft.ObjectRepository.Interf;

using mivatix.ActDoc.Core;
using System.Drawing;
using DvrDesign.Core.DomainDB;
using NHibernate;
using ProjectBase.Utils;
using System.Data.SqlClient;
using System.Xml;
using System.Runtime;
#endregion
namespace DvrDesign.Core.Domain {
    [Serializable]
    public class CDvrAttivitaLuoghiLavoro : CDvrParRtf
    {
        /// <summary>
        /// Starts empty rather than null, so Add, Count and the serializers work on a new instance.
        /// </summary>
        private IList<CDvr.CVoceElenco> m_elencoLuoghiLavoro = new List<CDvr.CVoceElenco>();
        #region CDvrParRtf Members

        public CDvrAttivitaLuoghiLavoro() {}

        public CDvrAttivitaLuoghiLavoro(string titolo) : base(titolo) { }

        #region Proprietà Xml
        public IList<CDvr.CVoceElenco> ElencoLuoghiLavoro
        {
            get { return m_elencoLuoghiLavoro; }
            // The whole list is checked before it is assigned, so a single unnamed entry throws
            // ApplicationException and leaves the previous list in place.
            set
            {
                // Correctness check
                foreach (CDvr.CVoceElenco vel in value)
                {
                    if (string.IsNullOrEmpty(vel.Nome))
                        throw new ApplicationException("Non sono ammessi luoghi senza nome.");
                }
                m_elencoLuoghiLavoro = value;
            }
        }
        
        /// <summary>
        /// Always writes the FastSimpleStringSerialization form. Reading accepts that form, or,
        /// when that serializer does not recognise the text, the CSerializer list form. Null or
        /// empty text leaves the current list untouched.
        /// </summary>
        protected string ElencoLuoghiLavoroData
        {
            get
            {
                FastSimpleStringSerialization mySer = new FastSimpleStringSerialization();
                return mySer.Serialize(m_elencoLuoghiLavoro);
            }
            set
            {
                if (string.IsNullOrEmpty(value)) 
                    return;
                FastSimpleStringSerialization mySer = new FastSimpleStringSerialization();
                if(mySer.SupportedFormat(value))
                    m_elencoLuoghiLavoro = mySer.DeSerialize<CDvr.CVoceElenco>(value);
                else                     
                    m_elencoLuoghiLavoro = CSerializer.Deserialize<List<CDvr.CVoceElenco>>(value);
            }
        }
        #endregion
        #endregion

        public static System.Drawing.Image SmallImage
        {
            get { return CActiveDocNode.GetImage(typeof(CDvrAttivitaLuoghiLavoro), EImageFormat.img16); }
        }
        public static string ClassDescr
        {
            get { return "luoghi di lavoro"; }
        }
        private bool EsistsLuogo(string luogo) {
            foreach (CDvr.CVoceElenco n in m_elencoLuoghiLavoro)
            {
                // Case is ignored through ToLower, so with "Ufficio" present, "UFFICIO" counts as
                // already existing.
                if (n.Nome.ToLower() == luogo.ToLower()) return true;
            }
            return false;
        }
        /// <summary>
        /// Returns false and adds nothing on a duplicate; otherwise appends a new entry without the
        /// non-empty-name check the setter does.
        /// </summary>
        public bool AddLuoghoLavoro(string luogo) 
        {
            if (EsistsLuogo(luogo) ) return false;            
            ElencoLuoghiLavoro.Add( new CDvr.CVoceElenco(luogo));
            return true;
        }
        #region Serializzazione binaria
        /// <summary>
        /// Only version 1 data is read, in the order GetObjectData writes it: title, RTF, list. For
        /// any other version the object keeps its defaults.
        /// </summary>
        public CDvrAttivitaLuoghiLavoro(SerializationInfo info, StreamingContext ctxt) : base("") 
        {
            int version;
            SerializationReader reader = SerializationReader.GetReader(info, this, out version);
            if (version == 1)
            {
                Titolo = reader.ReadString();
                RtfData = reader.ReadObject() as StringBuilder;
                // Goes through the property setter, so stored data with an unnamed place makes
                // deserialization throw.
                ElencoLuoghiLavoro = reader.ReadList<CDvr.CVoceElenco>();
            }
        }
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter writer = SerializationWriter.GetWriter(this);
            writer.Write(Titolo);
            writer.WriteObject(RtfData);
            writer.Write<CDvr.CVoceElenco>(ElencoLuoghiLavoro);
            writer.AddToInfo(info);
        }
        /// <summary>
        /// Must match the fields and order written in GetObjectData, since the deserializing
        /// constructor reads only this version.
        /// </summary>
        public override int Version
        {
            get
            {
                return 1;
            }
        }
        public override string DefaultName
        {
            get
            {
                return Titolo;
            }
        }
        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            base.OnInspect(inspector, alerts, out alertOnFolder);
            if (ElencoLuoghiLavoro.Count == 0) 
            {
               alerts.Add(new CAlert( EAlertCodes.LuoghiLavoroVuoti, "Luoghi di lavoro non specificati.",
                   this, "Non è stato specificato alcun luogo dove si svolge l'attività lavorativa.")); 
            }
        } 
        #endregion

    }
}
