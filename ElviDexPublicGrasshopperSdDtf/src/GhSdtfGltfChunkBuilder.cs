/*
 * Converts a Grasshopper data tree into a glTF node hierarchy. The outer node has one child per
 * branch, named from the branch path indices, and each branch node holds one entry per item, named
 * by the item's position in the branch. CreateChunk walks the paths in order and hands each branch
 * to CreateNodeFromBranch. That method resolves a fresh node builder and tries, per item, mesh,
 * then polyline, then point conversion, with a null node as the fallback. The setter-injected
 * collaborators are dereferenced without checks, so they must be assigned before CreateChunk runs.
 */
using Rhino.Geometry;
using ElviDex.Common.Container;
using ElviDex.Common.Rhino.Geometry;
using ElviDex.Public.Gltf;
using ElviDex.Public.Grasshopper.Attributes;
using ElviDex.Public.Grasshopper.SdDtf.Util;
using ElviDex.Public.Grasshopper.Utilities;
using ElviDex.Public.Material;
using ElviDex.Public.Rhino.Gltf;
using ElviDex.Public.SdDtf.Util;
using Grasshopper.Kernel.Types;
using Grasshopper.Kernel.Data;
using System;
using System.Collections;
using System.Collections.Generic;

namespace ElviDex.Public.Grasshopper.SdDtf
{
  public class GhSdtfGltfChunkBuilder : ISdtfGltfChunkBuilder
  {
    /// <summary>
    /// Rotation that carries the +Z axis onto +Y about the origin, so Rhino's Z-up geometry stands
    /// upright in a Y-up glTF scene.
    /// </summary>
    private global::Rhino.Geometry.Transform TransformZUpToYUp =
     global::Rhino.Geometry.Transform.Rotation(
       new Vector3d(0, 0, 1),
       new Vector3d(0, 1, 0),
       new Point3d(0, 0, 0));

    public GhSdtfGltfChunkBuilder()
    { }

    #region ISdtfGltfChunkBuilder

    /// <summary>
    /// SdtfGltfAssetBuilder picks the highest Priority among the builders that support an object,
    /// so a supporting builder with a value above 0 would take precedence over this one.
    /// </summary>
    public int Priority { get => 0; }

    #endregion

    #region IGhSdtfGltfChunkBuilder

    /// <summary>
    /// These setters are write-only from outside; each must be set before CreateChunk, since the
    /// code calls through them with no null checks.
    /// </summary>
    public ISdtfUtils SdtfUtils { private get; set; }

    public IGltfV1ComponentFactory GltfV1ComponentFactory { private get; set; }

    public IRhGeometryDiscretizer RhGeometryDiscretizer { private get; set; }

    public IGhCasting GhCasting { private get; set; }

    public IIocContainer Container { private get; set; }

    public IGltfV1Node CreateChunk(
        object obj,
        string name,
        IDictionary<string, object> attributes,
        bool gltfV1,
        bool applyZUpToYUpTransformInCaseGltfV2)
    {
      // Throws instead of returning null, so the failure reaches the caller of AddChunk rather
      // than turning into a false result.
      if (!(obj is GH_Structure<IGH_Goo> gh_st))
        throw new Exception("Not a GH Structure");
      IList<IGltfV1Node> childrenNodes = new List<IGltfV1Node>();
      for (int i = 0; i < gh_st.PathCount; i++)
      {
        GH_Path gh_path = gh_st.get_Path(i);
        // Each branch node's name is derived only from its path's index array, so branches are
        // told apart by path.
        string branchName = this.SdtfUtils.StringifyIntArray(gh_path.Indices);
        IList branch = gh_st.get_Branch(gh_path);
        childrenNodes.Add(this.CreateNodeFromBranch(branchName, branch, gltfV1));
      }
      // The matrix stays null for glTF v1, or when the flag is false, which leaves the outer node
      // untransformed.
      float[] matrix = null;
      if (!gltfV1 & applyZUpToYUpTransformInCaseGltfV2)
        matrix = this.TransformZUpToYUp.ToFloatArray(false);
      return this.GltfV1ComponentFactory.GltfV1Node(childrenNodes, name, matrix);
    }

    #endregion

    private IGltfV1Node CreateNodeFromBranch(
      string branchName,
      IList branch,
      bool gltfV1)
    {
      // A fresh builder per branch keeps one branch's nodes out of the next; it is released after
      // its nodes are created.
      IRhGltfNodeBuilder nodeBuilder = this.Container.Resolve<IRhGltfNodeBuilder>();
      int itemIndex = 0;
      foreach (IGH_Goo grasshopperItem in branch)
      {
        // The index is taken and advanced before any conversion, so skipped items still use up a
        // name: the third item is named "2" even if the first two became null nodes.
        string name = itemIndex.ToString();
        ++itemIndex;
        object objectFromGrasshopper = null;
        IMaterial sdMaterial = null;
        ISdGhObjectAttributes objectAttributes;
        // Material lookup runs before unwrapping; sdMaterial stays null when there is no attribute
        // or no material.
        if (this.GhCasting.TryExtractHyperAttribute(grasshopperItem, out objectAttributes) 
          && this.GhCasting.TryGetMaterialFromAttributes(objectAttributes, out IMaterial material, true))
          sdMaterial = material;
        if (!this.GhCasting.UnwrapObjectFromGrasshopper(grasshopperItem, out objectFromGrasshopper))
        {
          nodeBuilder.AddNullNode(name);
        }
        else
        {
          Mesh rhMesh = null;
          Polyline rhPolyline = new Polyline();
          Point3d rhPoint = new Point3d();
          // The order of attempts decides the output: an object that converts to a mesh is never
          // tried as a polyline or point.
          if (this.RhGeometryDiscretizer.TryConvertToMesh(objectFromGrasshopper, out rhMesh))
          {
            if (!nodeBuilder.AddMeshToNamedNode(rhMesh, name, sdMaterial))
              nodeBuilder.AddNullNode(name);
          }
          else if (this.RhGeometryDiscretizer.TryConvertToPolyline(objectFromGrasshopper, out rhPolyline))
          {
            if (!nodeBuilder.AddPolylineToNamedNode(rhPolyline, name, sdMaterial))
              nodeBuilder.AddNullNode(name);
          }
          else if (this.RhGeometryDiscretizer.TryConvertToPoint(objectFromGrasshopper, out rhPoint))
          {
            if (!nodeBuilder.AddPointToNamedNode(rhPoint, name, sdMaterial))
              nodeBuilder.AddNullNode(name);
          }
          else
            nodeBuilder.AddNullNode(name);
        }
      }
      IEnumerable<IGltfV1Node> gltfV1Nodes = nodeBuilder.CreateNodes(true, gltfV1, null);
      this.Container.DisposeAndRelease(nodeBuilder);
      return this.GltfV1ComponentFactory.GltfV1Node(gltfV1Nodes, branchName);
    }

    /// <summary>
    /// Nothing is owned here; the branch node builders are already released inside
    /// CreateNodeFromBranch.
    /// </summary>
    public void Dispose() { }

    /// <summary>
    /// This must match the type check in CreateChunk, or AddChunk could select this builder for
    /// input that CreateChunk then rejects.
    /// </summary>
    public bool IsObjectSupported(object obj)
    {
      return obj is GH_Structure<IGH_Goo>;
    }
  }

}
