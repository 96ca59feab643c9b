/*
 * Defines a hazardous substance with a type, a list of hazard classes, a list of risk phrases and
 * an optional hazard index. It also defines the hazard class and the risk phrase it refers to. The
 * substance's index can be worked out as the highest score among its phrases. All three types are
 * stored through SerializationWriter and SerializationReader at version 1, with reader and writer
 * keeping the same field order.
 */
using System;
using System.Collections.Generic;

using DMSoft.ObjectRepository.Interf;
using System.Runtime.Serialization;
using System.Drawing;

using ProjectBase.Utils;

namespace DvrDesign.Core.DomainDB
{
    [Serializable()]
    public class CSostanza : DomainObject<int>, IStoreableObject, ISerializable
    {
        /// <summary>
        /// Stored as its int value (undef -1, sostanza 0, preparato 1), so renumbering the members
        /// would change how stored data reads back.
        /// </summary>
        public enum ETipo
        {
            undef = -1,
            sostanza,
            preparato
        } ;

        public CSostanza()
        {
        }

        private string m_nome;

        public string Nome
        {
            get { return m_nome; }
            // Null or empty names throw ApplicationException. This also applies during
            // deserialization, so a stored empty name makes loading fail.
            set
            {
                if (string.IsNullOrEmpty(value))
                    throw new ApplicationException("Il nome della sostanza è obbligatorio.");
                m_nome = value;
            }
        }

        public ETipo Tipo { get { return m_tipo; } set { m_tipo = value; } }
        public IList<CClassePericolo> Classificazione { get { return m_classificazione; } set { m_classificazione = value; } }
        public IList<CFraseRischio> FrasiRischio { get { return m_frasiRischio; } set { m_frasiRischio = value; } }

        /// <summary>
        /// Not initialised, so it starts at 0, which is sostanza, not undef.
        /// </summary>
        private ETipo m_tipo;
        private IList<CClassePericolo> m_classificazione = new List<CClassePericolo>();
        private IList<CFraseRischio> m_frasiRischio = new List<CFraseRischio>();

        private Double? m_indicePericolo = null;

        public Double? IndicePericolo
        {
            get { return m_indicePericolo; }
            set { m_indicePericolo = value; }
        }

        /// <summary>
        /// Keeps the largest score: each score is taken when it is
        /// greater than the current value. Scores of null are skipped, and it returns null when no
        /// phrase has a score. For example, scores 0.5, null and 2 give 2.
        /// </summary>
        public Decimal? CalcIndicePericoloDaFrasiRischio()
        {
            Decimal? max = null;
            foreach (CFraseRischio frase in m_frasiRischio)
                if (frase.Score.HasValue && (max == null || max < (decimal)frase.Score.GetValueOrDefault()))
                    max = (decimal)frase.Score;

            // The result is only returned. IndicePericolo is not updated unless a caller assigns
            // it.
            return max;
        }

        public override int GetHashCode()
        {
            return (this.GetType().FullName + "|" + this.Nome + "|" + this.ID).GetHashCode();
        }

        #region ISerializable
        /// <summary>
        /// Static form of the same maximum over a list the caller passes in, which must not be
        /// null. For example, scores null, 1.5 and 0.8 skip the null, take 1.5 as the first value,
        /// keep it over 0.8, and return 1.5.
        /// </summary>
        public static Decimal? CalcolaIndicePericolo(List<CFraseRischio> frasi)
        {
            Decimal? max = null;
            foreach (CFraseRischio frase in frasi)
            {
                if (!frase.Score.HasValue)
                    continue;

                if (!max.HasValue)
                {
                    // The first phrase that has a score sets the starting maximum, so later scores
                    // only need to be compared against it.
                    max = (decimal?)frase.Score;
                    continue;
                }

                if (max < (decimal)frase.Score.GetValueOrDefault())
                    max = (decimal)frase.Score;
            }

            return max;
        }

        /// <summary>
        /// Reads in writer order: name, type as int, hazard classes, phrases, then the index as
        /// text. Nome is set through its validating setter.
        /// </summary>
        public CSostanza(SerializationInfo info, StreamingContext ctxt)
        {
            int version;
            SerializationReader sr = SerializationReader.GetReader(info, this, out version);
            if (version == 1)
            {
                Nome = sr.ReadString();
                Tipo = (ETipo)sr.ReadInt32();
                Classificazione = sr.ReadList<CClassePericolo>();
                FrasiRischio = sr.ReadList<CFraseRischio>();
                var s = sr.ReadString();
                IndicePericolo = !string.IsNullOrEmpty(s) ? (double?)Convert.ToDouble(s) : null;
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter sw = SerializationWriter.GetWriter(this);

            sw.Write(Nome);
            sw.Write((int)Tipo);
            sw.Write(Classificazione);
            sw.Write(FrasiRischio);
            sw.Write(IndicePericolo == null ? string.Empty : IndicePericolo.ToString());

            sw.AddToInfo(info);
        }
        #endregion

        #region IStoreableObject Members

        public string DefaultName
        {
            get { return Nome; }
        }

        public int Version { get { return 1; } }
        #endregion
    }

