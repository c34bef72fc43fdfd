// Unity engine stand-in: maths, small types, enums.
#pragma warning disable CS0660, CS0661
namespace UnityEngine;

public struct Vector3
{
	public float x, y, z;
	public Vector3(float x, float y, float z = 0) => (this.x, this.y, this.z) = (x, y, z);
	public static Vector3 zero => new(0, 0);
	public static Vector3 one => new(1, 1, 1);
	public static Vector3 up => new(0, 1);
	public static Vector3 forward => new(0, 0, 1);
	public static Vector3 right => new(1, 0);
	internal float this[int i] => i == 0 ? x : i == 1 ? y : z;
	public float magnitude => Mathf.Sqrt(Dot(this, this));
	public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
	public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
	public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
	public static Vector3 operator /(Vector3 a, float f) => a * (1 / f);
	public static bool operator ==(Vector3 a, Vector3 b) => Distance(a, b) < 1e-5f;
	public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
	public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
	public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
	internal static Vector3 Cross(Vector3 a, Vector3 b) => new(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
	public static Vector3 Scale(Vector3 a, Vector3 b) => new(a.x * b.x, a.y * b.y, a.z * b.z);
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
	public static float Angle(Vector3 a, Vector3 b) => a == zero || b == zero ? 0 : (float)Math.Acos(Mathf.Clamp(Dot(a.normalized, b.normalized), -1, 1)) * Mathf.Rad2Deg;
}

public struct Vector2
{
	public float x, y;
	public Vector2(float x, float y) => (this.x, this.y) = (x, y);
	public float magnitude => ((Vector3)this).magnitude;
	public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
	public static Vector2 operator -(Vector2 a, Vector2 b) => new(a.x - b.x, a.y - b.y);
	public static Vector2 operator *(Vector2 a, float f) => new(a.x * f, a.y * f);
	public static Vector2 operator /(Vector2 a, float f) => a * (1 / f);
	public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);
	public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
	public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => Vector3.Lerp(a, b, t);
	public static float Distance(Vector2 a, Vector2 b) => (a - b).magnitude;
}

public struct Quaternion
{
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) => (this.x, this.y, this.z, this.w) = (x, y, z, w);
	public static Quaternion identity => new(0, 0, 0, 1);
	public static Quaternion Inverse(Quaternion q) => new(-q.x, -q.y, -q.z, q.w);
	// z, then x, then y
	public static Quaternion Euler(float x, float y, float z) => AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
	public static Quaternion LookRotation(Vector3 forward) => Euler(-(float)Math.Asin(forward.normalized.y) * Mathf.Rad2Deg, Mathf.Atan2(forward.x, forward.z) * Mathf.Rad2Deg, 0);

	public static Quaternion AngleAxis(float angle, Vector3 axis)
	{
		Vector3 a = axis.normalized * Mathf.Sin(angle * Mathf.Deg2Rad / 2);
		return new(a.x, a.y, a.z, Mathf.Cos(angle * Mathf.Deg2Rad / 2));
	}

	public static Quaternion operator *(Quaternion a, Quaternion b) => new(
		a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
		a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
		a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
		a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);

	public static Vector3 operator *(Quaternion q, Vector3 v)
	{
		Vector3 u = new(q.x, q.y, q.z), t = Vector3.Cross(u, v) * 2;
		return v + t * q.w + Vector3.Cross(u, t);
	}
}

public static class Mathf
{
	public const float PI = (float)Math.PI, Deg2Rad = PI / 180, Rad2Deg = 180 / PI;
	public static float Min(float a, float b) => Math.Min(a, b);
	public static int Min(int a, int b) => Math.Min(a, b);
	public static float Max(float a, float b) => Math.Max(a, b);
	public static int Max(int a, int b) => Math.Max(a, b);
	public static float Abs(float a) => Math.Abs(a);
	public static float Clamp(float v, float lo, float hi) => Min(Max(v, lo), hi);
	public static float Clamp01(float v) => Clamp(v, 0, 1);
	public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	public static float Sin(float a) => (float)Math.Sin(a);
	public static float Cos(float a) => (float)Math.Cos(a);
	public static float Atan2(float y, float x) => (float)Math.Atan2(y, x);
	public static float Sqrt(float a) => (float)Math.Sqrt(a);
	public static int RoundToInt(float a) => (int)Math.Round(a);
	public static int CeilToInt(float a) => (int)Math.Ceiling(a);
}

public static class Random
{
	static System.Random r = new();
	public static int Range(int min, int max) => max > min ? r.Next(min, max) : min;
	/// <summary>
	/// The result stays below max here, since NextDouble is below 1, while Unity's float Range
	/// includes max, so Util.Rate(1) is always true here.
	/// </summary>
	public static float Range(float min, float max) => min + (float)r.NextDouble() * (max - min);
}

public struct Color
{
	public float r, g, b, a;
	public Color(float r, float g, float b, float a = 1) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
	public static Color white => new(1, 1, 1);
}

public struct Rect
{
	public float x, y, width, height;
	public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);
}

public struct Bounds
{
	public Vector3 center, size;
}

public struct Touch
{
	public Vector2 position;
	public TouchPhase phase;
	public int fingerId;
}

public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

public enum EventType { KeyDown }

/// <summary>
/// Members are numbered from 0 in order here, whereas Unity's KeyCode has its own fixed values (A
/// is 97, Return 13), so ints cast to or from KeyCode differ.
/// </summary>
public enum KeyCode
{
	None, Escape, Return, Space, Backspace, Tab, Menu, UpArrow, DownArrow, LeftArrow, RightArrow,
	A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
	Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9
}

/// <summary>
/// Unity's SystemLanguage lists many more languages under other numbers (English is not 0 there),
/// so only the names, not the values, match.
/// </summary>
public enum SystemLanguage { English, Korean, Japanese, Unknown }

public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

public enum TextAlignment { Left, Center, Right }

public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
