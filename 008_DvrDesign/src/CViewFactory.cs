using mivatix.ActDoc.Core.Components;

namespace DvrDesign
{
    /// <summary>
    /// Fabbrica delle viste del programma: non registra viste proprie, quindi ogni nodo si apre
    /// in VwGeneric.
    /// </summary>
    public class CViewFactory : CFactoryBase<CViewFactory>
    {
    }

    /// <summary>
    /// Accesso ai dati per le viste: VwGeneric non ne usa.
    /// </summary>
    public class CDaoManProvider : IDaoManProvider
    {
    }
}
