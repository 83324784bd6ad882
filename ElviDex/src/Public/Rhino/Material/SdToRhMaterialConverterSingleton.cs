/*
 * Converts ElviDex materials into Rhino DisplayMaterials along one of three paths. An attached
 * Rhino material is copied; a V2 material has its color, metalness and alpha mode mapped; any
 * other material is mapped through its TypeFamily presets. Color, bump and transparency textures
 * are first turned into local files, either downloaded once per URI into the temp folder or saved
 * from a bitmap. They may then be re-baked into derived files next to the source, whose names
 * encode the material values they depend on, so a file already on disk is reused. Texture problems
 * are collected as (level, text) tuples and returned through the out parameter.
 */
using Rhino.Display;
using ElviDex.Common.Assets;
using ElviDex.Common.Imaging;
using ElviDex.Common.Threading;
using ElviDex.Public;
using ElviDex.Public.InstanceInfo;
using ElviDex.Public.Material;

using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Net.Http;

namespace ElviDex.Public.Rhino.Material
{
    /// <summary>
    /// This class converts ElviDex materials to Rhino DisplayMaterials
    /// </summary>
    [Export(typeof(ISdToRhMaterialConverter)), PartCreationPolicy(CreationPolicy.Shared)]
    public class SdToRhMaterialConverterSingleton : ISdToRhMaterialConverter
    {
        /// <inheritdoc/>
        [Import]
        public IHashingUtilities HashingUtilities { private get; set; }
        /// <inheritdoc/>
        [Import]
        public IAssetUtilities AssetUtilities { private get; set; }
        /// <inheritdoc/>
        [Import(AllowDefault = true)]
        public IInstanceInfoPublic InstanceInfoPublic { private get; set; }
        /// <inheritdoc/>
        [Import]
        public IAsyncHelper AsyncHelper { private get; set; }
        /// <summary>
        /// True only when an IInstanceInfoPublic was imported and reports it is not in headless
        /// worker mode; with no import (AllowDefault leaves it null) URL textures resolve to an
        /// empty path and are skipped without a message.
        /// </summary>
        private bool DownloadImages => InstanceInfoPublic is { RunningInHeadlessElviDexWorkerMode: false };

        /// <summary>
        /// Severity levels stored as the first item of each message tuple: errors are 20, warnings
        /// 10.
        /// </summary>
        private readonly int _error = 20;
        private readonly int _warning = 10;

        /// <summary>
        /// The list must not be null; entries are never merged, so the same warning can appear once
        /// per texture.
        /// </summary>
        public void AddRuntimeMessage(IList<Tuple<int, string>> messages, int level, string message)
        {
            messages.Add(new Tuple<int, string>(level, message));
        }

        /// <inheritdoc/>
        public DisplayMaterial DisplayMaterialFromElviDexMaterial(IMaterial mat, bool simulateGltf2)
        {
            // Discards the messages; callers that need the texture warnings use the overload with
            // the out parameter.
            return DisplayMaterialFromElviDexMaterial(mat, simulateGltf2, out _);
        }

        #region Texture operations on file system

