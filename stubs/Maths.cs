// Stand-in for the Unity engine: the vector, rotation, rectangle and number helpers the game scripts call.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) => (this.x, this.y) = (x, y);
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		public static Vector3 up => new Vector3(0, 1, 0);
		public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator -(Vector3 a) => new Vector3(-a.x, -a.y, -a.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public override string ToString() => $"({x:0.00}, {y:0.00}, {z:0.00})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);

		public static Quaternion identity => new Quaternion(0, 0, 0, 1);

		// Degrees; the engine turns about z first, then x, then y.
		public static Quaternion Euler(float x, float y, float z)
		{
			float h = MathF.PI / 360f;
			return new Quaternion(0, MathF.Sin(y * h), 0, MathF.Cos(y * h))
				* new Quaternion(MathF.Sin(x * h), 0, 0, MathF.Cos(x * h))
				* new Quaternion(0, 0, MathF.Sin(z * h), MathF.Cos(z * h));
		}

		public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
			a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
			a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
			a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			var u = new Vector3(q.x, q.y, q.z);
			var t = Cross(u, v) * 2f;
			return v + t * q.w + Cross(u, t);
		}

		static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);

		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;

		public override string ToString() => $"({x:0},{y:0} {width:0}x{height:0})";
	}

	public static class Mathf
	{
		public static int Min(int a, int b) => Math.Min(a, b);
		public static float Max(float a, float b) => Math.Max(a, b);
		public static float Abs(float f) => Math.Abs(f);
		public static float Clamp01(float f) => Math.Clamp(f, 0f, 1f);
		public static int CeilToInt(float f) => (int)MathF.Ceiling(f);
		public static int FloorToInt(float f) => (int)MathF.Floor(f);
	}

	public static class Random
	{
		static readonly System.Random random = new System.Random();

		// The int form leaves out max; the float form can give either end.
		public static int Range(int min, int max) => random.Next(min, max);

		public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
	}
}
