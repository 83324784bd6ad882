/*
 * Builds one glTF asset from a sequence of chunk inputs. Each data tree is added to a builder
 * resolved from the container, and that builder then produces the asset. The output is always glTF
 * v2 with the Z-up to Y-up rotation requested.
 */
using ElviDex.Common.Container;
using ElviDex.Public.Gltf;
using ElviDex.Public.Grasshopper.SdDtf.Util;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using System.Collections.Generic;

namespace ElviDex.Public.Grasshopper.SdDtf
{
  public class GhStructureToSdtfGltfAssetConverterSingleton : IGhStructureToSdtfGltfAssetConverter
  {
    public IIocContainer Container { private get; set; }

    public IGltfV1Asset CreateAssetFromChunkInputs(IEnumerable<IGhSdDtfChunkData> chunkInputArgs)
    {
      // Fixed settings: every chunk is built as glTF v2, and the rotation matrix is requested for
      // each one.
      bool useGltfV1 = false;
      bool applyZUpToYUpTransformInCaseGltfV2 = true;

      using (ISdtfGltfAssetBuilder sdtfBuilder = this.Container.Resolve<ISdtfGltfAssetBuilder>())
      {
        foreach (IGhSdDtfChunkData chunkData in chunkInputArgs)
        {
          GH_Structure<IGH_Goo> gh_structure = chunkData.GH_Structure;
          // Structures the builder rejects are skipped silently instead of raising an error.
          if (sdtfBuilder.IsObjectSupported(gh_structure))
            sdtfBuilder.AddChunk(gh_structure, chunkData.Name, chunkData.Attributes, useGltfV1, applyZUpToYUpTransformInCaseGltfV2);
        }
        // The asset is created inside the using block, so the builder is disposed only after
        // CreateAsset returns.
        return sdtfBuilder.CreateAsset();
      }
    }
  }
}
