/*
 * An undeletable rich-text document node that accepts no child node types.
 */
using System;
using System.Collections.Generic;
using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain.VRE
{
  public class CDvrIndividuazioneValutazioneZone : CDvrParRtf
  {
    public CDvrIndividuazioneValutazioneZone()
    {
    }

    public CDvrIndividuazioneValutazioneZone(string titolo) : base(titolo)
    {
    }

    public override bool CanDelete
    {
      get { return false; }
    }

    public override List<System.Type> TipiNodiFiglioAmissibili
    {
      get { return new List<Type>();}
    }

    protected override void OnInspect(CInspector inspector, CAlertCollection alerts, out bool alertOnFolder)
    {
      // Inspection adds no alerts but always sets alertOnFolder to true.
      alertOnFolder = true;
    }
  }
}
