// Stand-in for Unity's math types (not Unity itself): vectors, colours, rects, Mathf and Random.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 zero { get { return new Vector2 (0f, 0f); } }
		public static Vector2 right { get { return new Vector2 (1f, 0f); } }
		public float sqrMagnitude { get { return x * x + y * y; } }
		public float magnitude { get { return (float)Math.Sqrt (sqrMagnitude); } }
		public static Vector2 operator + (Vector2 a, Vector2 b) { return new Vector2 (a.x + b.x, a.y + b.y); }
		public static Vector2 operator - (Vector2 a, Vector2 b) { return new Vector2 (a.x - b.x, a.y - b.y); }
		public static Vector2 operator - (Vector2 a) { return new Vector2 (-a.x, -a.y); }
		public static Vector2 operator * (Vector2 a, float d) { return new Vector2 (a.x * d, a.y * d); }
		public static Vector2 operator * (float d, Vector2 a) { return a * d; }
		public static Vector2 operator / (Vector2 a, float d) { return new Vector2 (a.x / d, a.y / d); }
		public static bool operator == (Vector2 a, Vector2 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator != (Vector2 a, Vector2 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector2 v && this == v; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode (); }
		public static implicit operator Vector3 (Vector2 v) { return new Vector3 (v.x, v.y, 0f); }
		public static implicit operator Vector2 (Vector3 v) { return new Vector2 (v.x, v.y); }
		public static Vector2 Lerp (Vector2 a, Vector2 b, float t) { t = Mathf.Clamp01 (t); return a + (b - a) * t; }
		public static Vector2 MoveTowards (Vector2 current, Vector2 target, float maxDistanceDelta)
		{
			Vector2 d = target - current;
			float dist = d.magnitude;
			return dist <= maxDistanceDelta || dist == 0f ? target : current + d / dist * maxDistanceDelta;
		}
		public override string ToString () { return "(" + x.ToString ("F1") + ", " + y.ToString ("F1") + ")"; }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public Vector3 (float x, float y) : this (x, y, 0f) { }
		public static Vector3 zero { get { return new Vector3 (0f, 0f, 0f); } }
		public static Vector3 one { get { return new Vector3 (1f, 1f, 1f); } }
		public float sqrMagnitude { get { return x * x + y * y + z * z; } }
		public float magnitude { get { return (float)Math.Sqrt (sqrMagnitude); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3 (a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3 (-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3 (a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator * (float d, Vector3 a) { return a * d; }
		public static Vector3 operator / (Vector3 a, float d) { return new Vector3 (a.x / d, a.y / d, a.z / d); }
		public static bool operator == (Vector3 a, Vector3 b) { return (a - b).sqrMagnitude < 1e-10f; }
		public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
		public override bool Equals (object o) { return o is Vector3 v && this == v; }
		public override int GetHashCode () { return x.GetHashCode () ^ y.GetHashCode () ^ z.GetHashCode (); }
		public static float Distance (Vector3 a, Vector3 b) { return (a - b).magnitude; }
		internal static Vector3 Scale (Vector3 a, Vector3 b) { return new Vector3 (a.x * b.x, a.y * b.y, a.z * b.z); }
		internal static Vector3 Unscale (Vector3 a, Vector3 b)
		{
			return new Vector3 (b.x == 0f ? 0f : a.x / b.x, b.y == 0f ? 0f : a.y / b.y, b.z == 0f ? 0f : a.z / b.z);
		}
		public override string ToString () { return "(" + x.ToString ("F1") + ", " + y.ToString ("F1") + ", " + z.ToString ("F1") + ")"; }
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
		public Color (float r, float g, float b) : this (r, g, b, 1f) { }
		public static Color white { get { return new Color (1f, 1f, 1f, 1f); } }
		public override string ToString () { return "RGBA(" + r.ToString ("F3") + ", " + g.ToString ("F3") + ", " + b.ToString ("F3") + ", " + a.ToString ("F3") + ")"; }
	}

	public struct Rect
	{
		public float x, y, width, height;
		public Rect (float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Mathf
	{
		public const float Infinity = float.PositiveInfinity;
		public static float Floor (float f) { return (float)Math.Floor (f); }
		public static float Round (float f) { return (float)Math.Round (f); }
		public static float Clamp01 (float f) { return f < 0f ? 0f : f > 1f ? 1f : f; }
	}

	public static class Random
	{
		static System.Random rng = new System.Random ();
		internal static void Seed (int seed) { rng = new System.Random (seed); }
		public static int Range (int min, int max) { return max <= min ? min : rng.Next (min, max); }
		public static float Range (float min, float max) { return min + (float)rng.NextDouble () * (max - min); }
	}
}
