/*
 * Models the document chapter listing the procedures for carrying out improvement measures. It
 * holds an ordered list of CProceduraAttuazMisure next to the RTF text it inherits from
 * CDvrParRtf. The public constructors make the chapter start on a new page. The list is stored in
 * two ways: as one string through ProcedureData, and through ISerializable, which writes the
 * title, the RTF text and the list and reads them back in the same order under version 1.
 */
using System;
using System.Collections.Generic;
using System.Security.Permissions;
using mivatix.ActDoc.Core;
using DMSoft.ObjectRepository.Interf;
using ProjectBase.Utils;
using System.Runtime.Serialization;
using System.Drawing;
using SerializationReader = DMSoft.ObjectRepository.Interf.SerializationReader;
using SerializationWriter = DMSoft.ObjectRepository.Interf.SerializationWriter;

namespace DvrDesign.Core.Domain.ProgMisure
{
  /// <summary>
  /// Capitolo "Procedure per l'attuazione delle misure" del documento di valutazione dei rischi
  /// </summary>
  [Serializable]
  public class CDvrProcedureAttuazMisure : CDvrParRtf, IStoreableObject, ISerializable
  {
    public const string TITOLO = "Procedure per l'attuazione delle misure";

    public CDvrProcedureAttuazMisure()
    {
      NuovaPagina = true;
    }
    
    public CDvrProcedureAttuazMisure(string titolo)
      : base(titolo)
    {
      NuovaPagina = true;
    }

    public CDvrProcedureAttuazMisure(string titolo, System.Text.StringBuilder testo)
      : base(titolo, testo)
    {
      NuovaPagina = true;
    }

    public static Image SmallImage
    {
      get { return CActiveDocNode.GetImage(typeof(CDvrProcedureAttuazMisure), EImageFormat.img16); }
    }

    public static string ClassDescr
    {
      // Lowercases the title constant for use as the class description.
      get { return TITOLO.ToLower(); }
    }

    #region provider di propriet√†
    protected string ProcedureData
    {
      get
      {
        FastSimpleStringSerialization fss = new FastSimpleStringSerialization();
        // Encodes the whole Procedure list as one string.
        return fss.Serialize<CProceduraAttuazMisure>(Procedure);
      }
      set
      {
        // Null or empty text leaves the current list as it is instead of clearing it.
        if (!String.IsNullOrEmpty(value))
        {
          FastSimpleStringSerialization fss = new FastSimpleStringSerialization();
          // Text the serializer does not recognize raises NotSupportedException, and the existing
          // list is kept.
          if (fss.SupportedFormat(value))
          {
            m_procedure = fss.DeSerialize<CProceduraAttuazMisure>(value);
          }
          else
            throw new NotSupportedException("Formato non supportato.");
        }
      }
    } 
    #endregion

    #region serializzazione
    public CDvrProcedureAttuazMisure(SerializationInfo info, StreamingContext ctxt)
      : base("")
    {
      int version;

      // The reader reports the stored version. Any value other than 1 leaves the title, text and
      // procedures at their initial values.
      SerializationReader sr = SerializationReader.GetReader(info, this, out version);

      // Reads the fields in exactly the order GetObjectData writes them: title, RTF text, then the
      // procedure list. Changing one side means changing the other.
      if (version == 1)
      {
        // prima di tutto i dati del genitore
        Titolo = sr.ReadString();
        // The text is stored as an object, so a stored value of any other type ends up as null
        // here.
        RtfData = sr.ReadObject() as System.Text.StringBuilder;

        // poi questi, quelli specifici
        m_procedure = sr.ReadList<CProceduraAttuazMisure>();
      }
    }

    public override void GetObjectData(SerializationInfo info, StreamingContext context)
    {
      SerializationWriter sw = SerializationWriter.GetWriter(this);

      // The write order must match the serialization constructor, because the values are read back
      // by position, not by name.
      sw.Write(Titolo);
      sw.WriteObject(RtfData);
      // nuova versione: salvo gli oggetti e non il testo!!!
      sw.Write<CProceduraAttuazMisure>(m_procedure);

      // Nothing reaches the SerializationInfo until the writer's content is added here.
      sw.AddToInfo(info);
    }
    #endregion

    #region IStoreableObject
    public override int Version
    {
      // Matches the only version the serialization constructor reads.
      get { return 1; }
    }

    public override string DefaultName
    {
      get { return Titolo; }
    }
    #endregion

    #region campi
    /// <summary>
    /// Starts as an empty list, so Procedure is not null on a new chapter.
    /// </summary>
    IList<CProceduraAttuazMisure> m_procedure = new List<CProceduraAttuazMisure>();
    #endregion

    #region Propriet√† ausiliarie

    /// <summary>
    /// Elenco ordinato delle procedure dell'attuazione delle procedure
    /// </summary>
    public IList<CProceduraAttuazMisure> Procedure
    {
      get { return m_procedure; }
      set { m_procedure = value; }
    } 
    #endregion
  }

  /// <summary>
  /// Descrive come mettere in pratica la specifica misura di miglioramento
  /// </summary>
  [Serializable]
  public class CProceduraAttuazMisure
  {
    private string m_descrizione;
    public string Descrizione
    {
      get { return m_descrizione; }
      set { m_descrizione = value; }
    }

    public string DescrTruncated
    {
      get
      {
        string descr = Descrizione;
        // Texts of up to 400 characters are returned whole.
        if (descr.Length <= 400)
          return descr;

        // Adds an ellipsis, Environment.NewLine and the marker, 13 characters plus the newline. A
        // 1000-character text becomes its first 400 characters followed by the marker.
        string s = descr.Substring(0, 400) + "..." + Environment.NewLine + "[CONTINUA]";

        // Just over the limit, a 405-character text for example, the shortened form would be
        // longer than the original.
        if (s.Length > descr.Length)
        {
          s = descr; // se il troncamento mi fa aumentare le dimensioni anzich√© diminuirle allora lascio stare...
        }

        return s;
      }
    }

    public string Responsabili
    {
      get { return m_responsabili; }
      set { m_responsabili = value; }
    }

    /// <summary>
    /// Defaults to an empty string rather than null.
    /// </summary>
    private string m_responsabili = "";
  }
}
