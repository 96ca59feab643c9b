/*
 * Represents a document paragraph about exposure to a risk factor. It holds user-entered titled
 * texts, a list of workers and an intro line for that list, and builds display strings for the
 * workers and for the DPI of the factor's first risk. OnInspect reports an empty body or an empty
 * worker list as alerts. Persistence goes through ISerializable: the deserializing constructor
 * must read fields in exactly the order GetObjectData writes them. Back-references are not
 * written, so the constructor sets them again on the factor and on each text. CElementoTesto is
 * one titled text linked to its owning node.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows.Forms;
using System.Text;
using System.Collections;

using mivatix.ActDoc.Core;
using DvrDesign.Core.DomainDB;
using DMSoft.ObjectRepository.Interf;
using ProjectBase.Utils;

// --------------------------------------------------------------------------------------------------//
// NOTA IMPORTANTE: ogni modifica a questo file DEVE essere accompagnata da incremento di Version     //
// ----------- a seguito di rilascio SW
// --------------------------------------------------------------------------------------------------//

namespace DvrDesign.Core.Domain
{
    /// <summary>
    /// Classe per la gestione dei paragrafi di esposiz / agenti in allegato
    /// </summary>
	[Serializable]
    public abstract class CDvrEsposizAgentiBase : CDvrAttivitaFattoreRischio, IStoreableObject, ISerializable
    {
        // ---- Titoli per ricerca testi ----
        public const string TITOLO_RISCHIO = "Rischio";
        public const string TITOLO_GRADO_ESPOSIZIONE = "Grado / entità nell'esposizione";

        /// <summary>
        /// Init dei testi di default
        /// </summary>
        public abstract void InitTesti();


        /// <summary>
        /// Optional heading placed on its own line before the worker names in
        /// ElencoLavoratoriNominativi, but only when it is not blank after trimming.
        /// </summary>
        private string m_introLavoratori;

        // --- testi indicati dall'utente
        private IList<CElementoTesto> m_testi = new List<CElementoTesto>();
        /// <summary>
        /// Field initializers run before any constructor body, so both lists start empty even when
        /// deserialization reads nothing.
        /// </summary>
        private List<CPersonaBase> m_lavoratori = new List<CPersonaBase>();

        public CDvrEsposizAgentiBase() { }

        /// <summary>
        /// Passes the risk factor to the base; the parameterless overload leaves both lists empty
        /// and sets nothing else here.
        /// </summary>
        public CDvrEsposizAgentiBase(CFattoreRischio fattore)
            : base(fattore)
        {}

        /// <summary>
        /// Testi inseriti dall'utente
        /// </summary>
        public IList<CElementoTesto> Testi
        {
            get { return m_testi; }
            set { m_testi = value; }
        }

        /// <summary>
        /// Testo x Titolo indicato
        /// </summary>
        /// <param name="titolo"></param>
        /// <returns></returns>
        public string GetTesto(string titolo)
        {
            // Linear, case-insensitive search where the first match wins. For example,
            // GetTesto("rischio") finds an element titled "Rischio". When no title matches, it
            // returns an empty string rather than null.
            foreach (var c in Testi)
                if (String.Compare(c.Titolo, titolo, true) == 0)
                    return c.Testo;
            return "";
        }

        /// <summary>
        /// Two people count as the same worker when both surname and first name match, ignoring
        /// case; references and IDs are not compared. l must not be null, because its properties
        /// are read directly.
        /// </summary>
        public bool EsisteLavoratore(CLavoratore l)
        {
            foreach (var c in Lavoratori)
                if ((String.Compare(c.Cognome, l.Cognome, true) == 0) && (String.Compare(c.Nome, l.Nome, true) == 0))
                    return true;
            return false;
        }


        /// <summary>
        /// Elenco lavoratori
        /// </summary>
        public List<CPersonaBase> Lavoratori
        {
            get { return m_lavoratori; }
            set { m_lavoratori = value; }
        }
        
        /// <summary>
        /// Intro subito sopra la lista dei lavoratori
        /// </summary>
        public string IntroLavoratori
        {
            get { return m_introLavoratori; }
            set { m_introLavoratori = value; }
        }

        /// <summary>
        /// Lavoratori per serv
        /// </summary>
        protected string LavoratoriData
        {
            // Turns the worker list into a single string with FastSimpleStringSerialization and
            // back again.
            get
            {
                FastSimpleStringSerialization ser = new FastSimpleStringSerialization();
                return ser.Serialize<CPersonaBase>(m_lavoratori);
            }
            set
            {
                // A null or empty string resets the list to a new empty one, so this setter never
                // leaves Lavoratori null.
                if (String.IsNullOrEmpty(value))
                    m_lavoratori = new List<CPersonaBase>();
                else
                {
                    FastSimpleStringSerialization ser = new FastSimpleStringSerialization();
                    m_lavoratori = ser.DeSerialize<CPersonaBase>(value);
                }
            }
        }

        /// <summary>
        /// Lavoratori separati virgola
        /// </summary>
        public string ElencoLavoratoriNominativi
        {
            get
            {
                // The placeholder is returned on its own, without the intro line, when there are
                // no workers.
                if (m_lavoratori.Count == 0)
                    return "<nessuno>";
                // Sorts a copy so the stored order of m_lavoratori stays as entered.
                // ArrayList.Adapter sorts with the default non-generic comparer, which throws
                // InvalidOperationException unless the elements implement IComparable.
                List<CPersonaBase> lav = new List<CPersonaBase>();
                lav.AddRange(m_lavoratori);
                ArrayList.Adapter(lav).Sort();
                string s = "";
                foreach (var l in lav)
                {
                    if (!String.IsNullOrEmpty(s))
                        s += ", ";
                    s += l.Nominativo;
                }
                // Two workers sorted as A then B give "A, B."; with the intro "Esposti:" the
                // result is "Esposti:" + NewLine + "A, B.".
                s += ".";
                if (!String.IsNullOrEmpty(IntroLavoratori.TrimIfNotNull()))
                    s = IntroLavoratori.TrimIfNotNull() + Environment.NewLine + s;
                return s;
            }
        }

        /// <summary>
        /// Elenco DPI separati virgola
        /// </summary>
        public string ElencoDPI
        {
            get
            {
                // Reads only the first risk of the factor, so Fattore must be set and Rischi must
                // hold at least one element. Types "Guanti" and "Occhiali" give "Guanti,
                // Occhiali", with no closing period, unlike the worker list.
                if (Fattore.Rischi[0].DPIList.Count == 0)
                    return "<nessuno>";
                string s = "";
                foreach (var dpi in Fattore.Rischi[0].DPIList)
                {
                    if (!String.IsNullOrEmpty(s))
                        s += ", ";
                    s += dpi.DpiTipologia;
                }
                return s;
            }
        }

        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            // The alert count is taken before checking, so alertOnFolder is true only when this
            // method added at least one of its two warnings.
            int c = alerts.Count;

            // --------- warning --------
            var rtf = RtfData;
            if (CDvrParRtf.RtfIsEmpty(rtf))
                alerts.Add(new CAlert(EAlertCodes.testoVuoto, "Paragrafo [" + Titolo + "] vuoto.", this, "Il paragrado di introduzione in [" + Titolo + "] risulta non inserito." + Environment.NewLine + "Anche nei casi in cui tale rischio non è presente, si consiglia comunque di indicarlo espressamente."));
            if (Lavoratori.Count == 0)
                alerts.Add(new CAlert(EAlertCodes.lavoratoriNonIndicati, "Nessun lavoratore in elenco.", this, "Si segnala che non è stato indicato alcun lavoratore."));

            alertOnFolder = (c < alerts.Count);
        }

        #region Serializzazione
        /// <summary>
        /// Only version 1 is read. Any other version leaves Titolo, RtfData and Fattore unset and
        /// both lists empty.
        /// </summary>
        public CDvrEsposizAgentiBase(SerializationInfo info, StreamingContext ctxt)
            : base("")
        {
            int version;
            SerializationReader r = SerializationReader.GetReader(info, this, out version);

            // --------- V1.0 ---------
            if (version == 1)
            {
                Titolo = r.ReadString();
                RtfData = r.ReadObject() as StringBuilder;
                IntroLavoratori = r.ReadString();
                Fattore = r.ReadObject() as CFattoreRischio;
                // Owner links are not stored, so they are restored here after reading. Fattore
                // must not be null at this point, or this line throws.
                Fattore.ItsDvrNode = this;

                Testi = r.ReadList<CElementoTesto>();
                foreach (var l in Testi)
                    l.Nodo = this;
                Lavoratori = r.ReadList<CPersonaBase>();
            }
        }

        /// <summary>
        /// The write order (Titolo, RtfData, IntroLavoratori, Fattore, Testi, Lavoratori) must
        /// match the read order in the deserializing constructor under the same Version.
        /// </summary>
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter w = SerializationWriter.GetWriter(this);
            w.Write(Titolo);
            w.WriteObject(RtfData);
            w.Write(IntroLavoratori);
            w.WriteObject(Fattore);
            w.Write<CElementoTesto>(Testi);
            w.Write<CPersonaBase>(Lavoratori);
            w.AddToInfo(info);
        }
        public override int Version
        {
            get { return 1; }
        }

        #endregion

        public override string DefaultName
        {
            get { return Titolo; }
        }
	}
	
    /// <summary>
    /// Elemento "testo" definito dall'utente
    /// </summary>
	[Serializable]
    public class CElementoTesto : DomainObject<int>, IStoreableObject, ISerializable
    {
        /// <summary>
        /// Backing field for Testo, which holds the RTF of the text.
        /// </summary>
        private string m_rtfData;
        private string m_titolo;
        private CActiveDocNode m_nodo;

        protected CElementoTesto() { }

        public CElementoTesto(CActiveDocNode n)
        {
            Nodo = n;
        }
        public CElementoTesto(CActiveDocNode n, string titolo, string testo)
            : this(n)
        {
            Titolo = titolo;
            Testo = testo;
        }

        /// <summary>
        /// Nodo proprietario
        /// </summary>
        public CActiveDocNode Nodo
        {
            get { return m_nodo; }
            set { m_nodo = value; }
        }

        /// <summary>
        /// Rtf del testo
        /// </summary>
        public string Testo
        {
            get { return m_rtfData; }
            set { m_rtfData = value; }
        }

        /// <summary>
        /// Titolo (tipo) del testo
        /// </summary>
        public string Titolo
        {
            get { return m_titolo; }
            set { m_titolo = value; }
        }

        /// <summary>
        /// The hash depends only on the runtime type name and ID, for example the key string
        /// "DvrDesign.Core.Domain.CElementoTesto|5"; two instances of one type with the same ID
        /// hash equally.
        /// </summary>
        public override int GetHashCode()
        {
            return (GetType().FullName + "|" + ID).GetHashCode();
        }
        #region Serializzazione
        /// <summary>
        /// Nodo is not read back; the owning CDvrEsposizAgentiBase sets it after reading the list.
        /// </summary>
        public CElementoTesto(SerializationInfo info, StreamingContext ctxt)
        {
            int version;
            SerializationReader r = SerializationReader.GetReader(info, this, out version);
            if (version == 1)
            {
                Titolo = r.ReadString();
                Testo = r.ReadString();
            }
        }
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter w = SerializationWriter.GetWriter(this);
            w.Write(Titolo);
            // A null Testo is written as an empty string, so after a round trip it reads back as
            // "", while Titolo is written as it is.
            w.Write(Testo == null ? string.Empty : Testo);
            w.AddToInfo(info);
        }
        public int Version
        {
            get { return 1; }
        }
        #endregion

        public string DefaultName
        {
            get { return Titolo; }
        }
    }
}
