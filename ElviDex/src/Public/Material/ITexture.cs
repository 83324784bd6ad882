using System;
using System.Drawing;

namespace ElviDex.Public.Material
{
    /// <summary>
    /// A texture of a material, given by a URL or a bitmap
    /// </summary>
    public interface ITexture
    {
        bool HasValidUri { get; }
        Uri Uri { get; }
        bool HasValidBitmap { get; }
        Bitmap Bitmap { get; }
    }
}