        /// <summary>
        /// Returns a texture file that contains RGBA as grey scales.
        /// Based on colorMapFile the transparency map is computed and saved on disk.
        /// The filename of the saved transparency map is returned.
        /// </summary>
        /// <param name="colorMapFile">Filename of the color map, on disk.</param>
        /// <param name="mat">The material</param>
        /// <param name="forceBlendMode">Force blend mode, used for transparent materials with RGBA textures</param>
        private string GetTransparencyMapFromAlphaChannel(string colorMapFile, IMaterial mat, bool forceBlendMode = false)
        {
            // Blend mode, or a blend forced by the legacy path, yields a greyscale map of
            // continuous alpha; Mask yields a black-and-white map; any other alpha mode returns
            // null.
            if (forceBlendMode || mat.AlphaMode == MaterialAlphaMode.Blend)
            {
                // The derived name holds every value the pixels depend on, so new settings give a
                // new file and the same settings reuse the old one; e.g. C:\t\wood.png with Blend,
                // transparency 0 and color alpha 255 becomes C:\t\wood_T_Blend_0_255.png.
                string targetName = $"{Path.Combine(Path.GetDirectoryName(colorMapFile), Path.GetFileNameWithoutExtension(colorMapFile))}_T_{mat.AlphaMode}_{mat.Transparency}_{mat.Color.A}{Path.GetExtension(colorMapFile)}";

                // A map already on disk is returned as is, without reading the color map at all.
                if (File.Exists(targetName))
                    return targetName;

                using (var colorMap = new Bitmap(colorMapFile))
                using (var wTransparencyTextureBmp = new DirectBitmap(colorMap))
                {
                    for (int w = 0; w < wTransparencyTextureBmp.Width; ++w)
                    {
                        for (int h = 0; h < wTransparencyTextureBmp.Height; ++h)
                        {
                            // Worked example: V2 with color alpha 128 and pixel alpha 255 gives
                            // 128.0, so grey 128; V1 with transparency 0.4 and pixel alpha 255
                            // gives 153.0. The pixel's RGB is not used.
                            var myPixel = wTransparencyTextureBmp.GetPixel(w, h);
                            // alpha of the constant color for v2, material transparency for v1
                            var alpha = mat.Version == MaterialVersion.V2
                                ? mat.Color.A / 255.0 * myPixel.A
                                : (1.0 - mat.Transparency) * myPixel.A;

                            // always return a grey
                            int alphaInt = (int)Math.Round(alpha);
                            // Three-argument FromArgb makes an opaque grey, so the alpha value is
                            // carried in the RGB channels and not in the alpha channel.
                            wTransparencyTextureBmp.SetPixel(w, h, Color.FromArgb(alphaInt, alphaInt, alphaInt));
                        }
                    }
                    wTransparencyTextureBmp.Bitmap.Save(targetName);
                }

                return targetName;
            }
            else if (mat.AlphaMode == MaterialAlphaMode.Mask)
            {
                // The cutoff is part of this name because it decides which pixels turn opaque.
                string targetName = $"{Path.Combine(Path.GetDirectoryName(colorMapFile), Path.GetFileNameWithoutExtension(colorMapFile))}_T_{mat.AlphaMode}_{mat.AlphaCutoff}_{mat.Transparency}_{mat.Color.A}{Path.GetExtension(colorMapFile)}";

                if (File.Exists(targetName))
                    return targetName;

                using (var colorMap = new Bitmap(colorMapFile))
                using (var wTransparencyTextureBmp = new DirectBitmap(colorMap))
                {
                    for (int w = 0; w < wTransparencyTextureBmp.Width; ++w)
                    {
                        for (int h = 0; h < wTransparencyTextureBmp.Height; ++h)
                        {
                            var myPixel = wTransparencyTextureBmp.GetPixel(w, h);
                            // alpha of the constant color for v2, material transparency for v1
                            var pixelAlpha = mat.Version == MaterialVersion.V2
                                ? mat.Color.A / 255.0 * myPixel.A
                                : (1.0 - mat.Transparency) * myPixel.A;

                            int alpha = 0;
                            // The cutoff is scaled to 0..255: with cutoff 0.5 the limit is 127.5,
                            // so a computed alpha of 128 becomes white and 127 becomes black.
                            if (pixelAlpha >= 255 * mat.AlphaCutoff)
                                alpha = 255;

                            // always return a grey
                            wTransparencyTextureBmp.SetPixel(w, h, Color.FromArgb(alpha, alpha, alpha));
                        }
                    }
                    wTransparencyTextureBmp.Bitmap.Save(targetName);
                }

                return targetName;
            }

            // Null here means an opaque alpha mode; the callers test for null and then keep the
            // material's transparency as set before.
            return null;
        }

