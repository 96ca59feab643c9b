/*
 * Models a worker who extends CPersona with hire and termination dates, a contract, and runtime
 * lists of departments, work activities, site tasks and document nodes. The runtime lists are
 * excluded from XML. The obsolete activity list is exposed as a string through AttivitaLavData
 * using FastSimpleStringSerialization. CopyFrom and Clone copy list contents element by element.
 * The other members build display strings or add and remove list entries, skipping entries already
 * present.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Xml.Serialization;
using ProjectBase.Utils;
using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain
{
  /// <summary>
  /// Lavoratore, persona che puo' svolgere i propri incarichi su un sito di lavorazione
  /// </summary>
  public class CLavoratore : CPersona
  {
    #region Variabili di stato
    private DateTime? m_dataAssunzione;
    private DateTime? m_dataLicenziamento;
    private string m_contratto;
    /// <summary>
    /// Every list starts empty, so getters return null only if a setter assigned null.
    /// </summary>
    private IList<CReparto> m_reparti = new List<CReparto>();
    private IList<CAttivitaLav> m_attivitaLavorative = new List<CAttivitaLav>();
    private IList<CActiveDocNode> m_nodi = new List<CActiveDocNode>();
    private IList<CAttivitaLavoratore> m_attivitaLav_obsolete = new List<CAttivitaLavoratore>();
    private IList<CMansioneSito> m_mansioniSuSiti = new List<CMansioneSito>();
    #endregion

    #region Costruttori
    public CLavoratore() { }
    public CLavoratore(string cognome, string nome, DateTime? dataAssunzione)
      : base(cognome, nome) {
      m_dataAssunzione = dataAssunzione;
    }
    #endregion

    #region Proprietá serializzabili
    public DateTime? DataAssunzione {
      get { return m_dataAssunzione; }
      set { m_dataAssunzione = value; }
    }
    public DateTime? DataLicenziamento {
      get { return m_dataLicenziamento; }
      set { m_dataLicenziamento = value; }
    }
    public string DataAssunzioneAsString {
      get {
        return CPersonaBase.DateToString(DataAssunzione);
      }
    }
    public string DataLicenziamentoAsString {
      get {
        return CPersonaBase.DateToString(DataLicenziamento);
      }
    }
    public string Contratto {
      get { return m_contratto; }
      set { m_contratto = value; }
    }
    #endregion

    #region Proprieta' run-time

    [XmlIgnore()]
    public IList<CActiveDocNode> Nodi {
      get { return m_nodi; }
      set { m_nodi = value; }
    }

    /// <summary>
    /// Verifica se' il lavoratore passato corrisponde allo stesso (cognome e nome senza distinzione di maiuscole)
    /// </summary>
    public virtual bool SamePerson(CLavoratore lavoratore) {
      // Compares surname and name ignoring case and nothing else. lavoratore must not be null,
      // since its properties are read directly.
      return string.Compare(Cognome, lavoratore.Cognome, true) == 0 && string.Compare(Nome, lavoratore.Nome, true) == 0;
    }


    /// <summary>
    /// Joins with ";" and no space. Activities "Saldatura" and "Taglio" give "Saldatura;Taglio",
    /// unlike the "; " used by AttivitaLavorativeAsString.
    /// </summary>
    public string ElencoAttivitaLavorativeAsString {
      get {
        StringBuilder sb = new StringBuilder();
        foreach (CAttivitaLav al in AttivitaLavorative) {
          if (sb.Length > 0) {
            sb.Append(";");
          }
          sb.Append(al.Nome);
        }
        return sb.ToString();
      }
    }

    [XmlIgnore()]
    public IList<CAttivitaLavoratore> AttivitaLav_ {
      get { return m_attivitaLav_obsolete; }
      set { m_attivitaLav_obsolete = value; }
    }

    /// <summary>
    /// Converts the obsolete activity list to and from a single string.
    /// </summary>
    protected string AttivitaLavData {
      get {
        FastSimpleStringSerialization s = new FastSimpleStringSerialization();
        return s.Serialize(m_attivitaLav_obsolete);
      }
      set {
        // Null or empty text resets the list to empty instead of deserializing.
        if (string.IsNullOrEmpty(value)) {
          m_attivitaLav_obsolete = new List<CAttivitaLavoratore>();
          return;
        }

        FastSimpleStringSerialization s = new FastSimpleStringSerialization();
        m_attivitaLav_obsolete = s.DeSerialize<CAttivitaLavoratore>(value);
      }
    }

    #endregion

    /// <summary>
    /// Returns a new worker filled by CopyFrom. Its lists are new, but they hold the same element
    /// objects as the source.
    /// </summary>
    public CLavoratore Clone() {
      CLavoratore lavoratore = new CLavoratore();
      lavoratore.CopyFrom(this);
      return lavoratore;
    }

    /// <summary>
    /// Each list is cleared before it is refilled, so copying onto an existing worker replaces
    /// entries rather than appending them. Elements are shared by reference. Nodi and DataStamp are
    /// not copied. Worker-specific fields are copied only when sample is a CLavoratore.
    /// </summary>
    public override void CopyFrom(CPersonaBase sample) {
      base.CopyFrom(sample);
      if (sample is CLavoratore) {
        DataAssunzione = (sample as CLavoratore).DataAssunzione;
        DataLicenziamento = (sample as CLavoratore).DataLicenziamento;
        Contratto = (sample as CLavoratore).Contratto;
        AttivitaLav_.Clear();
        foreach (CAttivitaLavoratore a in (sample as CLavoratore).AttivitaLav_) {
          AttivitaLav_.Add(a);
        }
        AttivitaLavorative.Clear();
        foreach (CAttivitaLav al in (sample as CLavoratore).AttivitaLavorative) {
          AttivitaLavorative.Add(al);
        }
        Reparti.Clear();
        foreach (CReparto r in ((CLavoratore)sample).Reparti) {
          Reparti.Add(r);
        }

        MansioniSuSiti.Clear();
        foreach (CMansioneSito m in ((CLavoratore)sample).MansioniSuSiti) {
          MansioniSuSiti.Add(m);
        }

      }
    }

    protected string DataStamp { get; set; }

    /// <summary>
    /// A new GUID in "N" format, 32 hex digits with no hyphens, gives a different stamp on each
    /// call.
    /// </summary>
    public void SetModified() {
      DataStamp = Guid.NewGuid().ToString("N");
    }

    /// <summary>
    /// The ArrayList adapter sorts l in place. It relies on the elements' default comparison.
    /// </summary>
    public static void SortLavoratori(IList<CLavoratore> l) {
      ArrayList al = ArrayList.Adapter((IList)l);
      al.Sort();
    }

    /// <summary>
    /// Removes this worker from the Persone list of each of its Incarichi.
    /// </summary>
    public void DetachIncarchi() {
      foreach (CIncarico i in Incarichi) {
        i.Persone.Remove(this);
      }
    }

    #region Implementazione obbligatoria quando viene definita la Equal
    /// <summary>
    /// The two lists add their own hash codes. For List&lt;T&gt; these depend on the list instance,
    /// not its contents.
    /// </summary>
    public override int GetHashCode() {
      return (GetType().FullName + "|" + ID + Cognome + Nome + AttivitaLavorative.GetHashCode() + MansioniSuSiti.GetHashCode()).GetHashCode();
    }
    #endregion

    #region Proprieta' run-time

    [XmlIgnore()]
    public IList<CReparto> Reparti {
      get { return m_reparti; }
      set { m_reparti = value; }
    }

    [XmlIgnore()]
    public IList<CAttivitaLav> AttivitaLavorative {
      get { return m_attivitaLavorative; }
      set { m_attivitaLavorative = value; }
    }

    [XmlIgnore()]
    public IList<CMansioneSito> MansioniSuSiti {
      get { return m_mansioniSuSiti; }
      set { m_mansioniSuSiti = value; }
    }

    /// <summary>
    /// With tasks "Operaio" and activities "Taglio" the result is "Operaio - Taglio". If only one
    /// part is present it is used alone. If both are empty the result is "---".
    /// </summary>
    public string MansioniAttivitaAsString {
      get {
        string lisMan = MansioniAsString;
        string lisAtt = AttivitaLavorativeAsString;
        string lisMA;
        if (string.IsNullOrEmpty(lisMan) || string.IsNullOrEmpty(lisAtt)) {
          lisMA = lisMan + lisAtt;
        } else {
          lisMA = lisMan + " - " + lisAtt;
        }
        if (string.IsNullOrEmpty(lisMA)) {
          lisMA = "---";
        }
        return lisMA;
      }
    }

    private string MansioniAsString {
      get {
        string lisMan = "";
        foreach (CMansioneSito ms in MansioniSuSiti) {
          if (!string.IsNullOrEmpty(lisMan)) {
            lisMan += "; ";
          }
          lisMan += ms.Mansione.Nome;
        }
        return lisMan;
      }
    }

    private string AttivitaLavorativeAsString {
      get {
        string lisAtt = "";
        foreach (CAttivitaLav al in AttivitaLavorative) {
          if (!string.IsNullOrEmpty(lisAtt)) {
            lisAtt += "; ";
          }
          lisAtt += al.Nome;
        }
        return lisAtt;
      }
    }

    /// <summary>
    /// Skips default sites and any name already followed by "; " in the result. Magazzino,
    /// Magazzino, Officina give "Magazzino; Officina; ", which trimming turns into "Magazzino;
    /// Officina". With no names the result is "---".
    /// </summary>
    public string SitiProdAsString {
      get {
        string lis = "";
        foreach (CMansioneSito ms in MansioniSuSiti) {
          if (!ms.SitoProd.Predefinito && lis.IndexOf(ms.SitoProd.Nome + "; ") < 0) {
            lis += ms.SitoProd.Nome + "; ";
          }
        }
        if (string.IsNullOrEmpty(lis)) {
          lis = "---";
        } else {
          lis = lis.Trim().Trim(new char[] { ';' });
        }
        return lis;
      }
    }
    #endregion
    #region Addizione / rimozione / accesso informazioni su mansione sito produttivo
    public void RemoveMansione(CMansione m) {
      // Walking backwards keeps RemoveAt from shifting entries not yet checked. Every entry whose
      // Mansione is m, by ==, is removed.
      for (int i = MansioniSuSiti.Count - 1; i >= 0; i--) {
        CMansioneSito ms = MansioniSuSiti[i];
        if (ms.Mansione == m) {
          MansioniSuSiti.RemoveAt(i);
        }
      }
    }

    public void AddMansioneSuSito(CMansioneSito ms) {
      // Adding an entry that is already present, by ==, does nothing.
      foreach (CMansioneSito o in MansioniSuSiti) {
        if (o == ms) {
          return;
        }
      }
      MansioniSuSiti.Add(ms);
    }

    public bool DelMansioneSito(CMansioneSito ms) {
      // Returns false when ms was not in the list.
      return MansioniSuSiti.Remove(ms);
    }
    #endregion

    #region Gestione attivita' lavorative
    public void AddAttivitaLavorativa(CAttivitaLav al) {
      // Same == check as AddMansioneSuSito, so an activity is never listed twice.
      foreach (CAttivitaLav o in AttivitaLavorative) {
        if (al == o) {
          return;
        }
      }
      AttivitaLavorative.Add(al);
    }
    #endregion
  }
}
