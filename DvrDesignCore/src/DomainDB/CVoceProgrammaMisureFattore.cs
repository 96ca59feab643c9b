/*
 * Holds one improvement measure for a risk factor, with objective, action and resources, and gives
 * a shortened form of each text for display.
 */
using System;
using ProjectBase.Utils;

namespace DvrDesign.Core.DomainDB
{
  /// <summary>
  /// Voce del programma delle misure di miglioramento associata ad un fattore di rischio.
  /// </summary>
  public class CVoceProgrammaMisureFattore : DomainObject<Int32>, IVoceProgrammaMisure
  {
    #region Proprietà
    public string ObiettivoTruncated
    {
      get { return TruncatedString(Obiettivo); }
    }

    public string Obiettivo { get; set; }

    public string AzioneTruncated
    {
      get { return TruncatedString(Azione); }
    }

    public string Azione { get; set; }

    public string RisorseTruncated
    {
      get { return TruncatedString(Risorse); }
    }

    public string Risorse { get; set; }

    public CFattoreRischio Fattore { get; set; }
    #endregion

    #region ctor
    public CVoceProgrammaMisureFattore()
    {
    }
    #endregion

    #region DomainObject<Int32>
    public override Int32 GetHashCode()
    {
      // The hash mixes the type name, ID, objective and action, so changes to the resources or the
      // factor do not affect it.
      String s = this.GetType().FullName + "|" + ID + "|" + Obiettivo + "|" + Azione;
      return s.GetHashCode();
    }
    #endregion

    #region Funzioni ausiliare
    private static string TruncatedString(string testo)
    {
      // Texts of up to 400 characters are returned unchanged. Longer ones keep their first 400
      // characters plus an ellipsis, a newline and the marker.
      if (testo.Length <= 400)
        return testo;

      string s = testo.Substring(0, 400) + "..." + Environment.NewLine + "[CONTINUA]";

      // The original is kept when the shortened form would be longer, as with a 405-character
      // text.
      if (s.Length > testo.Length)
      {
        s = testo;
      }

      return s;
    }
    #endregion
  }
}
