/*
 * Models one entry of a measures programme: activity, department, risk indicator, goal, action,
 * assignees, planned and verification dates, resources, and risk values before and after the
 * action. Text and date fields have display helpers that shorten long text and format missing
 * dates. The entry is stored through SerializationWriter and read back through
 * SerializationReader, which must agree on field order and version. A copy constructor builds an
 * independent entry from another one.
 */
using System;
using System.Collections.Generic;
using System.Text;

using ProjectBase.Utils;

using mivatix.ActDoc.Core;

using DvrDesign.Core.DomainDB;
using System.Runtime.Serialization;
using DMSoft.ObjectRepository.Interf;

namespace DvrDesign.Core.Domain.ProgMisure
{
    [Serializable]
    public class CVoceProgrammaMisure : DomainObject<int>, IVoceProgrammaMisure, IStoreableObject, ISerializable
    {
        /// <summary>
        /// Writes ten fields in a fixed order that the deserializing constructor reads back. Nodo,
        /// Posizione, Incaricati, ID and the risk id fields are not written, so after a round trip
        /// they hold their field initializer values.
        /// </summary>
        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter sw = SerializationWriter.GetWriter(this);

            sw.Write(m_attivitaLav);
            sw.Write(m_reparto);
            sw.Write(m_indicatoreRischio);
            sw.Write(m_obiettivo);
            sw.Write(m_azione);
            sw.WriteNullableDateTime(m_dataPrevista);
            sw.WriteObject(m_valPrimaInterv);
            sw.WriteObject(m_valDopoInterv);
            sw.Write(m_risorse);
            sw.WriteNullableDateTime(m_dataVerificaAttuazione);

            sw.AddToInfo(info);
        }
        /// <summary>
        /// The deserializing constructor reads fields only when the stored version is 1; any other
        /// version leaves every field at its initializer value.
        /// </summary>
        public virtual int Version { get { return 1; } }
        public virtual string DefaultName { get { return "VoceProgrammaMisure"; } }

        public CVoceProgrammaMisure(SerializationInfo info, StreamingContext ctxt)
        {
            int version; SerializationReader r = SerializationReader.GetReader(info, this, out version);

            if (version == 1)
            {
                m_attivitaLav = r.ReadString();
                m_reparto = r.ReadString();
                m_indicatoreRischio = r.ReadString();
                m_obiettivo = r.ReadString();
                m_azione = r.ReadString();
                m_dataPrevista = r.ReadNullableDateTime();
                // If the stored object is not a CValRischioPxD, the "as" cast gives null, and that
                // null replaces the default instance.
                m_valPrimaInterv = r.ReadObject() as CValRischioPxD;
                m_valDopoInterv = r.ReadObject() as CValRischioPxD;
                m_risorse = r.ReadString();
                m_dataVerificaAttuazione = r.ReadNullableDateTime();
            }

        }

        private string m_attivitaLav;
        private string m_reparto;
        private string m_indicatoreRischio;
        private string m_obiettivo;
        private string m_azione;
        private CActiveDocNode m_nodo;
        /// <summary>
        /// Null here means no planned date; DataPrevistaAsString then shows "----".
        /// </summary>
        private DateTime? m_dataPrevista = default(DateTime?);
        private string m_risorse;
        private DateTime? m_dataVerificaAttuazione = default(DateTime?);
        private int m_posizione = 0;
        private int? m_idRischio;
        private int? m_idRischioImport;

        // attivita' delegate (incarichi)
        private IList<CIncarico> m_incaricati = new List<CIncarico>();

        private CValRischioPxD m_valPrimaInterv = new CValRischioPxD();
        private CValRischioPxD m_valDopoInterv = new CValRischioPxD();

        public CVoceProgrammaMisure()
        {
        }

        /// <summary>
        /// Copies the text and date fields, and copies each assignee and both risk values into new
        /// objects so the two entries share none of them. Nodo, Posizione, ID and the risk id
        /// fields are not copied. vpm and its two risk values must not be null.
        /// </summary>
        public CVoceProgrammaMisure(CVoceProgrammaMisure vpm)
        {
            AttivitaLav = vpm.AttivitaLav;
            Reparto = vpm.Reparto;
            IndicatoreRischio = vpm.IndicatoreRischio;
            Obiettivo = vpm.Obiettivo;
            Azione = vpm.Azione;
            foreach (CIncarico incarico in vpm.Incaricati)
                Incaricati.Add(new CIncarico(incarico.Incarico));
            DataPrevista = vpm.DataPrevista;
            ValPrimaInterv = new CValRischioPxD(vpm.ValPrimaInterv);
            ValDopoInterv = new CValRischioPxD(vpm.ValDopoInterv);
            Risorse = vpm.Risorse;
            DataVerificaAttuazione = vpm.DataVerificaAttuazione;
        }

