namespace DvrDesign.Core
{
    using System.Drawing;
    using mivatix.ActDoc.Core;

    /// <summary>
    /// Classe di utilità per l'ottenimento delle immagini dei nodi.
    /// </summary>
    public class CImageProvider : IImageProvider
    {
        /// <summary>
        /// Ottiene l'immagine associata al nodo del documento.
        /// </summary>
        public Image GetImage(string keyName, EImageFormat imgFormat)
        {
            // The resource key is the node type name plus a size suffix, for example "CDvrSezione" at
            // img16 becomes "CDvrSezione_16"; any other format uses the bare key.
            string innerKey = keyName;
            if (imgFormat == EImageFormat.img16)
            {
                innerKey += "_16";
            }
            else if (imgFormat == EImageFormat.img32)
            {
                innerKey += "_32";
            }
            var obj = NodeImages.ResourceManager.GetObject(innerKey, NodeImages.Culture);
            if (obj == null)
            {
                Globals.Logger.Trace("Node Image not found: [" + innerKey + "]");
            }
            // A missing image is only traced and null is returned, so callers must handle null.
            return (Bitmap)obj;
        }
    }
}
