/*
 * Represents a training topic with content text, legal references and its links to risks, as a
 * persistent domain object. It provides a shortened preview of the content, a comparison for
 * sorting, a copy constructor, and ISerializable support that stores only the content and the
 * legal references under version 1.
 */
using System;
using System.Collections.Generic;
using ProjectBase.Utils;
using DMSoft.ObjectRepository.Interf;
using System.Security.Permissions;
using System.Runtime.Serialization;
using SerializationReader = DMSoft.ObjectRepository.Interf.SerializationReader;
using SerializationWriter = DMSoft.ObjectRepository.Interf.SerializationWriter;

namespace DvrDesign.Core.DomainDB
{
  /// <summary>
  /// Implementa l'argomento di formazione di cui alla legislazione
  /// </summary>  
  [Serializable]
  public class CFormazione : DomainObject<Int32>, IStoreableObject, ISerializable
  {
    #region Proprietà
    /// <summary>
    /// Content and references default to empty strings, so the preview and the comparison can read
    /// them on new objects.
    /// </summary>
    private string m_contenuti = "";
    public string Contenuti
    {
      get { return m_contenuti; }
      set { m_contenuti = value; }
    }

    public string ContenutiTruncated
    {
      get
      {
        string descr = Contenuti;
        if (descr.Length <= 400)
          return descr;

        // Text over 400 characters becomes its first 400 characters plus an ellipsis, a newline
        // and the marker. A 1000-character text gives a 400-character head followed by the marker.
        string s = descr.Substring(0, 400) + "..." + Environment.NewLine + "[CONTINUA]";

        if (s.Length > descr.Length)
        {
          s = descr; // se il troncamento mi fa aumentare le dimensioni anziché diminuirle allora lascio stare...
        }

        return s;
      }
    }

    private string m_rifLegs = "";
    public string RifLegs
    {
      get { return m_rifLegs; }
      set { m_rifLegs = value; }
    }

    IList<CFormazioneRischio> m_formazioneRischi = new List<CFormazioneRischio>();
    public IList<CFormazioneRischio> FormazioneRischi
    {
      get { return m_formazioneRischi; }
      set { m_formazioneRischi = value; }
    } 
    #endregion

    #region DomainObject<Int32>
    public override Int32 GetHashCode()
    {
      // The hash uses only the type name and the ID, so editing the content does not change it.
      String s = this.GetType().FullName + "|" + ID;
      return s.GetHashCode();
    } 
    #endregion

    #region ctor
    public CFormazione()
    {
    }

    public CFormazione(CFormazione sample)
    {
      // Copies only the two text fields, so the new object starts with no ID and an empty
      // FormazioneRischi.
      Contenuti = sample.Contenuti;
      RifLegs = sample.RifLegs;
    }
    #endregion

    #region Funzioni ausiliare
    public static int ComparerCFormazione(CFormazione x, CFormazione y)
    {
      // Sorts by legal reference and then by content, both ignoring case.
      int rif = String.Compare(x.RifLegs, y.RifLegs, true);
      if (rif == 0)
        // ordino per contenuti
        rif = String.Compare(x.Contenuti, y.Contenuti, true);
      return rif;
    } 
    #endregion

    #region serializzazione
    public CFormazione(SerializationInfo info, StreamingContext ctxt)
    {
      int version;

      SerializationReader sr = SerializationReader.GetReader(info, this, out version);

      // Other versions are ignored and leave the empty defaults.
      if (version == 1)
      {
        Contenuti = sr.ReadString();
        RifLegs = sr.ReadString();
      }
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      SerializationWriter sw = SerializationWriter.GetWriter(this);
      // vado a salvare le cose
      sw.Write(Contenuti);
      // The write order must match the serialization constructor, which reads the content first
      // and then the references.
      sw.Write(RifLegs);
      sw.AddToInfo(info);
    }

    #endregion

    #region IStoreableObject
    public string DefaultName
    {
      // The content text serves as the stored name.
      get { return Contenuti; }
    }

    public int Version
    {
      get { return 1; }
    }
    #endregion
  }
}
