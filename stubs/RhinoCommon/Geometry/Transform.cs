// Stand-in for the Rhino host (RhinoCommon): a 4x4 transformation matrix as plain data.
using System;

namespace Rhino.Geometry
{
    public struct Transform
    {
        // row-major 4x4 values; never changed after construction, so copies stay independent
        private readonly double[] m;

        private Transform(double[] values)
        {
            m = values;
        }

        public double this[int row, int column] => m == null ? 0 : m[row * 4 + column];

        public static Transform Identity => new Transform(new double[] { 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1, 0, 0, 0, 0, 1 });

        /// <summary>
        /// Rotation about an axis through a center point, angle in radians (right-hand rule).
        /// </summary>
        public static Transform Rotation(double angleRadians, Vector3d rotationAxis, Point3d rotationCenter)
        {
            var a = rotationAxis;
            if (!a.Unitize())
                return Identity;
            double c = Math.Cos(angleRadians), s = Math.Sin(angleRadians), t = 1 - c;
            var r = new double[]
            {
                t * a.X * a.X + c, t * a.X * a.Y - s * a.Z, t * a.X * a.Z + s * a.Y, 0,
                t * a.X * a.Y + s * a.Z, t * a.Y * a.Y + c, t * a.Y * a.Z - s * a.X, 0,
                t * a.X * a.Z - s * a.Y, t * a.Y * a.Z + s * a.X, t * a.Z * a.Z + c, 0,
                0, 0, 0, 1
            };
            // keep the center fixed: translation = center - R * center
            var p = rotationCenter;
            for (int row = 0; row < 3; row++)
                r[row * 4 + 3] = (row == 0 ? p.X : row == 1 ? p.Y : p.Z) - (r[row * 4] * p.X + r[row * 4 + 1] * p.Y + r[row * 4 + 2] * p.Z);
            return new Transform(r);
        }

        /// <summary>
        /// Rotation about a center point that turns one direction into another.
        /// </summary>
        public static Transform Rotation(Vector3d startDirection, Vector3d endDirection, Point3d rotationCenter)
        {
            startDirection.Unitize();
            endDirection.Unitize();
            var axis = Vector3d.CrossProduct(startDirection, endDirection);
            var sin = axis.Length;
            var cos = startDirection * endDirection;
            if (sin < 1e-12)
            {
                if (cos > 0)
                    return Identity;
                // opposite directions: half a turn about any axis perpendicular to the start
                axis = Vector3d.CrossProduct(startDirection, new Vector3d(1, 0, 0));
                if (axis.Length < 1e-6)
                    axis = Vector3d.CrossProduct(startDirection, new Vector3d(0, 1, 0));
            }
            return Rotation(Math.Atan2(sin, cos), axis, rotationCenter);
        }

        /// <summary>
        /// The 16 values, row after row when rowDominant, else column after column.
        /// </summary>
        public float[] ToFloatArray(bool rowDominant)
        {
            var result = new float[16];
            for (int row = 0; row < 4; row++)
                for (int column = 0; column < 4; column++)
                    result[rowDominant ? row * 4 + column : column * 4 + row] = (float)this[row, column];
            return result;
        }
    }
}
