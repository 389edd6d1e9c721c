// Stand-in for UnityEngine.Quaternion: the members the game's scripts call, doing what Unity does with them.
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        private const double DegToRad = Math.PI / 180.0;
        private const double RadToDeg = 180.0 / Math.PI;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0f, 0f, 0f, 1f); }
        }

        // Unity's order: rotate about Z, then X, then Y, i.e. q = qY * qX * qZ.
        public static Quaternion Euler(float x, float y, float z)
        {
            double hx = x * DegToRad * 0.5;
            double hy = y * DegToRad * 0.5;
            double hz = z * DegToRad * 0.5;
            double cx = Math.Cos(hx);
            double sx = Math.Sin(hx);
            double cy = Math.Cos(hy);
            double sy = Math.Sin(hy);
            double cz = Math.Cos(hz);
            double sz = Math.Sin(hz);
            return new Quaternion(
                (float)(cy * sx * cz + sy * cx * sz),
                (float)(sy * cx * cz - cy * sx * sz),
                (float)(cy * cx * sz - sy * sx * cz),
                (float)(cy * cx * cz + sy * sx * sz));
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        public Vector3 eulerAngles
        {
            get
            {
                double qx = x;
                double qy = y;
                double qz = z;
                double qw = w;
                double norm = Math.Sqrt(qx * qx + qy * qy + qz * qz + qw * qw);
                if (norm < 1e-12)
                {
                    return new Vector3(0f, 0f, 0f);
                }
                qx /= norm;
                qy /= norm;
                qz /= norm;
                qw /= norm;

                // Rotation matrix entries of R = Ry * Rx * Rz.
                double m00 = 1.0 - 2.0 * (qy * qy + qz * qz);
                double m01 = 2.0 * (qx * qy - qw * qz);
                double m02 = 2.0 * (qx * qz + qw * qy);
                double m10 = 2.0 * (qx * qy + qw * qz);
                double m11 = 1.0 - 2.0 * (qx * qx + qz * qz);
                double m12 = 2.0 * (qy * qz - qw * qx);
                double m22 = 1.0 - 2.0 * (qx * qx + qy * qy);

                double sinX = -m12;
                double cosX = Math.Sqrt(m02 * m02 + m22 * m22);
                double ex;
                double ey;
                double ez;
                if (cosX > 5e-4)
                {
                    ex = Math.Atan2(sinX, cosX);
                    ey = Math.Atan2(m02, m22);
                    ez = Math.Atan2(m10, m11);
                }
                else if (sinX > 0.0)
                {
                    // Looking straight down (x = 90): only y - z is defined, so z is set to 0.
                    ex = Math.PI / 2.0;
                    ey = Math.Atan2(m01, m00);
                    ez = 0.0;
                }
                else
                {
                    // Looking straight up (x = -90): only y + z is defined, so z is set to 0.
                    ex = -Math.PI / 2.0;
                    ey = Math.Atan2(-m01, m00);
                    ez = 0.0;
                }
                return new Vector3(Wrap360(ex * RadToDeg), Wrap360(ey * RadToDeg), Wrap360(ez * RadToDeg));
            }
        }

        private static float Wrap360(double angle)
        {
            double a = angle % 360.0;
            if (a < 0.0)
            {
                a += 360.0;
            }
            float f = (float)a;
            if (f >= 360f)
            {
                f = 0f;
            }
            return f;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            // v' = v + 2w (q x v) + 2 q x (q x v), with q the vector part.
            float tx = 2f * (q.y * v.z - q.z * v.y);
            float ty = 2f * (q.z * v.x - q.x * v.z);
            float tz = 2f * (q.x * v.y - q.y * v.x);
            return new Vector3(
                v.x + q.w * tx + (q.y * tz - q.z * ty),
                v.y + q.w * ty + (q.z * tx - q.x * tz),
                v.z + q.w * tz + (q.x * ty - q.y * tx));
        }

        public static Quaternion Inverse(Quaternion q)
        {
            float normSq = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
            if (normSq <= 0f)
            {
                return new Quaternion(-q.x, -q.y, -q.z, q.w);
            }
            return new Quaternion(-q.x / normSq, -q.y / normSq, -q.z / normSq, q.w / normSq);
        }

        public static Quaternion AngleAxis(float angle, Vector3 axis)
        {
            double len = Math.Sqrt((double)axis.x * axis.x + (double)axis.y * axis.y + (double)axis.z * axis.z);
            if (len < 1e-6)
            {
                return identity;
            }
            double half = angle * DegToRad * 0.5;
            double s = Math.Sin(half) / len;
            return new Quaternion((float)(axis.x * s), (float)(axis.y * s), (float)(axis.z * s), (float)Math.Cos(half));
        }

    }
}