        /// <summary>
        /// Bakes the constant color into the color texture
        /// </summary>
        private string GetColorMapBaked(string colorMapFile, IMaterial mat)
        {
            // Named after the RGB of the constant color only; e.g. wood.png with color (255,128,0)
            // becomes wood_C_255_128_0.png.
            string targetName = $"{Path.Combine(Path.GetDirectoryName(colorMapFile), Path.GetFileNameWithoutExtension(colorMapFile))}_C_{mat.Color.R}_{mat.Color.G}_{mat.Color.B}{Path.GetExtension(colorMapFile)}";

            if (File.Exists(targetName))
                return targetName;

            using (var colorMap = new Bitmap(colorMapFile))
            using (var wColorTextureBmp = new DirectBitmap(colorMap))
            {
                for (int w = 0; w < wColorTextureBmp.Width; ++w)
                {
                    for (int h = 0; h < wColorTextureBmp.Height; ++h)
                    {
                        // Each channel is scaled by the constant color: color (255,128,0) on pixel
                        // (200,200,200) gives (200,100,0), since 128/255*200 = 100.39 truncates to
                        // 100.
                        var constantColor = mat.Color;
                        var image = wColorTextureBmp.GetPixel(w, h);

                        // Three-argument FromArgb makes the result opaque, so any alpha in the
                        // texture is dropped here and handled only by the separate transparency
                        // map.
                        wColorTextureBmp.SetPixel(w, h,
                            Color.FromArgb(
                                (int)(constantColor.R / 255.0 * image.R),
                                (int)(constantColor.G / 255.0 * image.G),
                                (int)(constantColor.B / 255.0 * image.B)
                            ));
                    }
                }
                // Saved next to the source, where the File.Exists check above finds it on the next
                // call.
                wColorTextureBmp.Bitmap.Save(targetName);
            }

            return targetName;
        }
        #endregion

