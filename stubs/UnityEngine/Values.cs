// Stands in for the Unity engine: vectors, rotation, colour and maths.
namespace UnityEngine;

public struct Vector3
{
		public float x, y, z;
		public static Vector3 up { get { return new Vector3 (0, 1, 0); } }

		public Vector3 (float x, float y, float z)
		{
				this.x = x;
				this.y = y;
				this.z = z;
		}

		public static Vector3 operator + (Vector3 a, Vector3 b)
		{
				return new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
		}

		public static Vector3 operator - (Vector3 a, Vector3 b)
		{
				return a + -b;
		}

		public static Vector3 operator - (Vector3 a)
		{
				return a * -1;
		}

		public static Vector3 operator * (Vector3 a, float d)
		{
				return new Vector3 (a.x * d, a.y * d, a.z * d);
		}
}

public struct Vector2
{
		public float x, y;

		public Vector2 (float x, float y)
		{
				this.x = x;
				this.y = y;
		}
}

// There are no rotations here: every object keeps the identity.
public struct Quaternion
{
		public static Quaternion identity { get { return new Quaternion (); } }
}

public struct Color32
{
		public byte r, g, b, a;

		public Color32 (byte r, byte g, byte b, byte a)
		{
				this.r = r;
				this.g = g;
				this.b = b;
				this.a = a;
		}
}

public static class Mathf
{
		public static float Clamp (float value, float min, float max)
		{
				return value < min ? min : value > max ? max : value;
		}
}
