/*
 * Builds the container the core tests use, plus the minimal geometry, texture and material types
 * they pass to it. Create makes a new container on every call, so each test class instance gets
 * its own.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using ElviDex.Common.Container;
using ElviDex.Public.Material;
using Rhino.Geometry;

namespace ElviDex.Tests.Core
{
    /// <summary>The container as the plug-ins build it, over the ElviDex assembly.</summary>
    internal static class CoreContainer
    {
        public static IIocContainer Create() =>
            Initializer.InitializeContainer(typeof(IIocContainer).Assembly, new List<string> { "ElviDex" }, null, "librhino3dm_native", true);
    }

    internal class TestGeometry : GeometryBase
    {
    }

    internal class TestTexture : ITexture
    {
        /// <summary>
        /// A texture is valid just when its Uri or its Bitmap is set, so a test picks the texture
        /// kind by filling one of them.
        /// </summary>
        public bool HasValidUri => Uri != null;
        public Uri Uri { get; set; }
        public bool HasValidBitmap => Bitmap != null;
        public Bitmap Bitmap { get; set; }
    }

    internal class TestMaterial : IMaterial
    {
        public MaterialVersion Version { get; set; }
        public Color Color { get; set; } = Color.White;
        public double Metalness { get; set; }
        public double Transparency { get; set; }
        public MaterialAlphaMode AlphaMode { get; set; }
        public double AlphaCutoff { get; set; } = 0.5;
        public int TypeFamily { get; set; }
        public ITexture ColorTexture { get; set; }
        /// <summary>
        /// Only the color texture slot exists; every other texture type reports none.
        /// </summary>
        public bool HasTexture(TextureType type) => type == TextureType.Color && ColorTexture != null;
        public ITexture GetTexture(TextureType type) => type == TextureType.Color ? ColorTexture : null;
    }
}
