// Stand-in for the Unity engine: positions, rotations about z, and the maths the scripts use.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component
    {
        internal Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        internal Vector3 localPosition;
        internal float localAngle;

        /// <summary>
        /// localScale is only stored here: position and Translate never use it, whereas in Unity a
        /// parent's scale also scales a child's local offset when giving its world position.
        /// </summary>
        public Vector3 localScale = new Vector3(1f, 1f, 1f);

        // A child's world pose is its parent's pose with the local one turned by the parent's rotation.
        public Vector3 position
        {
            get => parentTransform is null ? localPosition : parentTransform.position + Turn(localPosition, parentTransform.angle);
            set => localPosition = parentTransform is null ? value : Turn(value - parentTransform.position, -parentTransform.angle);
        }

        internal float angle => parentTransform is null ? localAngle : parentTransform.angle + localAngle;

        public Quaternion rotation
        {
            get => Quaternion.Euler(0f, 0f, angle);
            set => localAngle = value.z - (parentTransform is null ? 0f : parentTransform.angle);
        }

        // Setting the parent keeps the world pose.
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 worldPosition = position;
                float worldAngle = angle;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = worldPosition;
                localAngle = worldAngle - (value is null ? 0f : value.angle);
            }
        }

        public void Translate(Vector3 translation) => position += Turn(translation, angle);

        static Vector3 Turn(Vector3 v, float degrees)
        {
            float c = Mathf.Cos(degrees * Mathf.Deg2Rad), s = Mathf.Sin(degrees * Mathf.Deg2Rad);
            return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }

    /// <summary>
    /// This stub's RectTransform adds nothing to Transform, while Unity's also carries anchors,
    /// pivot and size.
    /// </summary>
    public class RectTransform : Transform { }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public void Normalize()
        {
            float length = (float)Math.Sqrt(x * x + y * y);
            if (length > 0f)
            {
                x /= length;
                y /= length;
            }
        }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 right => new Vector3(1f, 0f, 0f);
        public static Vector3 forward => new Vector3(0f, 0f, 1f);
        public static Vector3 zero => new Vector3(0f, 0f, 0f);

        float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);

        public void Normalize()
        {
            float length = magnitude;
            if (length > 0f)
            {
                this = this * (1f / length);
            }
        }

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            Vector3 toTarget = target - current;
            float distance = toTarget.magnitude;
            return distance <= maxDistanceDelta ? target : current + toTarget * (maxDistanceDelta / distance);
        }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
        public static Vector3 operator *(float d, Vector3 a) => a * d;
    }

    // The scripts only turn about z, so that angle, in degrees, is all a rotation holds.
    public struct Quaternion
    {
        internal float z;

        public static Quaternion Euler(float x, float y, float z) => new Quaternion { z = z };
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180.0 / Math.PI);
        public const float Deg2Rad = (float)(Math.PI / 180.0);

        public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
        public static float Cos(float f) => (float)Math.Cos(f);
        public static float Sin(float f) => (float)Math.Sin(f);
        public static float Abs(float f) => Math.Abs(f);
        public static float Sign(float f) => f < 0f ? -1f : 1f;

        // A critically damped spring that reaches the target in about smoothTime, stepped by
        // Time.deltaTime from its exact solution.
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            // Unlike Unity's SmoothDamp, which clamps smoothTime to at least 0.0001 and takes a
            // maximum speed, this one uses smoothTime as given, so zero gives an infinite omega
            // and non-finite results.
            float omega = 2f / smoothTime, t = Time.deltaTime;
            float offset = current - target, decay = (float)Math.Exp(-omega * t);
            float drift = currentVelocity + omega * offset;
            currentVelocity = (currentVelocity - omega * drift * t) * decay;
            return target + (offset + drift * t) * decay;
        }
    }

    public static class Random
    {
        static readonly System.Random source = new System.Random();

        public static int Range(int min, int max) => source.Next(min, max);

        public static float Range(float min, float max) => min + (float)(source.Next() / (double)(int.MaxValue - 1)) * (max - min);
    }
}
