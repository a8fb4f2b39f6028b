// Stand-in for the Unity engine, written from this project's calls (not Unity's code): values,
// input, time, physics components, animation and audio, each with only what the scripts use.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
        public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
        public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
        public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
        /// <summary>
        /// Unity's Vector2 prints only two components. This stub prints three through Vector3, with
        /// z always 0.00.
        /// </summary>
        public override string ToString() => ((Vector3)this).ToString();
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 zero => new(0, 0, 0);
        public static Vector3 right => new(1, 0, 0);
        public static Vector3 forward => new(0, 0, 1);
        public float magnitude => MathF.Sqrt(x * x + y * y + z * z);
        public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
        public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);
        public static bool operator ==(Vector3 a, Vector3 b) => (a - b).magnitude < 1e-5f;
        public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
        public override bool Equals(object o) => o is Vector3 v && v == this;
        public override int GetHashCode() => HashCode.Combine(x, y, z);

        public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
        {
            var d = target - current;
            var m = d.magnitude;
            return m <= maxDistanceDelta || m == 0 ? target : current + d * (maxDistanceDelta / m);
        }

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    /// <summary>Rotation about the z axis only: all that a 2D scene's RotateAround needs.</summary>
    public struct Quaternion
    {
        float degrees;
        public static Quaternion identity => default;
        public static Quaternion Euler(float x, float y, float z) => new() { degrees = z };
        public static Quaternion AngleAxis(float angle, Vector3 axis) => new() { degrees = axis.z < 0 ? -angle : angle };
        public static Quaternion operator *(Quaternion a, Quaternion b) => new() { degrees = a.degrees + b.degrees };

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            float r = q.degrees * MathF.PI / 180, c = MathF.Cos(r), s = MathF.Sin(r);
            return new(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
        }
    }

    public static class Mathf
    {
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Random
    {
        static System.Random random = new();
        public static void InitState(int seed) => random = new System.Random(seed);
        /// <summary>Integers: max excluded.</summary>
        public static int Range(int min, int max) => max <= min ? min : random.Next(min, max);
        /// <summary>Floats: both ends included.</summary>
        public static float Range(float min, float max) => min + (float)(random.Next(0, 1000001) / 1e6) * (max - min);
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>Each frame is 0.02 s, scaled.</summary>
        public static float deltaTime => (float)(Host.Step * timeScale);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Host.Quit = true;
    }

    public struct LayerMask
    {
        public int value;
        public static implicit operator LayerMask(int v) => new() { value = v };
        public static implicit operator int(LayerMask m) => m.value;
    }

    public enum KeyCode { None, A, D, J, K, L, Space, LeftArrow, RightArrow }

    public static class Input
    {
        static bool Held(KeyCode a, KeyCode b) => Host.held.Contains(a) || Host.held.Contains(b);
        /// <summary>
        /// The axis name is ignored here, so every axis reads A/D and the arrows as horizontal.
        /// Unity instead looks up the named axis in the input settings.
        /// </summary>
        public static float GetAxisRaw(string axis) => (Held(KeyCode.D, KeyCode.RightArrow) ? 1 : 0) - (Held(KeyCode.A, KeyCode.LeftArrow) ? 1 : 0);
        /// <summary>The project's input settings: Jump is Space, attack is J.</summary>
        public static bool GetButtonDown(string button) => Host.down.Contains(button == "Jump" ? KeyCode.Space : KeyCode.J);
        public static bool GetKeyDown(KeyCode key) => Host.down.Contains(key);
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public class AsyncOperation
    {
        internal int scene;
        public float progress;
        public bool isDone;
    }

    [Flags]
    public enum RigidbodyConstraints2D { None = 0, FreezePositionX = 1, FreezePositionY = 2, FreezeRotation = 4 }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public RigidbodyConstraints2D constraints;
        public float gravityScale = 1, drag;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        /// <summary>Overlapping or touching an enabled collider on an active object whose layer is in the mask.</summary>
        public bool IsTouchingLayers(LayerMask layerMask) => Host.Touching(this, layerMask);
    }

    /// <summary>An axis-aligned box of this size centred on its object.</summary>
    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = new(1, 1);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, object> values = new();
        internal override void Cloned() => values = new(values);
        public void SetBool(string name, bool value) => values[name] = value;
        public void SetFloat(string name, float value) => values[name] = value;
        public bool GetBool(string name) => values.TryGetValue(name, out var v) && (bool)v;
        public float GetFloat(string name) => values.TryGetValue(name, out var v) ? (float)v : 0;
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Unity's AudioClip has no public constructor; clips come from assets or AudioClip.Create.
        /// This stub lets code build a named clip directly.
        /// </summary>
        public AudioClip(string name) => this.name = name;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float time;
        /// <summary>
        /// In Unity, isPlaying is a read-only property and Play also starts sound output. Here it
        /// is a plain field, and Play only sets it.
        /// </summary>
        public bool isPlaying;
        public void Play() => isPlaying = true;
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha = 1;
        public bool blocksRaycasts = true;
    }
}
