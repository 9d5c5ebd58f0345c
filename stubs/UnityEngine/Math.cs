// Stand-in for Unity's engine, which can't be had here: its value types and maths, with only the
// members that src/ and the host call.
using System;
using System.Globalization;

namespace UnityEngine;

public struct Vector2
{
	public float x, y;
}

public struct Vector3
{
	public float x, y, z;

	public static readonly Vector3 zero = new Vector3();

	public Vector3(float x, float y, float z)
	{
		this.x = x;
		this.y = y;
		this.z = z;
	}

	public static implicit operator Vector2(Vector3 v)
	{
		return new Vector2 { x = v.x, y = v.y };
	}

	public static Vector3 operator +(Vector3 a, Vector3 b)
	{
		return a.Plus(b);
	}

	public static Vector3 operator -(Vector3 a, Vector3 b)
	{
		return a.Plus(b, -1);
	}

	public static Vector3 operator *(Vector3 v, float times)
	{
		return new Vector3().Plus(v, times);
	}

	/// <summary>
	/// This vector plus times × v.
	/// </summary>
	internal Vector3 Plus(Vector3 v, float times = 1)
	{
		return new Vector3(x + v.x * times, y + v.y * times, z + v.z * times);
	}

	/// <summary>
	/// "(0.0, 1.0, 0.0)". Adding 0.0 turns a rounded -0.0 into 0.0.
	/// </summary>
	public override string ToString()
	{
		return string.Format(CultureInfo.InvariantCulture, "({0:F1}, {1:F1}, {2:F1})", Math.Round(x, 1) + 0.0, Math.Round(y, 1) + 0.0, Math.Round(z, 1) + 0.0);
	}
}

/// <summary>
/// A rotation, for Transform. Not called by src/, so it stays inside the stand-in.
/// </summary>
internal struct Quaternion
{
	public float x, y, z, w;

	public static readonly Quaternion identity = new Quaternion { w = 1 };

	public static Quaternion AngleAxis(float angle, Vector3 axis)
	{
		double half = angle * Math.PI / 360;
		float s = (float)(Math.Sin(half) / Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z));
		return new Quaternion { x = axis.x * s, y = axis.y * s, z = axis.z * s, w = (float)Math.Cos(half) };
	}

	public static Quaternion Inverse(Quaternion q)
	{
		return new Quaternion { x = -q.x, y = -q.y, z = -q.z, w = q.w };
	}

	public static Quaternion operator *(Quaternion a, Quaternion b)
	{
		return new Quaternion
		{
			x = a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
			y = a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
			z = a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
			w = a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z
		};
	}

	/// <summary>
	/// v turned: with t = 2 u × v for the vector part u, v + w t + u × t.
	/// </summary>
	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		float tx = 2 * (q.y * v.z - q.z * v.y), ty = 2 * (q.z * v.x - q.x * v.z), tz = 2 * (q.x * v.y - q.y * v.x);
		return new Vector3(v.x + q.w * tx + q.y * tz - q.z * ty, v.y + q.w * ty + q.z * tx - q.x * tz, v.z + q.w * tz + q.x * ty - q.y * tx);
	}
}

public struct Color
{
	public float r, g, b, a;

	public Color(float r, float g, float b, float a)
	{
		this.r = r;
		this.g = g;
		this.b = b;
		this.a = a;
	}
}

public struct Bounds
{
	public Vector3 size { get; internal set; }
}

public static class Mathf
{
	public static float Abs(float f)
	{
		return Math.Abs(f);
	}
}

public static class Random
{
	private static System.Random _generator = new System.Random();

	public static int seed
	{
		set { _generator = new System.Random(value); }
	}

	/// <summary>
	/// max is exclusive.
	/// </summary>
	public static int Range(int min, int max)
	{
		return _generator.Next(min, max);
	}
}
