using System;
using System.Collections.Generic;
using ElviDex.Public.Material;
using Rhino.Display;

namespace ElviDex.Public.Rhino.Material
{
    /// <summary>
    /// Converts ElviDex materials to Rhino display materials
    /// </summary>
    public interface ISdToRhMaterialConverter
    {
        DisplayMaterial DisplayMaterialFromElviDexMaterial(IMaterial mat, bool simulateGltf2);
        /// <summary>
        /// As above, giving the messages (level 10 warning, 20 error, and the text) about the textures
        /// </summary>
        DisplayMaterial DisplayMaterialFromElviDexMaterial(IMaterial mat, bool simulateGltf2, out IEnumerable<Tuple<int, string>> messages);
    }
}
