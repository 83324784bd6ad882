/*
 * Collects Rhino geometry into one in-memory 3dm model and keeps the given buffer view's buffer
 * holding that model's bytes. AddObject adds the geometry, rewrites the whole buffer and the
 * view's length, and returns an accessor whose id is the object's id in the model.
 * CanObjectBeAdded tries the same addition on a throwaway model to learn whether it succeeds and
 * to name the root type.
 */
using System;
using ElviDex.Public.SdDtf;
using ElviDex.Public.SdDtf.Factory;
using Rhino.FileIO;
using Rhino.Geometry;

namespace ElviDex.Public.Rhino.SdDtf.Factory
{
    /// <inheritdoc/>
    public class Rhino3dmSdDtfBufferView : IRhino3dmSdDtfBufferView
    {
        /// <summary>
        /// Type name of points given as <see cref="Point3d"/>, which are packed as point objects
        /// </summary>
        public const string Point3dTypeName = "rhino.point3d";

        /// <summary>
        /// Grows with every added object, so the buffer gets the serialisation of all objects added
        /// so far.
        /// </summary>
        private readonly File3dm file = new File3dm();

        public Rhino3dmSdDtfBufferView(ISdDtfBufferView bufferView)
        {
            BufferView = bufferView;
        }

        private ISdDtfBufferView BufferView { get; }

        /// <summary>
        /// A bare Point3d is wrapped as Point geometry; anything else that is not GeometryBase
        /// gives null.
        /// </summary>
        private static GeometryBase ToGeometry(object obj) => obj is Point3d point ? new Point(point) : obj as GeometryBase;

        /// <inheritdoc/>
        public ISdDtfAccessor AddObject(object obj, ISdDtfComponentFactory factory)
        {
            var geometry = ToGeometry(obj);
            // A null geometry and an addition the model rejects both end as Guid.Empty, so one
            // check covers both.
            var id = geometry == null ? Guid.Empty : file.Objects.Add(geometry, null);
            if (id == Guid.Empty)
                throw new ArgumentException($"Objects of type {obj?.GetType().Name} cannot be written to a 3dm buffer");
            // The buffer belongs to this view alone, so it holds the whole 3dm content.
            BufferView.Buffer.Data = file.ToByteArray();
            BufferView.ByteLength = BufferView.Buffer.Data.Length;
            return factory.CreateAccessor(BufferView, id.ToString());
        }

        /// <inheritdoc/>
        public bool CanObjectBeAdded(object obj, out string rootType)
        {
            var geometry = ToGeometry(obj);
            rootType = null;
            if (geometry == null || new File3dm().Objects.Add(geometry, null) == Guid.Empty)
                return false;
            // For example a Mesh gives "rhino.mesh", while a Point3d gives Point3dTypeName rather
            // than the name of its Point wrapper.
            rootType = obj is Point3d ? Point3dTypeName : "rhino." + geometry.GetType().Name.ToLowerInvariant();
            return true;
        }
    }
}
