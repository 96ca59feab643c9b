/*
 * A CDvrParRtf paragraph whose CanDelete is fixed to false; everything else is inherited.
 */
using mivatix.ActDoc.Core;

namespace DvrDesign.Core.Domain.VRE
{
  public class CDvrSostanzeImpiantiVRE : CDvrParRtf
  {
    #region constructors
    public CDvrSostanzeImpiantiVRE() : base() {}
    public CDvrSostanzeImpiantiVRE(string titolo) : base(titolo) {}
    #endregion

    public override bool CanDelete
    {
      get { return false; }
    }
    
  }
}
