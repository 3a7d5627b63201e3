// Stand-in for the Unity engine's value types and Mathf: only the members that src/ calls.
namespace UnityEngine {
  public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z = 0) {
      this.x = x; this.y = y; this.z = z;
    }
    public static Vector3 Scale(Vector3 a, Vector3 b) {
      return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    }
    public static Vector3 operator +(Vector3 a, Vector3 b) {
      return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    }
    public static Vector3 operator *(Vector3 a, float d) {
      return new Vector3(a.x * d, a.y * d, a.z * d);
    }
    /// <summary>
    /// Compares the components exactly, unlike Unity, whose Vector3 == counts vectors closer than
    /// about 1e-5 as equal.
    /// </summary>
    public static bool operator ==(Vector3 a, Vector3 b) {
      return a.x == b.x && a.y == b.y && a.z == b.z;
    }
    public static bool operator !=(Vector3 a, Vector3 b) {
      return !(a == b);
    }
    public override bool Equals(object o) {
      return o is Vector3 && this == (Vector3)o;
    }
    public override int GetHashCode() {
      return (x, y, z).GetHashCode();
    }
  }

  public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) {
      this.x = x; this.y = y;
    }
  }

  public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a) {
      this.r = r; this.g = g; this.b = b; this.a = a;
    }
  }

  public struct Rect {
    public float x, y, width, height;
    public Rect(float x, float y, float width, float height) {
      this.x = x; this.y = y; this.width = width; this.height = height;
    }
    public static bool operator ==(Rect a, Rect b) {
      return a.x == b.x && a.y == b.y && a.width == b.width && a.height == b.height;
    }
    public static bool operator !=(Rect a, Rect b) {
      return !(a == b);
    }
    public override bool Equals(object o) {
      return o is Rect && this == (Rect)o;
    }
    public override int GetHashCode() {
      return (x, y, width, height).GetHashCode();
    }
  }

  public static class Mathf {
    public const float PI = (float)System.Math.PI;
    public static int Min(int a, int b) {
      return System.Math.Min(a, b);
    }
    public static float Abs(float f) {
      return System.Math.Abs(f);
    }
    public static float Floor(float f) {
      return (float)System.Math.Floor(f);
    }
    public static float Sin(float f) {
      return (float)System.Math.Sin(f);
    }
  }
}
