/*
 * Represents a person with surname, name, optional sex, optional birth date, an origin category
 * and a free-text origin country, and turns these into display strings such as the sigla, the full
 * origin and the date. Instances sort case-insensitively by surname and then name, and can be
 * copied field by field. The serialization constructor and GetObjectData write and read the same
 * six fields in the same order through SerializationReader and SerializationWriter.
 */
using System;
using DMSoft.ObjectRepository.Interf;
using System.Runtime.Serialization;
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain
{
    [Serializable]
    public class CPersonaBase : DomainObject<int>, IComparable, IStoreableObject, ISerializable
    {
        private string m_nome;
        private string m_cognome;
        
        /// <summary>
        /// Null means the sex is unknown; SessoAsStr shows it as "--".
        /// </summary>
        private bool? m_maschio;  //opzionale

        private EProvenienza m_provenienza;
        private string m_provenienzaPaese;

        private DateTime? m_dataNascita; // opzionale

        public CPersonaBase() { }

        public CPersonaBase(string cognome, string nome)
        {
            m_cognome = cognome;
            m_nome = nome;
        }


        public string Nome
        {
            get
            {
                return m_nome;
            }
            set
            {
                m_nome = value;
            }
        }

        public string Cognome
        {
            get
            {
                return m_cognome;
            }
            set
            {
                m_cognome = value;
            }
        }

        public virtual string Nominativo
        {
            get
            {
                // Trim removes the joining space when one part is null or empty: a null surname
                // and name "Mario" give " Mario", then "Mario"; both null give an empty string.
                return (this.Cognome + " " + this.Nome).Trim();
            }
        }
        

        public bool? Maschio
        {
            get
            {
                return m_maschio;
            }
            set
            {
                m_maschio = value;
            }
        }

        public string SessoAsStr
        {
            get
            {
                if (this.Maschio == null)
                    return "--";
                else
                    return (this.Maschio.Value ? "M" : "F");
            }
        }

        public DateTime? DataNascita
        {
            get
            {
                return m_dataNascita;
            }
            set
            {
                m_dataNascita = value;
            }
        }

        public int? Eta
        {
            get
            {
                if (this.DataNascita == null)
                    return null;
                else
                {
                    // Null birth date gives a null age, so callers must handle Eta being null.
                    return CalculateAge(this.DataNascita.Value);
                }
            }
        }

        /// <summary>
        /// Calculates the age in years today.
        /// </summary>
        /// <param name="birthDate">The date of birth</param>
        /// <returns>Age in years today.</returns>
        public static int CalculateAge(DateTime birthDate)
        {
            DateTime now = DateTime.Today;
            int age = now.Year - birthDate.Year;
            // The year difference is lowered by one until this year's birthday has passed: born 15
            // March 2000, on 10 March 2024 gives 24, the month matches and 10 < 15, so 23; from 15
            // March it stays 24.
            if (now.Month < birthDate.Month || (now.Month == birthDate.Month && now.Day < birthDate.Day))
                age--;

            return age;
        }

        public string DataNascitaAsString
        {
            get
            {
                return CPersonaBase.DateToString(this.DataNascita);
            }
        }

        protected static string DateToString(DateTime? d)
        {
            if (d == null)
                return "---";
            // With no culture given, the month abbreviation follows the current thread culture, so
            // the same date can render differently per locale.
            return d.Value.ToString("dd/MMM/yyyy");
        }



        public string ProvenienzaSigla
        {
            get
            {
                return CPersonaBase.ProvenienzaToSigla(this.Provenienza);
            }
        }

        public EProvenienza Provenienza
        {
            get
            {
                return m_provenienza;
            }
            set
            {
                m_provenienza = value;
            }
        }

        public static string ProvenienzaToSigla(EProvenienza p)
        {
            switch (p)
            {
                case EProvenienza._undef:
                    return "--";

                case EProvenienza.italiana:
                    return "IT";

                case EProvenienza.comunita_eu:
                    return "EU";

                case EProvenienza.extra_comunita_eu:
                    return "EX";

                default:
                    // Any value outside the four listed members, such as an unlisted integer cast
                    // to EProvenienza, throws instead of returning a sigla.
                    throw new NotImplementedException();
            }
        }

        public static string ProvenienzaToStr(EProvenienza p)
        {
            switch (p)
            {
                case EProvenienza._undef:
                    return "non definita";

                case EProvenienza.italiana:
                    return "italiana";

                case EProvenienza.comunita_eu:
                    return "comunità europea";

                case EProvenienza.extra_comunita_eu:
                    return "extra-comunitaria";

                default:
                    // As in ProvenienzaToSigla, values outside the four members throw.
                    throw new NotImplementedException();
            }
        }

        public string ProvenienzaPaese
        {
            get
            {
                return m_provenienzaPaese;
            }
            set
            {
                m_provenienzaPaese = value;
            }
        }


        public string ProvenienzaCompleta
        {
            get
            {
                string completo = CPersonaBase.ProvenienzaToStr(this.Provenienza);
                
                // The country is appended only when set, e.g. comunita_eu with "Spagna" gives
                // "comunità europea - Spagna"; with no country it stays "comunità europea".
                if (!string.IsNullOrEmpty(this.ProvenienzaPaese))
                    completo += " - " + this.ProvenienzaPaese;
                    
                return completo;
            }
        }


        /// <summary>
        /// true per Ospiti Anonimi
        /// </summary>
        public bool IsAnonimo
        {
            get
            {
                // Null and empty count alike, so a person with neither name nor surname is
                // anonymous.
                return (string.IsNullOrEmpty(this.Nome) &&
                        string.IsNullOrEmpty(this.Cognome));
            }
        }

        public virtual void CopyFrom(CPersonaBase sample)
        {
            // Only the six person fields are copied; the ID is left as it is. Subclasses can
            // override to copy their own data. A null sample throws NullReferenceException.
            this.Cognome = sample.Cognome;
            this.Nome = sample.Nome;
            this.Maschio = sample.Maschio;
            this.DataNascita = sample.DataNascita;
            this.Provenienza = sample.Provenienza;
            this.ProvenienzaPaese = sample.ProvenienzaPaese;
        }

        public CPersonaBase Clone()
        {
            // The result is always a plain CPersonaBase, even when called on a subclass, and it
            // has no ID set from the source.
            CPersonaBase result = new CPersonaBase();
            result.CopyFrom(this);
            return result;
        }


        public override int GetHashCode()
        {
            // The type name, ID, surname and name are joined into one string and hashed, so
            // changing any of them changes the hash of an object already stored in a hash-based
            // collection.
            return (this.GetType().FullName + "|" + this.ID + this.Cognome + this.Nome).GetHashCode();
        }

        

        
        //implementazione IComparable
        //disponibile un ordinamento su nome e cognome
        public int CompareTo(object obj)
        {
            if (obj is CPersonaBase)
            {
                CPersonaBase other = (CPersonaBase)obj;
               
                // Case-insensitive comparison, so "rossi" and "Rossi" are equal and the name
                // decides; a null surname sorts before any non-null one.
                int compare = string.Compare(this.Cognome, other.Cognome, true);
                if (compare == 0)
                    compare = string.Compare(this.Nome, other.Nome, true);
                return compare;
            }

            throw new ArgumentException(string.Format("Cannot compare a CPersonaBase to an {0}",
                obj.GetType().ToString()));
        }


        #region Metodi di interfaccia "IStorable"

        public CPersonaBase(SerializationInfo info, StreamingContext ctxt)
        {
            // Get the version number
            int ver;
            SerializationReader reader = SerializationReader.GetReader
                (info, this, out ver);

            // Fields are read only when the stored version is 1; any other version leaves all
            // fields at their defaults.
            if (ver == 1)
            {
                // The read order must match the write order in GetObjectData exactly, since the
                // reader has no field names to go by.
                this.Nome = reader.ReadString();
                this.Cognome = reader.ReadString();

                //m_maschio, m_provenienza, m_dataNascita
                m_maschio = reader.ReadNullableBool();
                // The stored integer is cast without checking it against the enum members.
                m_provenienza = (EProvenienza)reader.ReadInt32();
                m_provenienzaPaese = reader.ReadString();
                m_dataNascita = reader.ReadNullableDateTime();
            }
        }

        public virtual void GetObjectData
            (SerializationInfo info, StreamingContext context)
        {
            SerializationWriter writer =
                SerializationWriter.GetWriter(this);

            writer.Write(this.m_nome);
            writer.Write(this.m_cognome);

            //m_maschio, m_provenienza, m_dataNascita
            writer.WriteNullableBool(m_maschio);
            writer.Write((int)m_provenienza);
            writer.Write(m_provenienzaPaese);
            writer.WriteNullableDateTime(m_dataNascita);


            // The values written above reach the SerializationInfo only through this call.
            writer.AddToInfo(info);
        }

        public virtual int Version
        {
            get
            {
                // Subclasses can override this to mark their own data layout.
                return 1;//Base version
            }
        }

        public virtual string DefaultName 
        { 
            get 
            { 
                // Unlike Nominativo this is not trimmed, so a missing part leaves a leading or
                // trailing space.
                return this.Cognome + " " + this.Nome; 
            } 
        }

        #endregion



    }
}
