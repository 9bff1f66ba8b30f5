// Stand-in for UnityEngine.Physics, Ray and RaycastHit (Unity's 3D ray casts): a ray is cast against the BoxColliders of the live objects.
using System;

namespace UnityEngine
{
    public struct Ray
    {
        internal readonly Vector3 origin;
        internal readonly Vector3 direction;

        internal Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction;
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        // The nearest box that the ray enters, in front of its origin.
        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            hitInfo = new RaycastHit();
            float nearest = float.PositiveInfinity;
            foreach (Object o in Object.FindObjectsOfType(typeof(BoxCollider)))
            {
                var box = (BoxCollider)o;
                Vector3 c = box.transform.TransformPoint(box.center);
                Vector3 s = box.transform.lossyScale;
                float[] mid = { c.x, c.y, c.z };
                float[] half = { Math.Abs(box.size.x * s.x) / 2f, Math.Abs(box.size.y * s.y) / 2f, Math.Abs(box.size.z * s.z) / 2f };
                float[] from = { ray.origin.x, ray.origin.y, ray.origin.z };
                float[] dir = { ray.direction.x, ray.direction.y, ray.direction.z };
                if (Enter(from, dir, mid, half, out float t) && t < nearest)
                {
                    nearest = t;
                    hitInfo.collider = box;
                }
            }
            return hitInfo.collider != null;
        }

        // Slab test: where the ray enters the axis-aligned box, if it does.
        static bool Enter(float[] from, float[] dir, float[] mid, float[] half, out float enter)
        {
            enter = 0f;
            float exit = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                float low = mid[i] - half[i], high = mid[i] + half[i];
                if (dir[i] == 0f)
                {
                    if (from[i] < low || from[i] > high)
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (low - from[i]) / dir[i], t2 = (high - from[i]) / dir[i];
                enter = Math.Max(enter, Math.Min(t1, t2));
                exit = Math.Min(exit, Math.Max(t1, t2));
            }
            return enter <= exit;
        }
    }
}