        /// <inheritdoc/>
        public DisplayMaterial DisplayMaterialFromElviDexMaterial(IMaterial mat, bool simulateGltf2, out IEnumerable<Tuple<int, string>> messages)
        {
            // Collects messages from every texture step; it is handed out even when empty.
            var _messages = new List<Tuple<int, string>>();
            DisplayMaterial material = null;
            // An attached Rhino material takes precedence over all other material data; it is
            // copied rather than shared, and on this path simulateGltf2 and the textures are not
            // consulted.
            if (mat is IRhMaterial iRhMat && iRhMat.RhinoDisplayMaterial != null)
            {
                material = new DisplayMaterial(iRhMat.RhinoDisplayMaterial);
                // The back face mirrors the front, as on every path, so both sides render alike.
                material.BackDiffuse = material.Diffuse;
                material.BackEmission = material.Emission;
                material.BackShine = material.Shine;
                material.BackSpecular = material.Specular;
                material.BackTransparency = material.Transparency;
            }
            else if (mat.Version == MaterialVersion.V2)
            {
                material = new DisplayMaterial();
                material.Diffuse = mat.Color;
                material.BackDiffuse = mat.Color;

                double metalness = mat.Metalness;
                // Metalness maps to a grey specular: 0.5 gives (int)127.5 = 127; values outside 0
                // to 1 make Color.FromArgb throw.
                material.Specular = Color.FromArgb((int)(metalness * 255), (int)(metalness * 255), (int)(metalness * 255));
                material.BackSpecular = material.Specular;
                material.Shine = mat.Metalness;
                material.BackShine = material.Shine;

                // With simulation, transparency follows the glTF alpha mode and any other mode
                // keeps the DisplayMaterial's default; without it the material's own transparency
                // value is used.
                if (simulateGltf2)
                {
                    if (mat.AlphaMode == MaterialAlphaMode.Blend)
                    {
                        // E.g. color alpha 64 gives 1 - 0.251 = 0.749.
                        material.Transparency = 1.0 - (mat.Color.A / 255.0);
                        material.BackTransparency = material.Transparency;
                    }
                    else if (mat.AlphaMode == MaterialAlphaMode.Mask)
                    {
                        // E.g. alpha 128 gives 0.502, so cutoff 0.5 makes the material fully
                        // opaque and cutoff 0.6 fully transparent.
                        var alpha = mat.Color.A / 255.0;

                        // Mask is all or nothing; alpha at or above the cutoff is opaque, as in
                        // the texture path.
                        material.Transparency = alpha >= mat.AlphaCutoff ? 0.0 : 1.0;
                        material.BackTransparency = material.Transparency;
                    }
                }
                else
                {
                    material.Transparency = mat.Transparency;
                    material.BackTransparency = material.Transparency;
                }

                // A texture is looked up by URI first, else by bitmap; one with neither leaves
                // tempFile null and is reported as invalid.
                if (mat.HasTexture(TextureType.Color))
                {
                    string content_type = "";
                    var tempFile = (string)null;

                    ITexture tex = mat.GetTexture(TextureType.Color);
                    if (tex.HasValidUri)
                        tempFile = GetTextureFileLocalFromUrl(tex.Uri, out content_type, _messages);
                    else if (tex.HasValidBitmap)
                        tempFile = GetTextureFileLocalFromBitmap(tex.Bitmap, out content_type, _messages);

                    // Three outcomes: null means failure, with details already in the messages; an
                    // empty string means downloads are off, and nothing is applied or reported;
                    // otherwise it is a local path.
                    if (tempFile == null)
                    {
                        AddRuntimeMessage(_messages, _error, "Color texture is not valid");
                    }
                    else if (content_type.EndsWith("svg+xml", StringComparison.OrdinalIgnoreCase))
                    {
                        // SVG and GIF are detected by content type and left off the material,
                        // though the file stays on disk.
                        AddRuntimeMessage(_messages, _warning, "SVG textures can be displayed by ElviDex's viewer, but not in Rhino");
                    }
                    else if (content_type.EndsWith("gif", StringComparison.OrdinalIgnoreCase))
                    {
                        AddRuntimeMessage(_messages, _warning, "GIF textures can be displayed by ElviDex's viewer, but not in Rhino");
                    }
                    else if (tempFile.Length > 0)
                    {
                        // The glTF simulation bakes the constant color into the texture and
                        // derives a transparency map from the texture's alpha channel.
                        if (simulateGltf2)
                        {
                            string filenameColorbaked = GetColorMapBaked(tempFile, mat);
                            if (filenameColorbaked != null)
                            {
                                // The color now lives in the baked texture, so diffuse is set to
                                // white instead of keeping the constant color.
                                material.Diffuse = Color.White;
                                material.BackDiffuse = Color.White;
                                // Set on the front face first; a failure is only a warning and the
                                // code continues.
                                if (!material.SetBitmapTexture(filenameColorbaked, true))
                                    AddRuntimeMessage(_messages, _warning, "Setting color texture failed");
                                // The back face is given the texture the front now holds, keeping
                                // both sides in step.
                                material.SetBitmapTexture(material.GetBitmapTexture(true), false);
                            }

                            // Null for an opaque alpha mode, in which case the transparency set
                            // above stays in force.
                            string filenameTransparency = GetTransparencyMapFromAlphaChannel(tempFile, mat);
                            if (filenameTransparency != null)
                            {
                                // Material transparency is set to zero so that the map alone
                                // decides what shows through.
                                material.Transparency = 0;
                                material.BackTransparency = material.Transparency;
                                if (!material.SetTransparencyTexture(filenameTransparency, true))
                                    AddRuntimeMessage(_messages, _warning, "Setting transparency texture failed");
                                material.SetTransparencyTexture(material.GetTransparencyTexture(true), false);
                            }
                        }
                        else
                        {
                            // Without simulation the downloaded or saved file is used unchanged.
                            if (!material.SetBitmapTexture(tempFile, true))
                                AddRuntimeMessage(_messages, _warning, "Setting color texture failed");
                            material.SetBitmapTexture(material.GetBitmapTexture(true), false);
                        }
                    }
                }
            }
            else
            {
                // Materials that are neither Rhino-backed nor V2: TypeFamily 1 to 4 pick fixed
                // presets, and any other value falls back to metalness.
                material = new DisplayMaterial();

                // fix the specular color based on material family 
                if (mat.TypeFamily == 1)
                {
                    material.Specular = Color.FromArgb(211, 211, 211);
                }
                else if (mat.TypeFamily == 2)
                {
                    material.Specular = Color.FromArgb(40, 40, 40);
                }
                else if (mat.TypeFamily == 3)
                {
                    material.Specular = Color.FromArgb(205, 205, 205);
                }
                else if (mat.TypeFamily == 4)
                {
                    material.Specular = Color.FromArgb(211, 211, 211);
                }
                else
                {
                    double metalness = mat.Metalness;
                    material.Specular = Color.FromArgb((int)(metalness * 255), (int)(metalness * 255), (int)(metalness * 255));
                }
                // Families 1 and 4 share the same light grey specular and family 2 is nearly
                // black; the back face copies whichever was chosen.
                material.BackSpecular = material.Specular;

                material.Diffuse = mat.Color;
                material.BackDiffuse = mat.Color;

                // fix the shine based on material family
                if (mat.TypeFamily == 1)
                {
                    // Shine rises from 0 for family 1 to 0.9 for family 4; e.g. family 3 gives 0.5
                    // whatever the metalness.
                    material.Shine = 0;
                }
                else if (mat.TypeFamily == 2)
                {
                    material.Shine = 0.1;
                }
                else if (mat.TypeFamily == 3)
                {
                    material.Shine = 0.5;
                }
                else if (mat.TypeFamily == 4)
                {
                    material.Shine = 0.9;
                }
                else
                {
                    material.Shine = mat.Metalness;
                }
                material.BackShine = material.Shine;

                // fix the transparency based on material family
                if (mat.TypeFamily == 4)
                {
                    // Family 4 is always half transparent, overriding the material's own value.
                    material.Transparency = 0.5;
                }
                else
                {
                    material.Transparency = mat.Transparency;
                }
                material.BackTransparency = material.Transparency;

                if (mat.HasTexture(TextureType.Color))
                {
                    string content_type = "";
                    var tempFile = (string)null;

                    ITexture tex = mat.GetTexture(TextureType.Color);
                    if (tex.HasValidUri)
                        tempFile = GetTextureFileLocalFromUrl(tex.Uri, out content_type, _messages);
                    else if (tex.HasValidBitmap)
                        tempFile = GetTextureFileLocalFromBitmap(tex.Bitmap, out content_type, _messages);

                    if (tempFile == null)
                    {
                        AddRuntimeMessage(_messages, _error, "Color texture is not valid");
                    }
                    else if (content_type.EndsWith("svg+xml", StringComparison.OrdinalIgnoreCase))
                    {
                        AddRuntimeMessage(_messages, _warning, "SVG textures can be displayed by ElviDex's viewer, but not in Rhino");
                    }
                    else if (content_type.EndsWith("gif", StringComparison.OrdinalIgnoreCase))
                    {
                        AddRuntimeMessage(_messages, _warning, "GIF textures can be displayed by ElviDex's viewer, but not in Rhino");
                    }
                    else if (tempFile.Length > 0)
                    {
                        // On this path the texture is applied unchanged even under glTF
                        // simulation; no color baking is done.
                        if (!material.SetBitmapTexture(tempFile, true))
                            AddRuntimeMessage(_messages, _warning, "Setting color texture failed");
                        material.SetBitmapTexture(material.GetBitmapTexture(true), false);

                        // The alpha map is built only for a material with some transparency, and
                        // it is forced into the blend branch whatever AlphaMode says. The V1
                        // formula then applies: transparency 0.4 and pixel alpha 255 give grey
                        // 153.
                        if (simulateGltf2 && mat.Transparency > 0)
                        {
                            string filenameTransparency = GetTransparencyMapFromAlphaChannel(tempFile, mat, true);
                            if (filenameTransparency != null)
                            {
                                material.Transparency = 0;
                                material.BackTransparency = material.Transparency;
                                if (!material.SetTransparencyTexture(filenameTransparency, true))
                                    AddRuntimeMessage(_messages, _warning, "Setting transparency texture failed");
                                // The back face takes the map from the same file name rather than
                                // from the front's texture.
                                material.SetTransparencyTexture(filenameTransparency, false);
                            }
                        }
                    }
                }

                // add bump map via environment
                // disabled for glTF2 simulation for now, as there is seemingly no bump mapping for rendering in Rhino
                if (!simulateGltf2 && mat.HasTexture(TextureType.Bump))
                {
                    string content_type = "";
                    var tempFile = (string)null;

                    // Resolved the same way as the color texture, with the same null, empty, SVG
                    // and GIF rules.
                    ITexture tex = mat.GetTexture(TextureType.Bump);
                    if (tex.HasValidUri)
                        tempFile = GetTextureFileLocalFromUrl(tex.Uri, out content_type, _messages);
                    else if (tex.HasValidBitmap)
                        tempFile = GetTextureFileLocalFromBitmap(tex.Bitmap, out content_type, _messages);

                    if (tempFile == null)
                    {
                        AddRuntimeMessage(_messages, _error, "Bump texture is not valid");
                    }
                    else if (content_type.EndsWith("svg+xml", StringComparison.OrdinalIgnoreCase))
                    {
                        AddRuntimeMessage(_messages, _warning, "SVG textures can be displayed by ElviDex's viewer, but not in Rhino");
                    }
                    else if (content_type.EndsWith("gif", StringComparison.OrdinalIgnoreCase))
                    {
                        AddRuntimeMessage(_messages, _warning, "GIF textures can be displayed by ElviDex's viewer, but not in Rhino");
                    }
                    else if (tempFile.Length > 0)
                    {
                        // Set on the front, then the front's bump texture is copied to the back.
                        if (!material.SetBumpTexture(tempFile, true))
                            AddRuntimeMessage(_messages, _warning, "Setting bump texture failed");
                        material.SetBumpTexture(material.GetBumpTexture(true), false);
                    }
                }

                // add transparency map via environment
                // disabled for glTF2 simulation for now, as the RGBA transparency texture seems to work okay
                if (!simulateGltf2 && mat.HasTexture(TextureType.Transparency))
                {
                    string content_type = "";
                    var tempFile = (string)null;

                    // Resolved the same way as the color texture; the file is applied as is, with
                    // no alpha conversion.
                    ITexture tex = mat.GetTexture(TextureType.Transparency);
                    if (tex.HasValidUri)
                        tempFile = GetTextureFileLocalFromUrl(tex.Uri, out content_type, _messages);
                    else if (tex.HasValidBitmap)
                        tempFile = GetTextureFileLocalFromBitmap(tex.Bitmap, out content_type, _messages);

                    if (tempFile == null)
                    {
                        AddRuntimeMessage(_messages, _error, "Transparency texture is not valid");
                    }
                    else if (content_type.EndsWith("svg+xml", StringComparison.OrdinalIgnoreCase))
                    {
                        AddRuntimeMessage(_messages, _warning, "SVG textures can be displayed by ElviDex's viewer, but not in Rhino");
                    }
                    else if (content_type.EndsWith("gif", StringComparison.OrdinalIgnoreCase))
                    {
                        AddRuntimeMessage(_messages, _warning, "GIF textures can be displayed by ElviDex's viewer, but not in Rhino");
                    }
                    else if (tempFile.Length > 0)
                    {
                        if (!material.SetTransparencyTexture(tempFile, true))
                            AddRuntimeMessage(_messages, _warning, "Setting transparency texture failed");
                        // The back face gets the front's transparency texture, as with the color
                        // and bump maps.
                        material.SetTransparencyTexture(material.GetTransparencyTexture(true), false);
                    }
                }
            }

            // Always assigned, possibly to an empty list.
            messages = _messages;

            // Never null here, as each of the three branches creates a DisplayMaterial.
            return material;
        }

