// Stand-in for the host program's math library (DRAVEVIO.Robotics.Math): vectors, quaternions and 4x4 frames that compute for real.
using System;

namespace DRAVEVIO.Robotics.Math
{
    public enum Axis { X, Y, Z, None, AX_X, AX_Y, AX_Z, Unknown }

    public static class Globals
    {
        public static double DegToRad(double deg) => deg * System.Math.PI / 180.0;
        public static double RadToDeg(double rad) => rad * 180.0 / System.Math.PI;
        public static bool AlmostEquals(double a, double b) => System.Math.Abs(a - b) < 1e-6;
        public static bool AlmostEquals(double a, double b, double tolerance) => System.Math.Abs(a - b) <= tolerance;
    }

    public struct Vector2
    {
        public double u, v;
        public Vector2(double u, double v) { this.u = u; this.v = v; }
        public double Length() => System.Math.Sqrt(u * u + v * v);
        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.u + b.u, a.v + b.v);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.u - b.u, a.v - b.v);
        public override string ToString() => $"[{u},{v}]";
    }

    public partial struct Vector3
    {
        public double x, y, z;
        public Vector3(double x, double y, double z) { this.x = x; this.y = y; this.z = z; }
        public Vector3(double v) : this(v, v, v) { }
        public Vector3(Vector3 v) : this(v.x, v.y, v.z) { }
        public Vector3(Vector4 v) : this(v.x, v.y, v.z) { }
        public static Vector3 UnitX => new Vector3(1, 0, 0);
        public static Vector3 UnitY => new Vector3(0, 1, 0);
        public static Vector3 UnitZ => new Vector3(0, 0, 1);
        public static Vector3 XVector => UnitX;
        public static Vector3 YVector => UnitY;
        public static Vector3 ZVector => UnitZ;
        public static Vector3 ZeroVector => new Vector3(0, 0, 0);
        public double this[int i]
        {
            get => i == 0 ? x : i == 1 ? y : z;
            set { if (i == 0) x = value; else if (i == 1) y = value; else z = value; }
        }
        public double Length() => System.Math.Sqrt(x * x + y * y + z * z);
        public void Normalize() { double l = Length(); if (l > 0) { x /= l; y /= l; z /= l; } }
        public Vector3 Add(Vector3 v) => this + v;
        public Vector3 Subtract(Vector3 v) => this - v;
        public Vector3 Multiply(double s) => this * s;
        public double Dot(Vector3 v) => x * v.x + y * v.y + z * v.z;
        public Vector3 Cross(Vector3 v) => new Vector3(y * v.z - z * v.y, z * v.x - x * v.z, x * v.y - y * v.x);
        public double Distance(Vector3 v) => (this - v).Length();
        public double AngleBetween(Vector3 v)
        {
            double l = Length() * v.Length();
            return l == 0 ? 0 : System.Math.Acos(System.Math.Max(-1, System.Math.Min(1, Dot(v) / l)));
        }
        public bool AlmostEquals(Vector3 v) => Distance(v) < 1e-6;
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
        public static Vector3 operator *(Vector3 a, double s) => new Vector3(a.x * s, a.y * s, a.z * s);
        public static Vector3 operator *(double s, Vector3 a) => a * s;
        public static Vector3 operator /(Vector3 a, double s) => new Vector3(a.x / s, a.y / s, a.z / s);
        public static bool operator ==(Vector3 a, Vector3 b) => a.x == b.x && a.y == b.y && a.z == b.z;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && v == this;
        public override int GetHashCode() => x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2);
        public override string ToString() => $"[{x},{y},{z}]";
    }

    public partial struct Vector4
    {
        public double x, y, z, w;
        public Vector4(double x, double y, double z, double w) { this.x = x; this.y = y; this.z = z; this.w = w; }
        public Vector4(Vector3 v, double w) : this(v.x, v.y, v.z, w) { }
        public override string ToString() => $"[{x},{y},{z},{w}]";
    }

    /// <summary>Orientation as a unit quaternion; q1 is the scalar part.</summary>
    public partial struct Quaternion
    {
        public double q1, q2, q3, q4;
        public Quaternion(double q1, double q2, double q3, double q4) { this.q1 = q1; this.q2 = q2; this.q3 = q3; this.q4 = q4; }
        public static Quaternion Identity => new Quaternion(1, 0, 0, 0);
        public override string ToString() => $"[{q1},{q2},{q3},{q4}]";
    }

    /// <summary>A rigid 4x4 frame stored as columns: x, y, z axes and translation t.</summary>
    public partial struct Matrix4
    {
        public Vector4 x, y, z, t;

        public Matrix4() { x = new Vector4(1, 0, 0, 0); y = new Vector4(0, 1, 0, 0); z = new Vector4(0, 0, 1, 0); t = new Vector4(0, 0, 0, 1); }
        public Matrix4(Vector3 translation) : this() { Translation = translation; }
        public Matrix4(Vector3 translation, Quaternion orientation) : this() { Quaternion = orientation; Translation = translation; }
        public Matrix4(Vector3 translation, Vector3 eulerZYX) : this() { EulerZYX = eulerZYX; Translation = translation; }
        public Matrix4(Vector3 xAxis, Vector3 yAxis, Vector3 zAxis, Vector3 translation)
        { x = new Vector4(xAxis, 0); y = new Vector4(yAxis, 0); z = new Vector4(zAxis, 0); t = new Vector4(translation, 1); }
        public Matrix4(Vector4 x, Vector4 y, Vector4 z, Vector4 t) { this.x = x; this.y = y; this.z = z; this.t = t; }

        public static Matrix4 Identity => new Matrix4();

        public double this[int row, int col]
        {
            get { var c = Col(col); return row == 0 ? c.x : row == 1 ? c.y : row == 2 ? c.z : c.w; }
            set
            {
                var c = Col(col);
                if (row == 0) c.x = value; else if (row == 1) c.y = value; else if (row == 2) c.z = value; else c.w = value;
                if (col == 0) x = c; else if (col == 1) y = c; else if (col == 2) z = c; else t = c;
            }
        }
        private Vector4 Col(int i) => i == 0 ? x : i == 1 ? y : i == 2 ? z : t;

        public Vector3 Translation { get => new Vector3(t.x, t.y, t.z); set => t = new Vector4(value, 1); }
        public Vector3 GetAxisVector(Axis axis) => axis == Axis.X ? new Vector3(x.x, x.y, x.z) : axis == Axis.Y ? new Vector3(y.x, y.y, y.z) : new Vector3(z.x, z.y, z.z);
        public Vector3 UpVector => GetAxisVector(Axis.Z);

        public Vector3 EulerZYX
        {
            get
            {
                double sy = -x.z;
                double ry = System.Math.Asin(System.Math.Max(-1, System.Math.Min(1, sy)));
                double rx, rz;
                if (System.Math.Abs(sy) < 1 - 1e-12) { rx = System.Math.Atan2(y.z, z.z); rz = System.Math.Atan2(x.y, x.x); }
                else { rx = System.Math.Atan2(-z.y, y.y); rz = 0; }
                return new Vector3(rx, ry, rz);
            }
            set
            {
                double cx = System.Math.Cos(value.x), sx = System.Math.Sin(value.x), cy = System.Math.Cos(value.y), sy = System.Math.Sin(value.y), cz = System.Math.Cos(value.z), sz = System.Math.Sin(value.z);
                x = new Vector4(cz * cy, sz * cy, -sy, 0);
                y = new Vector4(cz * sy * sx - sz * cx, sz * sy * sx + cz * cx, cy * sx, 0);
                z = new Vector4(cz * sy * cx + sz * sx, sz * sy * cx - cz * sx, cy * cx, 0);
            }
        }

        public Quaternion Quaternion
        {
            get
            {
                double m00 = x.x, m11 = y.y, m22 = z.z, tr = m00 + m11 + m22;
                double w, qx, qy, qz;
                if (tr > 0) { double s = System.Math.Sqrt(tr + 1) * 2; w = s / 4; qx = (y.z - z.y) / s; qy = (z.x - x.z) / s; qz = (x.y - y.x) / s; }
                else if (m00 > m11 && m00 > m22) { double s = System.Math.Sqrt(1 + m00 - m11 - m22) * 2; w = (y.z - z.y) / s; qx = s / 4; qy = (y.x + x.y) / s; qz = (z.x + x.z) / s; }
                else if (m11 > m22) { double s = System.Math.Sqrt(1 + m11 - m00 - m22) * 2; w = (z.x - x.z) / s; qx = (y.x + x.y) / s; qy = s / 4; qz = (z.y + y.z) / s; }
                else { double s = System.Math.Sqrt(1 + m22 - m00 - m11) * 2; w = (x.y - y.x) / s; qx = (z.x + x.z) / s; qy = (z.y + y.z) / s; qz = s / 4; }
                return new Quaternion(w, qx, qy, qz);
            }
            set
            {
                double n = System.Math.Sqrt(value.q1 * value.q1 + value.q2 * value.q2 + value.q3 * value.q3 + value.q4 * value.q4);
                double w = value.q1 / n, a = value.q2 / n, b = value.q3 / n, c = value.q4 / n;
                x = new Vector4(1 - 2 * (b * b + c * c), 2 * (a * b + c * w), 2 * (a * c - b * w), 0);
                y = new Vector4(2 * (a * b - c * w), 1 - 2 * (a * a + c * c), 2 * (b * c + a * w), 0);
                z = new Vector4(2 * (a * c + b * w), 2 * (b * c - a * w), 1 - 2 * (a * a + b * b), 0);
            }
        }

        public Matrix4 Multiply(Matrix4 m)
        {
            var r = new Matrix4();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    double s = 0;
                    for (int k = 0; k < 4; k++) s += this[i, k] * m[k, j];
                    r[i, j] = s;
                }
            return r;
        }
        public static Matrix4 operator *(Matrix4 a, Matrix4 b) => a.Multiply(b);
        public Vector3 MultiplyPoint(Vector3 p) => new Vector3(x.x * p.x + y.x * p.y + z.x * p.z + t.x, x.y * p.x + y.y * p.y + z.y * p.z + t.y, x.z * p.x + y.z * p.y + z.z * p.z + t.z);
        public Vector3 MultiplyVector(Vector3 v) => new Vector3(x.x * v.x + y.x * v.y + z.x * v.z, x.y * v.x + y.y * v.y + z.y * v.z, x.z * v.x + y.z * v.y + z.z * v.z);
        public Vector3 TransformPoint(Vector3 p) => MultiplyPoint(p);

        /// <summary>Inverse of a rigid frame.</summary>
        public Matrix4 Inverse()
        {
            var r = new Matrix4(new Vector4(x.x, y.x, z.x, 0), new Vector4(x.y, y.y, z.y, 0), new Vector4(x.z, y.z, z.z, 0), new Vector4(0, 0, 0, 1));
            r.Translation = -r.MultiplyVector(Translation);
            return r;
        }
        public void InvertRigid() { this = Inverse(); }

        public void Translate(double dx, double dy, double dz) { t.x += dx; t.y += dy; t.z += dz; }
        public void TranslateLocal(double dx, double dy, double dz) { Translation = MultiplyPoint(new Vector3(dx, dy, dz)); }
        public void TranslateLocal(Vector3 d) => TranslateLocal(d.x, d.y, d.z);

        /// <summary>Rotates the frame about an axis through a point, both in the parent's coordinates; angle in radians.</summary>
        public void Rotate(Vector3 point, Vector3 axis, double angle)
        {
            axis.Normalize();
            double s = System.Math.Sin(angle / 2);
            var rot = new Matrix4(new Vector3(0, 0, 0), new Quaternion(System.Math.Cos(angle / 2), axis.x * s, axis.y * s, axis.z * s));
            var m = new Matrix4(point).Multiply(rot).Multiply(new Matrix4(-point));
            this = m.Multiply(this);
        }
        public void RotateLocal(Axis axis, double angle)
        {
            var e = new Vector3(axis == Axis.X ? angle : 0, axis == Axis.Y ? angle : 0, axis == Axis.Z ? angle : 0);
            this = Multiply(new Matrix4(new Vector3(0, 0, 0), e));
        }

        /// <summary>A frame at origin whose x axis points to xPoint and whose z axis lies in the plane of origin, xPoint and zPoint.</summary>
        public static Matrix4 FromTwoPointXZ(Vector3 origin, Vector3 xPoint, Vector3 zPoint)
        {
            var xa = xPoint - origin; xa.Normalize();
            var zr = zPoint - origin;
            var ya = zr.Cross(xa); ya.Normalize();
            var za = xa.Cross(ya); za.Normalize();
            return new Matrix4(xa, ya, za, origin);
        }

        public static Matrix4 LookAt(Vector3 eye, Vector3 target, Vector3 up)
        {
            var za = target - eye; za.Normalize();
            var xa = up.Cross(za); xa.Normalize();
            var ya = za.Cross(xa);
            return new Matrix4(xa, ya, za, eye);
        }

        public bool AlmostEquals(Matrix4 m)
        {
            for (int i = 0; i < 4; i++) for (int j = 0; j < 4; j++) if (System.Math.Abs(this[i, j] - m[i, j]) > 1e-6) return false;
            return true;
        }
        public override string ToString() => $"[{x},{y},{z},{t}]";
    }
}
