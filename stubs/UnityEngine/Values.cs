// Unity エンジンの代役(stand-in)。本物のエンジンではない。
// スクリプトが使う値の型と、時間・入力・乱数など。
namespace UnityEngine
{
    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b) : this(r, g, b, 1f) { }
        public Color(float r, float g, float b, float a) { this.r = r; this.g = g; this.b = b; this.a = a; }
    }

    public static class Mathf
    {
        public static float Floor(float f) => (float)System.Math.Floor(f);
    }

    public static class Random
    {
        /// <summary>
        /// This is seeded System.Random, so for the same seed its values differ from Unity's
        /// generator.
        /// </summary>
        internal static System.Random rng = new System.Random();
        //上限は含まない
        public static int Range(int min, int max) => rng.Next(min, max);
    }

    public static class Time
    {
        //1フレームの固定の長さ
        public static float deltaTime => 0.05f;
        public static float time { get; internal set; }
    }

    public static class Input
    {
        /// <summary>
        /// GetMouseButtonDown(2) overruns this array and throws, while Unity reports the middle
        /// button.
        /// </summary>
        internal static bool[] down = new bool[2];
        //ホストがボタンを押したフレームだけ true
        public static bool GetMouseButtonDown(int button) => down[button];
    }

    public static class Application
    {
        //ホストが決める
        public static string dataPath { get; set; }
    }

    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
    }
}
