// Stand-in for the Unity engine: vectors, rotations, the camera's rays and sphere colliders, with
// Unity's conventions (left-handed, Y up, +Z forward; Euler turns about Z, then X, then Y).
using System;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
        /// <summary>
        /// A zero-length vector gives NaN components in this stub, unlike Unity, which returns a
        /// zero vector when the length is too small.
        /// </summary>
        public Vector3 normalized => this * (1 / MathF.Sqrt(Dot(this, this)));

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
    }

    public struct Quaternion
    {
        public float x, y, z, w;

        public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

        public static Quaternion identity => new Quaternion(0, 0, 0, 1);

        public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
            a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
            a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
            a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
            a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
            return new Vector3(r.x, r.y, r.z);
        }

        static Quaternion AngleAxis(float degrees, float x, float y, float z)
        {
            float half = degrees * MathF.PI / 360, sin = MathF.Sin(half);
            return new Quaternion(x * sin, y * sin, z * sin, MathF.Cos(half));
        }

        public static Quaternion Euler(Vector3 euler) =>
            AngleAxis(euler.y, 0, 1, 0) * AngleAxis(euler.x, 1, 0, 0) * AngleAxis(euler.z, 0, 0, 1);

        /// <summary>Each in 0..360, read off the rotation matrix of Y * X * Z.</summary>
        public Vector3 eulerAngles => new Vector3(
            Degrees(MathF.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1))),
            Degrees(MathF.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))),
            Degrees(MathF.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));

        static float Degrees(float radians) => (radians * 180 / MathF.PI + 360) % 360;
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Transform transform;
    }

    public class Camera : Component
    {
        public int pixelWidth, pixelHeight;
        /// <summary>Vertical, in degrees.</summary>
        public float fieldOfView = 60;

        public Ray ScreenPointToRay(Vector3 pos)
        {
            float perPixel = MathF.Tan(fieldOfView * MathF.PI / 360) / (pixelHeight / 2f);
            Vector3 local = new Vector3((pos.x - pixelWidth / 2f) * perPixel, (pos.y - pixelHeight / 2f) * perPixel, 1);
            // The ray starts at the camera's position in this stub, unlike Unity, which starts it
            // on the near clip plane.
            return new Ray(transform.position, transform.rotation * local);
        }
    }

    public class SphereCollider : Component
    {
        public float radius = 0.5f;
    }

    public static class Physics
    {
        /// <summary>The nearest sphere collider in front of the ray's origin.</summary>
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = default;
            float nearest = float.MaxValue;
            foreach (SphereCollider collider in Object.All<SphereCollider>())
            {
                Vector3 toCentre = collider.transform.position - ray.origin;
                float along = Vector3.Dot(toCentre, ray.direction);
                float distance = along - MathF.Sqrt(collider.radius * collider.radius - Vector3.Dot(toCentre, toCentre) + along * along);
                if (distance >= 0 && distance < nearest)
                {
                    nearest = distance;
                    hitInfo.transform = collider.transform;
                }
            }
            return hitInfo.transform != null;
        }
    }
}
