// A plain stand-in for the Unity engine, not Unity itself: vectors, Mathf, Random and Time.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public float magnitude => (float)Math.Sqrt(x * x + y * y);
		public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;

		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
		public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
	}

	// No rotation is computed here.
	public struct Quaternion
	{
		/// <summary>
		/// This identity holds no values, unlike Unity's, which is the rotation (0, 0, 0, 1).
		/// </summary>
		public static Quaternion identity => new Quaternion();
	}

	public static class Mathf
	{
		public const float PI = (float)Math.PI;
		public static float Sqrt(float f) => (float)Math.Sqrt(f);
		public static float Log(float f) => (float)Math.Log(f);
		public static float Sin(float f) => (float)Math.Sin(f);
		public static int FloorToInt(float f) => (int)Math.Floor(f);
	}

	public static class Random
	{
		static System.Random rng = new System.Random();

		// The same seed gives the same run.
		public static void InitState(int seed) => rng = new System.Random(seed);
		public static float value => (float)rng.NextDouble();
		public static float Range(float min, float max) => min + (max - min) * value;
		// The maximum is left out.
		public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min;

		public static Vector2 insideUnitCircle {
			get {
				Vector2 v;
				do v = new Vector2(Range(-1f, 1f), Range(-1f, 1f)); while (v.magnitude > 1);
				return v;
			}
		}
	}

	// One fixed step a frame; the time counts from 0.
	public static class Time
	{
		internal static int frames;
		/// <summary>
		/// Every frame lasts 0.02 s here, unlike Unity, whose deltaTime is the measured length of
		/// the last frame.
		/// </summary>
		public static float deltaTime => 0.02f;
		public static float time => frames * deltaTime;
	}
}
