// Stand-in for the Unity engine's math types (namespace UnityEngine): vectors, a quaternion that keeps
// its Euler angles, colours, Mathf and Random. Only the members that the game and the player call.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public static float Distance(Vector2 a, Vector2 b) => ((Vector3)(a - b)).magnitude;
		public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
		public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
		public static Vector2 operator *(Vector2 a, float f) => new Vector2(a.x * f, a.y * f);
		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
		public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero => new Vector3(0, 0, 0);
		public float magnitude => (float)Math.Sqrt(Dot(this, this));
		internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	}

	/// <summary>A rotation kept as Euler angles in degrees; a vector is turned about Z, then X, then Y.</summary>
	public struct Quaternion
	{
		/// <summary>
		/// eulerAngles gives back the angles exactly as passed to Euler, unnormalized, whereas
		/// Unity returns each in 0 to 360. There is no quaternion product.
		/// </summary>
		public Vector3 eulerAngles;
		public static Quaternion identity => new Quaternion();
		public static Quaternion Euler(float x, float y, float z) => new Quaternion { eulerAngles = new Vector3(x, y, z) };
		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			double rad = Math.PI / 180, z = q.eulerAngles.z * rad, x = q.eulerAngles.x * rad, y = q.eulerAngles.y * rad;
			var a = new Vector3((float)(v.x * Math.Cos(z) - v.y * Math.Sin(z)), (float)(v.x * Math.Sin(z) + v.y * Math.Cos(z)), v.z);
			var b = new Vector3(a.x, (float)(a.y * Math.Cos(x) - a.z * Math.Sin(x)), (float)(a.y * Math.Sin(x) + a.z * Math.Cos(x)));
			return new Vector3((float)(b.x * Math.Cos(y) + b.z * Math.Sin(y)), b.y, (float)(-b.x * Math.Sin(y) + b.z * Math.Cos(y)));
		}
	}

	public struct Color
	{
		public float r, g, b, a;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; a = 1; }
	}

	public static class Mathf
	{
		public static float Clamp01(float value) => Math.Clamp(value, 0, 1);
	}

	public static class Random
	{
		static System.Random random = new System.Random();
		public static int seed { set { random = new System.Random(value); } }
		public static int Range(int min, int max) => random.Next(min, max);
	}
}