    /// <summary>
    /// Hazard class with name, code, image, notes and precautions. Unlike CSostanza, it stores its
    /// own ID first when serialized.
    /// </summary>
    [Serializable()]
    public class CClassePericolo : DomainObject<int>, IStoreableObject, ISerializable
    {
        public CClassePericolo()
        {
        }

        public CClassePericolo(string nome, string codice, Image immagine)
        {
            Nome = nome;
            Codice = codice;
            m_immagine = immagine;
        }

        private string m_nome;
        private string m_codice;
        private Image m_immagine = null;
        private string m_note;
        private string m_precauzioni;

        public string Nome { get { return m_nome; } set { m_nome = value; } }
        public string Codice { get { return m_codice; } set { m_codice = value; } }
        public Image Immagine { get { return m_immagine; } set { m_immagine = value; } }
        public string Note { get { return m_note; } set { m_note = value; } }
        public string Precauzioni { get { return m_precauzioni; } set { m_precauzioni = value; } }

        public override int GetHashCode()
        {
            return (this.GetType().FullName + "|" + Nome + "|" + Codice + "|" + this.ID).GetHashCode();
        }

        #region ISerializable
        public CClassePericolo(SerializationInfo info, StreamingContext ctxt)
        {
            int version;
            SerializationReader sr = SerializationReader.GetReader(info, this, out version);
            if (version == 1)
            {
                // The ID is read first to match the write order in GetObjectData.
                this.ID = sr.ReadInt32();
                Nome = sr.ReadString();
                Codice = sr.ReadString();
                // Anything stored that is not an Image comes back as null.
                Immagine = sr.ReadObject() as Image;
                Note = sr.ReadString();
                Precauzioni = sr.ReadString();
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter sw = SerializationWriter.GetWriter(this);

            sw.Write(this.ID);
            sw.Write(Nome);
            sw.Write(Codice);
            sw.WriteObject(Immagine);
            sw.Write(Note);
            sw.Write(Precauzioni);

            sw.AddToInfo(info);
        }
        #endregion

        #region IStoreableObject Members

        public string DefaultName
        {
            get { return Nome; }
        }

        public int Version { get { return 1; } }
        #endregion
    }

    /// <summary>
    /// Risk phrase with text, code and an optional numeric score. The score is stored as text in a
    /// fixed it-IT culture, so it reads back the same whatever the machine's culture.
    /// </summary>
    [Serializable()]
    public class CFraseRischio : DomainObject<int>, IStoreableObject, ISerializable
    {
        public CFraseRischio()
        {
        }

        public CFraseRischio(string frase, string codice, double? score)
        {
            m_frase = frase;
            m_codice = codice;
            m_score = score;
        }

        private string m_frase;
        private string m_codice;
        private double? m_score = null;

        public string Frase { get { return m_frase; } set { m_frase = value; } }
        public string Codice { get { return m_codice; } set { m_codice = value; } }
        public double? Score { get { return m_score; } set { m_score = value; } }
        public string ScoreAsString
        {
            // A null score shows as "---". Otherwise the score is converted to decimal and shown
            // with three decimals, so 1.5 becomes "1.500" with the current culture's separator.
            get { return Score == null ? "---" : ((decimal)Score.Value).ToString("F3"); }
        }

        public override int GetHashCode()
        {
            return (this.GetType().FullName + "|" + Frase + "|" + Codice + "|" + this.ID).GetHashCode();
        }

        #region ISerializable
        public CFraseRischio(SerializationInfo info, StreamingContext ctxt)
        {
            int version;
            SerializationReader sr = SerializationReader.GetReader(info, this, out version);
            if (version == 1)
            {
                this.ID = sr.ReadInt32();
                Frase = sr.ReadString();
                Codice = sr.ReadString();
                var s = sr.ReadString();
                // Parses with the same it-IT culture the writer uses, so a score of 0.25 stored as
                // "0,25" reads back as 0.25; empty text gives a null score.
                Score = !string.IsNullOrEmpty(s) ? (double?)double.Parse(s, new System.Globalization.CultureInfo("it-IT")) : null;
            }
        }

        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            SerializationWriter sw = SerializationWriter.GetWriter(this);

            sw.Write(this.ID);
            sw.Write(Frase);
            sw.Write(Codice);
            sw.Write(Score == null ? string.Empty : Score.Value.ToString(new System.Globalization.CultureInfo("it-IT")));

            sw.AddToInfo(info);
        }
        #endregion

        #region IStoreableObject Members

        /// <summary>
        /// The phrase text serves as the default name.
        /// </summary>
        public string DefaultName
        {
            get { return Frase; }
        }

        public int Version { get { return 1; } }
        #endregion
    }

}