        /// <summary>
        /// Download an image specified by <paramref name="uri"/> to the temp folder
        /// and return its local filename.
        /// The content type is returned in <paramref name="content_type"/>.
        /// </summary>
        public string GetTextureFileLocalFromUrl(
            Uri uri,
            out string content_type,
            IList<Tuple<int, string>> msg)
        {
            // Set first so that every early return leaves an empty content type.
            content_type = "";

            // An empty string, not null, means nothing to load and no error; callers skip such a
            // texture without a message.
            if (!DownloadImages || uri == null)
                return "";

            // Only https URLs go on: other schemes add an error, http adds a warning, and both
            // return null.
            if (uri.Scheme != Uri.UriSchemeHttp && uri.Scheme != Uri.UriSchemeHttps)
            {
                AddRuntimeMessage(msg, _error, "Not a valid http or https URL");
                return null;
            }
            else if (uri.Scheme == Uri.UriSchemeHttp)
            {
                AddRuntimeMessage(msg, _warning, "We recommend using https URLs");
                return null;
            }

            // Filename from URL
            string pathname = uri.AbsolutePath;
            string basename = pathname.Substring(pathname.LastIndexOf("/") + 1);

            if (basename.Length <= 0)
            {
                AddRuntimeMessage(msg, _error, "Not a valid URL (relative path)");
                return null;
            }

            // Checked because the name's extension is reused in a local file name.
            char[] invalidPathChars = Path.GetInvalidFileNameChars();
            if (basename.IndexOfAny(invalidPathChars) >= 0)
            {
                AddRuntimeMessage(msg, _error, "Not a valid URL (invalid chars in relative path)");
                return null;
            }

            // Local filename based on URI
            string localFilename = Path.GetTempPath() + $"ElviDexTexture_" + HashingUtilities.CalculateMD5Hash(uri.ToString());
            var dotIndex = basename.LastIndexOf(".");
            if (dotIndex >= 0)
            {
                // The text after the last dot becomes the extension: wood.png gives png, while
                // wood. gives an empty string and no extension is added.
                var ext = basename.Substring(dotIndex + 1);
                if (ext.Length > 0)
                    localFilename += "." + ext;
            }

            // Guess type from local file path
            var content_type_guess = AssetUtilities.ContentTypeFromFileName(localFilename, "unknown");

            // this is a workaround to allow Rhino to render the new PBR materials without deleting everything from %appdata%
            if (File.Exists(localFilename))
            {
                // A cached file skips the download; its content type is only guessed from the
                // extension, and size-check failures are ignored.
                content_type = content_type_guess;

                try
                {
                    CheckImageSize(localFilename, msg);
                }
                catch
                {
                    // image can't be read, but we want to use it anyway
                }

                return localFilename;
            }

            using (HttpClient client = new HttpClient())
            {
                try
                {
                    #region Synchronized code of client.GetAsync(uri)
                    string _content_type = null;
                    AsyncHelper.RunSync(async () =>
                    {
                        // A non-success status raises an exception carrying the status code and
                        // reason phrase.
                        using (var response = await client.GetAsync(uri))
                        {
                            if (response.IsSuccessStatusCode)
                            {
                                var fileStream = await response.Content.ReadAsStreamAsync();
                                // File.Create overwrites any old file; the body is written before
                                // the content type is checked, which is why rejected downloads are
                                // deleted below.
                                using (var output = File.Create(localFilename))
                                {
                                    fileStream.Seek(0, SeekOrigin.Begin);
                                    fileStream.CopyTo(output);
                                }
                                // MediaType excludes parameters such as charset; a missing header
                                // leaves null.
                                _content_type = response.Content.Headers.ContentType?.MediaType;
                            }
                            else
                                throw new Exception($"Texture image download failed, status code {response.StatusCode}: " + response.ReasonPhrase);
                        }
                    });
                    #endregion Synchronized code of client.GetAsync(uri)

                    content_type = _content_type;

                    // A missing or generic binary type falls back to the guess from the extension;
                    // a guess of "unknown" then fails the image/ check below.
                    if (string.IsNullOrEmpty(content_type) || content_type == "application/binary")
                    {
                        // Reset content type
                        content_type = content_type_guess;

                        if (!string.IsNullOrEmpty(content_type))
                            AddRuntimeMessage(msg, _warning, "No Content-Type was specified, guessing " + content_type + " from URL.");
                    }

                    if (string.IsNullOrEmpty(content_type))
                    {
                        AddRuntimeMessage(msg, _error, "No Content-Type was specified, guessing failed.");
                        File.Delete(localFilename);
                        return null;
                    }

                    // Two checks follow: the type must be an image, and it must end in jpeg, png,
                    // gif, bmp or svg+xml; e.g. image/webp passes the first and fails the second.
                    if (!content_type.StartsWith("image/", StringComparison.OrdinalIgnoreCase))
                    {
                        AddRuntimeMessage(msg, _error, "Unsupported Content-Type: " + content_type);
                        AddRuntimeMessage(msg, _error, "Use image/jpeg, image/png, image/bmp, image/gif, or image/svg+xml instead");
                        File.Delete(localFilename);
                        return null;
                    }

                    if (!content_type.EndsWith("jpeg", StringComparison.OrdinalIgnoreCase) &&
                        !content_type.EndsWith("png", StringComparison.OrdinalIgnoreCase) &&
                        !content_type.EndsWith("gif", StringComparison.OrdinalIgnoreCase) &&
                        !content_type.EndsWith("bmp", StringComparison.OrdinalIgnoreCase) &&
                        !content_type.EndsWith("svg+xml", StringComparison.OrdinalIgnoreCase))
                    {
                        AddRuntimeMessage(msg, _error, "Unsupported Content-Type: " + content_type);
                        AddRuntimeMessage(msg, _error, "Use image/jpeg, image/png, image/bmp, image/gif, or image/svg+xml instead");
                        File.Delete(localFilename);
                        return null;
                    }

                    // SVG is not loaded as a Bitmap, so only raster types get the size check; an
                    // unreadable file throws into the catch below and is deleted.
                    if (!content_type.EndsWith("svg+xml", StringComparison.OrdinalIgnoreCase))
                        CheckImageSize(localFilename, msg);
                }
                catch (Exception ex)
                {
                    // Any failure, including a non-success status, becomes an error message with a
                    // null result; a partly written or unreadable file is deleted so that the cache
                    // check above never reuses it.
                    AddRuntimeMessage(msg, _error, ex.Message);
                    File.Delete(localFilename);
                    return null;
                }
            }

            // Reached only after every check has passed, though warnings may still have been
            // added.
            return localFilename;
        }

