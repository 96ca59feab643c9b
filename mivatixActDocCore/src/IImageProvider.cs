using System.Drawing;

namespace mivatix.ActDoc.Core
{
    public enum EImageFormat
    {
        img16,
        img32
    }

    /// <summary>
    /// Source of the node images: keyName is the node's type name.
    /// </summary>
    public interface IImageProvider
    {
        Image GetImage(string keyName, EImageFormat imgFormat);
    }
}
