using System;
using System.Collections.Generic;
using System.Text;
using mivatix.ActDoc.Core;
using System.Windows.Forms;
using DMSoft.ObjectRepository.Interf;
using System.Runtime.Serialization;
using DvrDesign.Core.DomainDB;
using ProjectBase.Utils;
using System.Drawing.Design;
using ProjectBase;

namespace DvrDesign.Core.Domain
{
    /// <summary>
    /// Rappresenta un lavoratore sottoposto alla mansione video-terminale.
    /// Se il lavoratore è in elenco e <see cref="Oltre20ore"/> è vero vuol dire che il lavoratore e' addetto alla mansione VDT per oltre 20 ore settimanali.
    /// Se il lavoratore non è presente in elenco vuol dire che non è addetto alla mansione VDT.
    /// </summary>
    [Serializable]
    public class LavoratoreVDT : IStoreableObject, ISerializable
    {
        private string m_cognome;
        private string m_nome;
        private bool m_oltre20ore;

        #region IStoreableObject Members

        public LavoratoreVDT() { }

        public string Cognome
        {
            get { return m_cognome; }
            set { m_cognome = value; }
        }

        public string Nome
        {
            get { return m_nome; }
            set { m_nome = value; }
        }
        ///<summary>True se l'utilizzo del videoterminale dura più di 20 ore settimanali</summary>
        public bool Oltre20ore
        {
            get { return m_oltre20ore; }
            set { m_oltre20ore = value; }
        }
        ///<summary>True se il lavoratore usa videoterminali più di 20 ore a settimana</summary>
        public bool VideoTerminalista
        {
            get { return Oltre20ore; }
        }

        public string VideoTerminalistaAsString
        {
            get 
            {
                if (!Oltre20ore) return "NO";
                return "SI";
            }
        }

        #endregion


        /// <summary>
        /// This is a shallow copy, which is enough because every field is a string or a bool.
        /// </summary>
        public LavoratoreVDT Clone()
        {
            return this.MemberwiseClone() as LavoratoreVDT;
        }

        #region ISerializable Members

        public LavoratoreVDT(SerializationInfo info, StreamingContext ctxt)
        {
            int storeVer;
            SerializationReader reader = SerializationReader.GetReader(info, this, out storeVer);
            // Fields are read only for stream version 1, in the same order GetObjectData writes
            // them: surname, name, over-20-hours flag.
            if (storeVer == 1)
            {
                Cognome = reader.ReadString();
                Nome = reader.ReadString();
                Oltre20ore = reader.ReadBoolean();
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter writer = SerializationWriter.GetWriter(this);
            writer.Write(Cognome);
            writer.Write(Nome);
            writer.Write(Oltre20ore);
            writer.AddToInfo(info);
        }

        public int Version
        {
            get { return 1; }
        }

        public string DefaultName
        {
            get { return "Lavoratore3 VDT"; }
        }
        #endregion
    }
}
namespace DvrDesign.Core.Domain
{
    /// <summary>
    /// Questa classe rappresenta nel documento il fattore di rischio "lavoro ai videoterminali",
    /// associabile a qualsiasi attivita, con l'elenco dei lavoratori addetti.
    /// </summary>
    [Serializable]
    public class CDvrAttivitaFattoreRischioVDT : CDvrAttivitaFattoreRischio
    {
        /// <summary>
        /// Questa costante rappresenta il nome univoco del fattore e nel presente contesto deve obbligatoriamente essere quella specificata
        /// poichè il ciclo di vita del fattore (il rischio aggregato) dipende da questo nodo.
        /// </summary>
        public const string NOME_FATTORE = "Lavoro ai videoterminali";

        private string m_introLavoratori;
        private IList<LavoratoreVDT> m_lavoratori = new List<LavoratoreVDT>();

        /// <summary>
        /// Puo' essere utilizzata solo dal deserializzatore
        /// </summary>
        public CDvrAttivitaFattoreRischioVDT() { }

        public CDvrAttivitaFattoreRischioVDT(CFattoreRischio fattore) : base(fattore) { Fattore = fattore; }

        public string IntroLavoratori
        {
            get { return m_introLavoratori; }
            set { m_introLavoratori = value; }
        }

        /// <summary>
        /// Workers are matched by surname and name, ignoring case, because CLavoratore and
        /// LavoratoreVDT are separate records with no shared key. The first match wins, and
        /// oltre20h is false when there is no match.
        /// </summary>
        public bool EsisteLavoratore(CLavoratore lav, out bool oltre20h)
        {
            oltre20h = false;
            foreach (LavoratoreVDT vdt in Lavoratori)
                if (string.Compare(vdt.Cognome, lav.Cognome, true) == 0 && string.Compare(vdt.Nome, lav.Nome, true) == 0)
                {
                    oltre20h = vdt.Oltre20ore;
                    return true;
                }
            return false;
        }

