// Stand-in for the Rhino host (RhinoCommon): a vector in 3d space as plain data.
using System;
using System.Globalization;

namespace Rhino.Geometry
{
    public struct Vector3d
    {
        public Vector3d(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public double Length => Math.Sqrt(X * X + Y * Y + Z * Z);

        /// <summary>
        /// Scales the vector to length 1; a zero vector stays as it is and gives false.
        /// </summary>
        public bool Unitize()
        {
            var length = Length;
            if (length == 0)
                return false;
            X /= length;
            Y /= length;
            Z /= length;
            return true;
        }

        public static Vector3d CrossProduct(Vector3d a, Vector3d b)
        {
            return new Vector3d(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public static double operator *(Vector3d a, Vector3d b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "{0},{1},{2}", X, Y, Z);
        }
    }
}
