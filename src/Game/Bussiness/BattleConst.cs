/*
 * Holds battle constants and float helpers that build, combine and apply rotation quaternions
 * using Unity's Quaternion and Vector3 types.
 */
using UnityEngine;

namespace Game.Bussiness
{
    public class BattleConst
    {
        /// <summary>Full progress of a curve move, on the 0..1000 scale.</summary>
        public const int CeilRate = 1000;
        public static Vector3 constUp = new Vector3(0, 1, 0);
        /// <summary>
        /// Multiplying a degree angle by this gives half the angle in radians, since a rotation
        /// quaternion uses the sin and cos of the half angle.
        /// </summary>
        private static float halfDegToRad = 0.008726646f;

        public static Quaternion AngleAxisToQuat(float angle, Vector3 axis)
        {
            // Normalizing the axis keeps the result a unit quaternion for any non-zero axis
            // length. Example: 90 degrees about constUp gives roughly (0, 0.7071, 0, 0.7071).
            Vector3 vector3 = Vector3.Normalize(axis);
            angle *= halfDegToRad;
            float num = (float)System.Math.Sin(angle);
            float w = (float)System.Math.Cos(angle);
            float x = vector3.x * num;
            float y = vector3.y * num;
            float z = vector3.z * num;
            return new Quaternion(x, y, z, w);
        }

        public static Quaternion MulToQuat(Quaternion lhs, Quaternion rhs)
        {
            // Hamilton product: the result applies rhs first and then lhs.
            return new Quaternion(lhs.w * rhs.x + lhs.x * rhs.w + lhs.y * rhs.z - lhs.z * rhs.y,
                lhs.w * rhs.y + lhs.y * rhs.w + lhs.z * rhs.x - lhs.x * rhs.z,
                lhs.w * rhs.z + lhs.z * rhs.w + lhs.x * rhs.y - lhs.y * rhs.x,
                lhs.w * rhs.w - lhs.x * rhs.x - lhs.y * rhs.y - lhs.z * rhs.z);
        }

        public static Vector3 MulVec3(Quaternion self, Vector3 point)
        {
            Vector3 result = Vector3.zero;
            // Expands the quaternion into a rotation matrix and multiplies the point by it; the
            // matrix is a pure rotation only for a unit quaternion.
            float x = self.x * 2f;
            float y = self.y * 2f;
            float z = self.z * 2f;
            float xx = self.x * x;
            float yy = self.y * y;
            float zz = self.z * z;
            float xy = self.x * y;
            float xz = self.x * z;
            float yz = self.y * z;
            float wx = self.w * x;
            float wy = self.w * y;
            float wz = self.w * z;
            result.x = (1f - (yy + zz)) * point.x + (xy - wz) * point.y + (xz + wy) * point.z;
            result.y = (xy + wz) * point.x + (1f - (xx + zz)) * point.y + (yz - wx) * point.z;
            result.z = (xz - wy) * point.x + (yz + wx) * point.y + (1f - (xx + yy)) * point.z;

            return result;
        }
    }
}
