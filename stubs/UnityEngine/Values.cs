// Stand-in for the game engine's value types and services: Vector3, Quaternion, Time, Random,
// PlayerPrefs (held in memory) and Application (scene loading through EngineHost).
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 down => new Vector3(0, -1, 0);
		public static Vector3 left => new Vector3(-1, 0, 0);
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 forward => new Vector3(0, 0, 1);
		public static Vector3 back => new Vector3(0, 0, -1);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", x, y, z);
		}
	}

	/// <summary>A rotation, held as the directions it turns right, up and forward into.</summary>
	public struct Quaternion
	{
		readonly Vector3 right;
		readonly Vector3 up;
		readonly Vector3 forward;

		Quaternion(Vector3 right, Vector3 up, Vector3 forward)
		{
			this.right = right;
			this.up = up;
			this.forward = forward;
		}

		public static Quaternion identity => new Quaternion(Vector3.right, Vector3.up, Vector3.forward);

		public static Vector3 operator *(Quaternion rotation, Vector3 point)
		{
			return rotation.right * point.x + rotation.up * point.y + rotation.forward * point.z;
		}

		/// <summary>The rotation that looks along forward with its up as near upwards as it can be.</summary>
		internal static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			Vector3 f = Normalized(forward);
			Vector3 r = Normalized(Cross(upwards, f));
			return new Quaternion(r, Cross(f, r), f);
		}

		static Vector3 Cross(Vector3 a, Vector3 b)
		{
			return new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
		}

		static Vector3 Normalized(Vector3 v)
		{
			return v * (1 / (float)Math.Sqrt(v.x * v.x + v.y * v.y + v.z * v.z));
		}
	}

	public static class Time
	{
		/// <summary>The current frame's seconds times timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
	}

	public static class Random
	{
		static readonly System.Random generator = new System.Random();

		/// <summary>An int from min up to, but not including, max.</summary>
		public static int Range(int min, int max)
		{
			return generator.Next(min, max);
		}
	}

	public static class PlayerPrefs
	{
		static readonly Dictionary<string, float> floats = new Dictionary<string, float>();

		public static void SetFloat(string key, float value)
		{
			floats[key] = value;
		}

		public static float GetFloat(string key)
		{
			return floats.TryGetValue(key, out float value) ? value : 0;
		}
	}

	public static class Application
	{
		public static int loadedLevel => EngineHost.loadedLevel;

		public static void LoadLevel(string name)
		{
			EngineHost.LoadLevel(name);
		}

		public static void LoadLevel(int index)
		{
			EngineHost.LoadLevel(index);
		}
	}
}
