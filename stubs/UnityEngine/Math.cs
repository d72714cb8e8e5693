// Stand-in for the Unity engine: the vector, colour and number types that the scripts use.
using System;

namespace UnityEngine {
	public record struct Vector2(float x, float y) {
		public static readonly Vector2 zero = new(0, 0), up = new(0, 1);
		/// <summary>
		/// A zero vector gives NaN here, since 1/0 is infinite and 0 times that is NaN, unlike
		/// Unity, which returns the zero vector.
		/// </summary>
		public Vector2 normalized => this * (1 / MathF.Sqrt(x * x + y * y));
		public override string ToString() => $"({x}, {y})";
		public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
		public static Vector2 operator *(Vector2 a, float f) => new(a.x * f, a.y * f);
		public static Vector2 operator *(Vector2 a, Vector2 b) => new(a.x * b.x, a.y * b.y);
		public static implicit operator Vector3(Vector2 v) => new(v.x, v.y, 0);
	}

	public record struct Vector3(float x, float y, float z) {
		public static readonly Vector3 up = new(0, 1, 0), down = new(0, -1, 0), left = new(-1, 0, 0), right = new(1, 0, 0), forward = new(0, 0, 1);
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
		public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	}

	public struct Quaternion {
		public static readonly Quaternion identity = new();
	}

	public record struct Color(float r, float g, float b, float a);

	public static class Mathf {
		public const float PI = MathF.PI;
		public static float Atan(float f) => MathF.Atan(f);
	}

	public static class Random {
		static readonly System.Random source = new();
		public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
	}
}