        /// <summary>
        /// Save a bitmap to a temporary file and return its local filename.
        /// </summary>
        public string GetTextureFileLocalFromBitmap(
            Bitmap bitmap,
            out string content_type,
            List<Tuple<int, string>> msg)
        {
            // Always PNG, because the bitmap is written with the PNG encoder; it is set even if
            // saving fails.
            content_type = "image/png";

            // Named by the bitmap object's hash code, so repeated calls with one instance reuse
            // one name; the file is rewritten on every call.
            var tmpFilename = Path.GetTempPath() + $"ElviDexTexture_" + bitmap.GetHashCode() + ".png";

            // Checked before saving so that a failed save can still return a file written by an
            // earlier call.
            var fileExists = File.Exists(tmpFilename);
            try
            {
                bitmap.Save(tmpFilename, System.Drawing.Imaging.ImageFormat.Png);
            }
            catch (Exception ex)
            {
                AddRuntimeMessage(msg, _error, "Saving of texture image failed: " + ex.Message);

                // If file exists, we may use it even if saving was not possible.
                return fileExists ? tmpFilename : null;
            }

            return tmpFilename;
        }

        /// <summary>
        /// Check an image's dimensions and log issues.
        /// </summary>
        /// <returns></returns>
        public bool CheckImageSize(string localFilename, IList<Tuple<int, string>> msg)
        {
            bool ret = true;
            // The bitmap is disposed when the check ends, which releases the file; unreadable
            // files throw to the caller.
            using Bitmap bm = new Bitmap(localFilename);

            // Only the width is tested for a power of two; e.g. 512x256 warns only about being
            // non-square, 300x300 only about the power of two, and 512x512 returns true with no
            // message.
            if (bm.Width != bm.Height)
            {
                AddRuntimeMessage(msg, _warning, "Image size is not square, it will be scaled.");
                ret = false;
            }
            if (!IsPowerOfTwo(bm.Width))
            {
                AddRuntimeMessage(msg, _warning, "Image size is not a power of 2, it will be scaled for optimum viewer performance.");
                ret = false;
            }
            return ret;
        }

        /// <summary>
        /// Return true if and only if x is a power of 2.
        /// </summary>
        public bool IsPowerOfTwo(int x)
        {
            // x & (x-1) clears the lowest set bit and leaves zero only when one bit is set: 8 & 7
            // = 0 gives true, 6 & 5 = 4 gives false; zero is excluded explicitly.
            return (x != 0) && ((x & (x - 1)) == 0);
        }
    }
}
