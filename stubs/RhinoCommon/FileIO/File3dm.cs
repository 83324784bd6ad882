// Stand-in for the Rhino host (RhinoCommon): a 3dm model in the stand-in's own binary encoding of its objects.
using Rhino.DocObjects;
using Rhino.Geometry;
using System;
using System.Collections.Specialized;
using System.IO;
using System.Text;

namespace Rhino.FileIO
{
    /// <summary>
    /// Objects with their attributes, written as: "SD3DM", version, object count, then per object
    /// its id, attributes (name, user strings) and geometry (type name, user strings, data).
    /// Points, meshes and polyline curves are supported.
    /// </summary>
    public class File3dm
    {
        private const string Magic = "SD3DM";

        public File3dm()
        {
            Objects = new File3dmObjectTable();
        }

        public File3dmObjectTable Objects { get; private set; }

        public byte[] ToByteArray()
        {
            using (var stream = new MemoryStream())
            {
                using (var w = new BinaryWriter(stream, Encoding.UTF8))
                {
                    w.Write(Magic);
                    w.Write(1);
                    w.Write(Objects.Count);
                    foreach (var obj in Objects)
                    {
                        w.Write(obj.Id.ToByteArray());
                        WriteText(w, obj.Attributes?.Name);
                        WriteStrings(w, obj.Attributes?.GetUserStrings() ?? new NameValueCollection());
                        WriteGeometry(w, obj.Geometry);
                    }
                }
                return stream.ToArray();
            }
        }

        /// <summary>
        /// Gives null when the bytes are not in this encoding.
        /// </summary>
        public static File3dm FromByteArray(byte[] bytes)
        {
            try
            {
                using (var r = new BinaryReader(new MemoryStream(bytes), Encoding.UTF8))
                {
                    if (r.ReadString() != Magic)
                        return null;
                    r.ReadInt32();
                    var file = new File3dm();
                    for (int i = r.ReadInt32(); i > 0; i--)
                    {
                        var id = new Guid(r.ReadBytes(16));
                        var attributes = new ObjectAttributes { Name = ReadText(r) };
                        ReadStrings(r, attributes.SetUserString);
                        file.Objects.Add(ReadGeometry(r), attributes, id);
                    }
                    return file;
                }
            }
            catch (Exception ex) when (ex is EndOfStreamException || ex is IOException || ex is ArgumentException)
            {
                return null;
            }
        }

        /// <summary>
        /// The version argument is ignored and true is always returned once the bytes are written,
        /// whereas Rhino writes the 3dm version asked for.
        /// </summary>
        public bool Write(string path, int version)
        {
            File.WriteAllBytes(path, ToByteArray());
            return true;
        }

        /// <summary>
        /// Reads only this stub's own encoding, so a 3dm file saved by Rhino gives null here, while
        /// Rhino reads real 3dm files.
        /// </summary>
        public static File3dm Read(string path)
        {
            return FromByteArray(File.ReadAllBytes(path));
        }

        /// <summary>
        /// Only points, meshes and polyline curves pass here, so other geometry is refused; a Rhino
        /// 3dm model also holds breps, NURBS curves, surfaces and other geometry.
        /// </summary>
        internal static bool IsSupported(GeometryBase geometry)
        {
            return geometry is Point || geometry is Mesh || geometry is PolylineCurve;
        }

        private static void WriteText(BinaryWriter w, string text)
        {
            w.Write(text != null);
            if (text != null)
                w.Write(text);
        }

        private static string ReadText(BinaryReader r)
        {
            return r.ReadBoolean() ? r.ReadString() : null;
        }

        private static void WriteStrings(BinaryWriter w, NameValueCollection strings)
        {
            w.Write(strings.Count);
            foreach (string key in strings.AllKeys)
            {
                w.Write(key);
                WriteText(w, strings[key]);
            }
        }

        private static void ReadStrings(BinaryReader r, Func<string, string, bool> set)
        {
            for (int i = r.ReadInt32(); i > 0; i--)
                set(r.ReadString(), ReadText(r));
        }

        private static void WritePoint(BinaryWriter w, Point3d p)
        {
            w.Write(p.X);
            w.Write(p.Y);
            w.Write(p.Z);
        }

        private static Point3d ReadPoint(BinaryReader r)
        {
            return new Point3d(r.ReadDouble(), r.ReadDouble(), r.ReadDouble());
        }

        private static void WriteGeometry(BinaryWriter w, GeometryBase geometry)
        {
            w.Write(geometry.GetType().Name);
            WriteStrings(w, geometry.GetUserStrings());
            if (geometry is Point point)
            {
                WritePoint(w, point.Location);
            }
            else if (geometry is PolylineCurve curve)
            {
                w.Write(curve.PointCount);
                for (int i = 0; i < curve.PointCount; i++)
                    WritePoint(w, curve.Point(i));
            }
            else
            {
                var mesh = (Mesh)geometry;
                w.Write(mesh.Vertices.Count);
                foreach (var v in mesh.Vertices)
                    WritePoint(w, v);
                w.Write(mesh.Faces.Count);
                foreach (var f in mesh.Faces)
                {
                    w.Write(f.A);
                    w.Write(f.B);
                    w.Write(f.C);
                    w.Write(f.D);
                }
                w.Write(mesh.Normals.Count);
                foreach (var n in mesh.Normals)
                    WritePoint(w, new Point3d(n.X, n.Y, n.Z));
            }
        }

        private static GeometryBase ReadGeometry(BinaryReader r)
        {
            var type = r.ReadString();
            var userStrings = new NameValueCollection();
            ReadStrings(r, (k, v) => { userStrings[k] = v; return true; });
            GeometryBase geometry;
            if (type == nameof(Point))
            {
                geometry = new Point(ReadPoint(r));
            }
            else if (type == nameof(PolylineCurve))
            {
                var points = new Polyline();
                for (int i = r.ReadInt32(); i > 0; i--)
                    points.Add(ReadPoint(r));
                geometry = new PolylineCurve(points);
            }
            else if (type == nameof(Mesh))
            {
                var mesh = new Mesh();
                for (int i = r.ReadInt32(); i > 0; i--)
                    mesh.Vertices.Add(ReadPoint(r));
                for (int i = r.ReadInt32(); i > 0; i--)
                    mesh.Faces.AddFace(r.ReadInt32(), r.ReadInt32(), r.ReadInt32(), r.ReadInt32());
                for (int i = r.ReadInt32(); i > 0; i--)
                {
                    var n = ReadPoint(r);
                    mesh.Normals.Add((float)n.X, (float)n.Y, (float)n.Z);
                }
                geometry = mesh;
            }
            else
            {
                throw new ArgumentException("Unknown geometry type " + type);
            }
            foreach (string key in userStrings.AllKeys)
                geometry.SetUserString(key, userStrings[key]);
            return geometry;
        }
    }
}