        /// <summary>
        /// Imposta la lista dei lavoratori 
        /// </summary>
        public IList<LavoratoreVDT> Lavoratori
        {
            get { return m_lavoratori; }
            set
            {
                // Health surveillance on the first risk is set to affermativo if any worker is over
                // 20 hours a week, and to negativo otherwise. An empty list also gives negativo.
                bool vdt = false;
                foreach (LavoratoreVDT lav in value)
                {
                    // A worker without a surname aborts the whole assignment before the
                    // surveillance setting or the list changes.
                    if (string.IsNullOrEmpty(lav.Cognome)) throw new ApplicationException("Cognome non specificato.");
                    if (lav.Oltre20ore) vdt = true;
                }

                // This reads Fattore, so Fattore must already be set before the list is assigned,
                // including during deserialization.
                Fattore.Rischi[0].SorveglianzaSanitaria = vdt ? ESorveglianzaSanitaria.affermativo : ESorveglianzaSanitaria.negativo;
                m_lavoratori = value;
            }
        }

        protected string LavoratoriData
        {
            get
            {
                FastSimpleStringSerialization fastSer = new FastSimpleStringSerialization();
                return fastSer.Serialize(m_lavoratori);
            }
            set
            {
                if (!string.IsNullOrEmpty(value))
                {
                    // cosi' si garantisce la compatibilità con il formato precedente
                    FastSimpleStringSerialization fastSer = new FastSimpleStringSerialization();
                    // The fast format is tried first, and any other non-empty string is read with
                    // the generic serializer, so older saved data still loads. Null or empty data
                    // keeps the current list.
                    if (fastSer.SupportedFormat(value)) m_lavoratori = fastSer.DeSerialize<LavoratoreVDT>(value);
                    else m_lavoratori = CSerializer.Deserialize<List<LavoratoreVDT>>(value);
                }
            }
        }


        /// <summary>
        /// Crea un'istanza del fattore di rischio, questa istanza e' piu' stretta dalla classe associata all generico fattore di rischio poiche' questa
        /// rappresenta un fattore ben noto, non e' un qualsiasi fattore di rischio definibile dall'utente. E' il tipico "stampo" di fattore di rischio.
        /// </summary>
        public static CDvrAttivitaFattoreRischioVDT CreateInstance(CDvrFattoriRischio nodoFattoriRischio)
        {
            // No CRischio comes with a new factor, so one is created here with the same title.
            // Other members read it through Rischi[0].
            CFattoreRischioAttivita fDef = new CFattoreRischioAttivita("MIVATIX_ATT", NOME_FATTORE, ECategoriaFattoreRischio.salute);

            CRischio newRischio = new CRischio();
            newRischio.Titolo = NOME_FATTORE;
            newRischio.FattoreRischio = fDef;
            fDef.Rischi.Add(newRischio);

            CDvrAttivitaFattoreRischioVDT pageFatt = new CDvrAttivitaFattoreRischioVDT(fDef);
            // The new page is attached to the risk-factor folder before it is returned.
            nodoFattoriRischio.AddNode(pageFatt);
            return pageFatt;
        }

        private bool EsisteLavoratoreVDT
        {
            get
            {
                foreach (LavoratoreVDT lav in Lavoratori)
                    if (lav.Oltre20ore) return true;
                return false;
            }
        }

        #region ISerializable Members

        public CDvrAttivitaFattoreRischioVDT(SerializationInfo info, StreamingContext ctxt)
        {
            int storeVer;
            SerializationReader reader = SerializationReader.GetReader(info, this, out storeVer);
            if (storeVer == 1)
            {
                Titolo =           reader.ReadString();
                RtfData =          reader.ReadObject()  as StringBuilder;
                Fattore =          reader.ReadObject()  as CFattoreRischio;
                Fattore.ItsDvrNode  = this;
                IntroLavoratori   =reader.ReadString();
                // This goes through the Lavoratori setter, so surnames are checked again and
                // surveillance is recomputed from the stored workers.
                Lavoratori =       reader.ReadList<LavoratoreVDT>();
            }
        }

        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter writer = SerializationWriter.GetWriter(this);

            writer.Write(Titolo);
            writer.WriteObject(RtfData);
            writer.WriteObject(Fattore);
            writer.Write(IntroLavoratori);
            writer.Write(Lavoratori);
            writer.AddToInfo(info);
        }

        public override int Version
        {
            get { return 1; }
        }

        public override string DefaultName
        {
            get { return this.Titolo; }
        }

        #endregion


        protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
        {
            int count = alerts.Count;
            if (Lavoratori.Count == 0)
            {
                // With no workers, the "not assessed" alert is raised only when both the
                // description and the introduction are empty. The "empty list" alert is always
                // raised.
                if (CDvrParRtf.RtfIsEmpty(RtfData) && string.IsNullOrEmpty(IntroLavoratori))
                    alerts.Add(new CAlert(EAlertCodes.VALUES_INCOMPLETE, "Fattore non valutato", this,
                        "Anche nel caso non vi siano lavoratori VDT è conveniente dichiarare esplicitamente l'assenza di rischi nella descrizione."));
                alerts.Add(new CAlert(EAlertCodes.GRAPHIC_INCOMPLETE, "Nessun lavoratore definito", this, "L'elenco dei lavoratori VDT è vuoto."));
            }
            else if (EsisteLavoratoreVDT && Fattore.Rischi[0].MisurePrevProt.Count == 0)
                alerts.Add(new CAlert(EAlertCodes.VALUES_NOT_ACCEPTABLE, "Nessuna misura di prev. e prot.", this, "Nessuna misura di prevenzione e protezione definita malgrado la presenza di lavoratori video-terminalisti."));
            alertOnFolder = count < alerts.Count;
        }
    }
}