        public string AttivitaLav
        {
            get { return m_attivitaLav; }
            set { m_attivitaLav = value; }
        }

        public string Reparto
        {
            get { return m_reparto; }
            set { m_reparto = value; }
        }

        public string IndicatoreRischio
        {
            get { return m_indicatoreRischio; }
            set { m_indicatoreRischio = value; }
        }

        public CValRischioPxD ValPrimaInterv
        {
            get { return m_valPrimaInterv; }
            set { m_valPrimaInterv = value; }
        }

        public string ObiettivoTruncated
        {
            get { return TruncatedString(Obiettivo); }
        }

        public string Obiettivo
        {
            get { return m_obiettivo; }
            set { m_obiettivo = value; }
        }

        public string AzioneTruncated
        {
            get { return TruncatedString(Azione); }
        }

        public string Azione
        {
            get { return m_azione; }
            set { m_azione = value; }
        }

        public CValRischioPxD ValDopoInterv
        {
            get { return m_valDopoInterv; }
            set { m_valDopoInterv = value; }
        }

        public IList<CIncarico> Incaricati
        {
            get { return m_incaricati; }
            set { m_incaricati = value; }
        }

        /// <summary>
        /// Joins the assignee texts with "; ", so "A" and "B" give "A; B"; an empty list gives an
        /// empty string.
        /// </summary>
        public string IncaricatiAsString
        {
            get
            {
                StringBuilder sb = new StringBuilder();
                foreach (CIncarico incarico in Incaricati)
                {
                    if (sb.Length > 0) sb.Append("; ");
                    sb.Append(incarico.Incarico);
                }
                return sb.ToString();
            }
        }

        public string RisorseTruncated
        {
            get { return TruncatedString(Risorse); }
        }

        public string Risorse
        {
            get { return m_risorse; }
            set { m_risorse = value; }
        }

        public DateTime? DataPrevista
        {
            get { return m_dataPrevista; }
            set { m_dataPrevista = value; }
        }

        public string DataPrevistaAsString
        {
            get { return DataToStr(DataPrevista); }
        }

        public DateTime? DataVerificaAttuazione
        {
            get { return m_dataVerificaAttuazione; }
            set { m_dataVerificaAttuazione = value; }
        }

        public string DataVerificaAttuazioneAsString
        {
            get { return DataToStr(DataVerificaAttuazione); }
        }

        /// <summary>
        /// A missing date shows as "----". Otherwise the text is the day, the month name
        /// abbreviated in the current culture, and the four-digit year, joined by slashes.
        /// </summary>
        private static string DataToStr(DateTime? d)
        {
            if (!d.HasValue)
                return "----";
            return d.Value.ToString("dd/MMM/yyyy");
        }

        public CActiveDocNode Nodo
        {
            get { return m_nodo; }
            set { m_nodo = value; }
        }


        /// <summary>
        /// Obiettivo and Azione are part of the hash, so editing either one changes it.
        /// </summary>
        public override int GetHashCode()
        {
            return string.Concat(this.GetType().FullName, "|", this.ID, "|", this.Obiettivo, "|", this.Azione).GetHashCode();
        }

        public int Posizione
        {
            get { return m_posizione; }
            set { m_posizione = value; }
        }

        public int? IdRischio
        {
            get { return m_idRischio; }
            set { m_idRischio = value; }
        }

        public int? IdRischioImportObsolete
        {
            get { return m_idRischioImport; }
            set { m_idRischioImport = value; }
        }

        public int? IdImported { get; set; }

        /// <summary>
        /// Depends only on IdImported; IdRischio and IdRischioImportObsolete play no part.
        /// </summary>
        public bool RischioCollegato
        {
            get { return IdImported.HasValue; }
        }

        public string RischioCollegatoAsString
        {
            get { return RischioCollegato ? "SI" : "NO"; }
        }

        /// <summary>
        /// Text of at most 400 characters is returned unchanged. Longer text is cut to 400
        /// characters and gets "..." plus a newline and "[CONTINUA]". srcString must not be null,
        /// because its Length is read first.
        /// </summary>
        private static string TruncatedString(string srcString)
        {
            if (srcString.Length <= 400)
                return srcString;
            string sRes = srcString.Substring(0, 400) + "..." + Environment.NewLine + "[CONTINUA]";
            // With a two-character newline the shortened form is 415 characters long. A
            // 410-character source would therefore grow, so sources of 401 to 414 characters come
            // back unchanged.
            if (sRes.Length > srcString.Length)
                sRes = srcString; // can't shorten it, return src string instead of a longer shortened string
            return sRes;
        }

    }
}
