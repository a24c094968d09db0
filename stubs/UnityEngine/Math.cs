// A stand-in for Unity's UnityEngine, not the engine: the math that the scripts compute with.
using System;

namespace UnityEngine {

public struct Vector2 {
	public float x, y;
}

public struct Vector3 {
	public float x, y, z;

	public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

	public static Vector3 up { get { return new Vector3(0, 1, 0); } }
	public static Vector3 forward { get { return new Vector3(0, 0, 1); } }

	public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
	public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
	public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	public static Vector3 operator / (Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
	public static bool operator == (Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
	public static bool operator != (Vector3 a, Vector3 b) { return !(a == b); }
	public override bool Equals (object o) { return o is Vector3 && this == (Vector3)o; }
	public override int GetHashCode () { return x.GetHashCode() ^ y.GetHashCode() ^ z.GetHashCode(); }
	public override string ToString () { return FormattableString.Invariant($"({x:F1}, {y:F1}, {z:F1})"); }

	public static Vector3 Lerp (Vector3 a, Vector3 b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }

	// degrees between two directions
	public static float Angle (Vector3 from, Vector3 to) {
		double dot = from.x * to.x + from.y * to.y + from.z * to.z;
		// A zero-length vector makes len 0 and the result NaN in this stub, where Unity returns 0.
		double len = Math.Sqrt((from.x * from.x + from.y * from.y + from.z * from.z) * (to.x * to.x + to.y * to.y + to.z * to.z));
		return (float)(Math.Acos(Math.Clamp(dot / len, -1, 1)) * 180 / Math.PI);
	}
}

public struct Quaternion {
	public float x, y, z, w;

	public Quaternion (float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }

	public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

	public static Quaternion AngleAxis (float angle, Vector3 axis) {
		float half = angle * (float)Math.PI / 360, s = (float)Math.Sin(half) / (float)Math.Sqrt(axis.x * axis.x + axis.y * axis.y + axis.z * axis.z);
		return new Quaternion(axis.x * s, axis.y * s, axis.z * s, (float)Math.Cos(half));
	}

	// z first, then x, then y, as Unity turns
	public static Quaternion Euler (float x, float y, float z) {
		return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1, 0, 0)) * AngleAxis(z, Vector3.forward);
	}

	public static Quaternion operator * (Quaternion a, Quaternion b) {
		return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		                      a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
		                      a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
		                      a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
	}

	public static Vector3 operator * (Quaternion q, Vector3 v) {
		Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * new Quaternion(-q.x, -q.y, -q.z, q.w);
		return new Vector3(r.x, r.y, r.z);
	}

	// blend the components, then normalize
	public static Quaternion Lerp (Quaternion a, Quaternion b, float t) {
		t = Math.Clamp(t, 0f, 1f);
		Quaternion q = new Quaternion(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
		float len = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
		return new Quaternion(q.x / len, q.y / len, q.z / len, q.w / len);
	}
}

public static class Mathf {
	public static float Lerp (float a, float b, float t) { return a + (b - a) * Math.Clamp(t, 0f, 1f); }

	// a critically damped spring toward target, over Time.deltaTime
	public static float SmoothDamp (float current, float target, ref float currentVelocity, float smoothTime) {
		// Unity's SmoothDamp raises smoothTime to a small minimum, caps the speed and stops at the
		// target when a step would pass it; this stub does none of these, so a smoothTime of 0
		// divides by zero.
		float omega = 2 / smoothTime, x = omega * Time.deltaTime;
		float decay = 1 / (1 + x + 0.48f * x * x + 0.235f * x * x * x);
		float change = current - target, temp = (currentVelocity + omega * change) * Time.deltaTime;
		currentVelocity = (currentVelocity - omega * temp) * decay;
		return target + (change + temp) * decay;
	}
}

public struct Color {
	public float r, g, b, a;

	public Color (float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }

	public static Color red { get { return new Color(1, 0, 0, 1); } }
	public static Color green { get { return new Color(0, 1, 0, 1); } }
	public static Color white { get { return new Color(1, 1, 1, 1); } }
}

public struct Rect {
	public float x, y, width, height;
}

public static class Random {
	static System.Random random = new System.Random();

	public static float Range (float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	// max is left out, as in Unity
	public static int Range (int min, int max) { return max > min ? random.Next(min, max) : min; }
	public static Quaternion rotation { get { return Quaternion.Euler(Range(0f, 360f), Range(0f, 360f), Range(0f, 360f)); } }
}

}
