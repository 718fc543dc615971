// Stand-in for the Unity engine (3.x API): vectors, colours, rectangles, Mathf and Random, with the
// members the game calls.
using System;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float fX, float fY)
		{
			x = fX;
			y = fY;
		}

		public static Vector2 zero
		{
			get { return new Vector2(0, 0); }
		}

		public float magnitude
		{
			get { return (float)Math.Sqrt(x * x + y * y); }
		}

		public static Vector2 operator -(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x - b.x, a.y - b.y);
		}

		/// <summary>
		/// Compares exactly, so any difference, however small, gives false; Unity's operator treats
		/// vectors that are only very close as equal.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b)
		{
			return a.x == b.x && a.y == b.y;
		}

		public static bool operator !=(Vector2 a, Vector2 b)
		{
			return !(a == b);
		}

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}

		public override bool Equals(object o)
		{
			return o is Vector2 && this == (Vector2)o;
		}

		public override int GetHashCode()
		{
			return x.GetHashCode() ^ y.GetHashCode();
		}

		public override string ToString()
		{
			return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ")";
		}
	}

	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float fX, float fY, float fZ)
		{
			x = fX;
			y = fY;
			z = fZ;
		}

		public static Vector3 zero
		{
			get { return new Vector3(0, 0, 0); }
		}

		public static Vector3 one
		{
			get { return new Vector3(1, 1, 1); }
		}

		public static Vector3 forward
		{
			get { return new Vector3(0, 0, 1); }
		}

		public static Vector3 operator +(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator -(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
		}

		public override string ToString()
		{
			return "(" + x.ToString("F1") + ", " + y.ToString("F1") + ", " + z.ToString("F1") + ")";
		}
	}

	public struct Quaternion
	{
		public float x;
		public float y;
		public float z;
		public float w;

		public static Quaternion AngleAxis(float fAngle, Vector3 vAxis)
		{
			double dHalf = fAngle * Math.PI / 360.0;
			float fSin = (float)Math.Sin(dHalf);
			Quaternion q;
			q.x = vAxis.x * fSin;
			q.y = vAxis.y * fSin;
			q.z = vAxis.z * fSin;
			q.w = (float)Math.Cos(dHalf);
			return q;
		}
	}

	public struct Color
	{
		public float r;
		public float g;
		public float b;
		public float a;

		public Color(float fR, float fG, float fB) : this(fR, fG, fB, 1.0f)
		{
		}

		public Color(float fR, float fG, float fB, float fA)
		{
			r = fR;
			g = fG;
			b = fB;
			a = fA;
		}

		public static Color black
		{
			get { return new Color(0, 0, 0); }
		}

		public static Color white
		{
			get { return new Color(1, 1, 1); }
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float fX, float fY, float fWidth, float fHeight)
		{
			x = fX;
			y = fY;
			width = fWidth;
			height = fHeight;
		}
	}

	public static class Mathf
	{
		public static float Min(float a, float b) { return a < b ? a : b; }
		public static int Min(int a, int b) { return a < b ? a : b; }
		public static float Max(float a, float b) { return a > b ? a : b; }
		public static int Max(int a, int b) { return a > b ? a : b; }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }
		public static int FloorToInt(float f) { return (int)Math.Floor(f); }
	}

	public static class Random
	{
		static System.Random s_Random = new System.Random();

		/// <summary>
		/// The result never reaches fMax here, because NextDouble stays below 1, while Unity's
		/// float Range can return its maximum.
		/// </summary>
		public static float Range(float fMin, float fMax)
		{
			return fMin + (float)s_Random.NextDouble() * (fMax - fMin);
		}

		/// <summary>
		/// The upper bound is excluded.
		/// </summary>
		public static int Range(int nMin, int nMax)
		{
			return nMax > nMin ? s_Random.Next(nMin, nMax) : nMin;
		}
	}
}
