/*
 * Tests how ElviDex materials become Rhino display materials. It covers version-one type families,
 * version-two metalness and alpha modes, bitmap color textures baked with the material color, and
 * refusal of plain http texture URLs.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using ElviDex.Common.Container;
using ElviDex.Public.Material;
using ElviDex.Public.Rhino.Material;
using Xunit;

namespace ElviDex.Tests.Core
{
    public class MaterialConverterTests
    {
        private readonly IIocContainer container = CoreContainer.Create();

        /// <summary>
        /// Families 1 to 4 expect fixed specular, shine and transparency whatever the metalness,
        /// and family 4 also sets transparency to 0.5. Family 0 follows metalness 0.4: 0.4 × 255 =
        /// 102, and shine is 0.4.
        /// </summary>
        [Theory]
        [InlineData(1, 211, 0.0, 0.2)]
        [InlineData(2, 40, 0.1, 0.2)]
        [InlineData(3, 205, 0.5, 0.2)]
        [InlineData(4, 211, 0.9, 0.5)]
        [InlineData(0, 102, 0.4, 0.2)]
        public void V1FamiliesFixSpecularShineAndTransparency(int family, int specular, double shine, double transparency)
        {
            var mat = new TestMaterial { TypeFamily = family, Metalness = 0.4, Transparency = 0.2, Color = Color.Orange };

            var display = container.Resolve<IRhMaterialFactory>().CreateRhinoDisplayMaterial(mat, false);

            Assert.Equal(Color.FromArgb(specular, specular, specular).ToArgb(), display.Specular.ToArgb());
            Assert.Equal((shine, transparency), (display.Shine, display.Transparency));
            // Back-face shine, transparency and diffuse must match the front values.
            Assert.Equal((display.BackShine, display.BackTransparency, display.BackDiffuse), (shine, transparency, Color.Orange));
        }

        /// <summary>
        /// Blend expects transparency 1 − alpha/255, so alpha 51 gives 0.8. Mask with
        /// TestMaterial's cutoff of 0.5 gives 0 for alpha 200 (about 0.78) and 1 for alpha 100
        /// (about 0.39). Opaque ignores alpha.
        /// </summary>
        [Theory]
        [InlineData(MaterialAlphaMode.Blend, 51, 0.8)]
        [InlineData(MaterialAlphaMode.Mask, 200, 0.0)]
        [InlineData(MaterialAlphaMode.Mask, 100, 1.0)]
        [InlineData(MaterialAlphaMode.Opaque, 100, 0.0)]
        public void V2MetalnessAndAlphaModes(MaterialAlphaMode mode, int alpha, double transparency)
        {
            var mat = new TestMaterial { Version = MaterialVersion.V2, AlphaMode = mode, Metalness = 0.4, Color = Color.FromArgb(alpha, Color.Orange) };

            var display = container.Resolve<IRhMaterialFactory>().CreateRhinoDisplayMaterial(mat, true);

            Assert.Equal(Color.FromArgb(102, 102, 102).ToArgb(), display.Specular.ToArgb());
            Assert.Equal(0.4, display.Shine);
            Assert.Equal(transparency, display.Transparency, 6);
        }

        [Fact]
        public void BitmapColorTextureIsWrittenBakedAndSet()
        {
            var bitmap = new Bitmap(4, 4);
            using (var g = Graphics.FromImage(bitmap))
                g.Clear(Color.FromArgb(255, 100, 0));
            var mat = new TestMaterial { Version = MaterialVersion.V2, AlphaMode = MaterialAlphaMode.Blend, Color = Color.FromArgb(128, 128, 255, 255), ColorTexture = new TestTexture { Bitmap = bitmap } };

            var display = container.Resolve<ISdToRhMaterialConverter>().DisplayMaterialFromElviDexMaterial(mat, true, out var messages);

            Assert.Empty(messages);
            // The diffuse turns white so that the texture carries the color, and both texture
            // lookups return one file.
            Assert.Equal(Color.White, display.Diffuse);
            Assert.Equal(display.GetBitmapTexture(true).FileName, display.GetBitmapTexture(false).FileName);
            // Texture pixel 255,100,0 times material color 128,255,255 over 255 gives 128,100,0.
            // Material alpha 128 becomes a grey-128 transparency map, and the numeric transparency
            // stays at 0.
            using (var baked = new Bitmap(display.GetBitmapTexture(true).FileName))
                Assert.Equal(Color.FromArgb(128, 100, 0).ToArgb(), baked.GetPixel(1, 1).ToArgb());
            using (var alphaMap = new Bitmap(display.GetTransparencyTexture(true).FileName))
                Assert.Equal(Color.FromArgb(128, 128, 128).ToArgb(), alphaMap.GetPixel(2, 3).ToArgb());
            Assert.Equal(0, display.Transparency);
        }

        [Fact]
        public void HttpTextureUrlIsRefused()
        {
            var mat = new TestMaterial { TypeFamily = 1, ColorTexture = new TestTexture { Uri = new Uri("http://localhost/wood.png") } };

            var display = container.Resolve<ISdToRhMaterialConverter>().DisplayMaterialFromElviDexMaterial(mat, false, out var messages);

            // An http URL yields the two messages in this order, coded 10 and 20, and no bitmap
            // texture is set.
            Assert.Equal(new[] { Tuple.Create(10, "We recommend using https URLs"), Tuple.Create(20, "Color texture is not valid") }, messages.ToArray());
            Assert.Null(display.GetBitmapTexture(true));
        }
    }
}
