/*
 * Protective measure text linked to one explosion case, with a hash built from type name, ID and
 * Misura.
 */
using System;
using ProjectBase.Utils;

namespace DvrDesign.Core.Domain.VRE
{
  public class CCasoMisuraVRE : DomainObject<Int32>
  {
    private String m_Misura;
    private CCasoEsplosioneVRE m_CasoEsplosione;

    /// <summary>
    /// Descrizione delle misure di protezione
    /// </summary>
    public String Misura
    {
      get { return m_Misura; }
      set { m_Misura = value; }
    }

    public CCasoEsplosioneVRE CasoEsplosione
    {
      get { return m_CasoEsplosione; }
      set { m_CasoEsplosione = value; }
    }

    public override int GetHashCode()
    {
      // The hash changes whenever ID or Misura changes, so a key must not be changed while stored
      // in a hash set; a null Misura joins as an empty string.
      return (this.GetType().FullName + "|" + this.ID.ToString() + "|" + this.Misura).GetHashCode();
    }
  }
}
