// Stand-in for Unity's core values and services: vectors, colours, Mathf, Random, Time, Debug,
// Application, QualitySettings, PlayerPrefs (one file), Resources (entries the host registers),
// and blank Sprite, AudioClip and AnimationClip placeholders.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;

		public Vector2(float x, float y) {
			this.x = x;
			this.y = y;
		}

		public static Vector2 zero { get { return new Vector2(0, 0); } }
		public static Vector2 up { get { return new Vector2(0, 1); } }
		public static Vector2 down { get { return new Vector2(0, -1); } }
		public static Vector2 right { get { return new Vector2(1, 0); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static Vector2 operator -(Vector2 a) { return new Vector2(-a.x, -a.y); }
		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator *(float d, Vector2 a) { return new Vector2(a.x * d, a.y * d); }
		public static Vector2 operator /(Vector2 a, float d) { return new Vector2(a.x / d, a.y / d); }
		/// <summary>
		/// Compares components exactly here; Unity's == for Vector2 and Vector3 also treats nearly
		/// equal vectors as equal.
		/// </summary>
		public static bool operator ==(Vector2 a, Vector2 b) { return a.x == b.x && a.y == b.y; }
		public static bool operator !=(Vector2 a, Vector2 b) { return !(a == b); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public override string ToString() {
			return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ")";
		}
	}

	public struct Vector3 {
		public float x, y, z;

		public Vector3(float x, float y) : this(x, y, 0) {
		}

		public Vector3(float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public static Vector3 down { get { return new Vector3(0, -1, 0); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator *(float d, Vector3 a) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }
		public static bool operator ==(Vector3 a, Vector3 b) { return a.x == b.x && a.y == b.y && a.z == b.z; }
		public static bool operator !=(Vector3 a, Vector3 b) { return !(a == b); }

		public override string ToString() {
			return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")";
		}
	}

	public struct Quaternion {
		/// <summary>
		/// The default struct here gives all components zero, whereas Unity's identity has w 1.
		/// </summary>
		public static Quaternion identity { get { return new Quaternion(); } }
	}

	public struct Color {
		public float r, g, b, a;

		public Color(float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color white { get { return new Color(1, 1, 1, 1); } }
		public static Color black { get { return new Color(0, 0, 0, 1); } }

		public static bool operator ==(Color x, Color y) { return x.r == y.r && x.g == y.g && x.b == y.b && x.a == y.a; }
		public static bool operator !=(Color x, Color y) { return !(x == y); }
	}

	public struct Color32 {
		public byte r, g, b, a;

		public Color32(byte r, byte g, byte b, byte a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static implicit operator Color(Color32 c) {
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public static class Mathf {
		public const float Deg2Rad = (float)(Math.PI / 180);

		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static int Clamp(int value, int min, int max) { return value < min ? min : value > max ? max : value; }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sign(float f) { return f >= 0 ? 1f : -1f; }

		public static float Lerp(float a, float b, float t) {
			return a + (b - a) * Clamp(t, 0f, 1f);
		}

		public static float MoveTowards(float current, float target, float maxDelta) {
			return Abs(target - current) <= maxDelta ? target : current + Sign(target - current) * maxDelta;
		}

		public static float Repeat(float t, float length) {
			return Clamp(t - (float)Math.Floor(t / length) * length, 0f, length);
		}

		public static float DeltaAngle(float current, float target) {
			float delta = Repeat(target - current, 360f);
			return delta > 180f ? delta - 360f : delta;
		}

		public static float MoveTowardsAngle(float current, float target, float maxDelta) {
			float delta = DeltaAngle(current, target);
			if (-maxDelta < delta && delta < maxDelta) {
				return target;
			}
			return MoveTowards(current, current + delta, maxDelta);
		}
	}

	public static class Random {
		/// <summary>
		/// Seeded with 1, so every run repeats the same numbers, while Unity's generator does not
		/// start from a fixed seed.
		/// </summary>
		internal static System.Random rng = new System.Random(1);

		// The int form leaves out the top; the float form keeps it.
		public static int Range(int min, int max) {
			return max > min ? rng.Next(min, max) : min;
		}

		public static float Range(float min, float max) {
			return min + (float)(rng.Next() / (double)(int.MaxValue - 1)) * (max - min);
		}

		public static float value { get { return Range(0f, 1f); } }
	}

	public static class Time {
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float timeScale { get; set; } = 1;
		/// <summary>
		/// Fixed at 0.02 and read-only here; Unity lets fixedDeltaTime be set.
		/// </summary>
		public static float fixedDeltaTime { get { return 0.02f; } }
	}

	public enum LogType { Error, Log = 3, Exception }

	public static class Debug {
		public static void Log(object message) {
			Application.Write(message + "", LogType.Log);
		}

		public static void LogError(object message) {
			Application.Write(message + "", LogType.Error);
		}

		public static void LogException(Exception e) {
			Application.Write(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace, LogType.Exception);
		}
	}

	public static class Application {
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		public static event LogCallback logMessageReceived;
		public static int loadedLevel { get; internal set; }
		public static int targetFrameRate { get; set; }

		// At the end of the frame.
		public static void LoadLevel(int index) {
			Engine.pendingLevel = index;
		}

		// Records that the game quit: the start's frame loop ends there.
		public static void Quit() {
			Debug.Log("Application.Quit");
			Engine.Quit = true;
		}

		public static void OpenURL(string url) {
			Debug.Log("OpenURL " + url);
		}

		internal static void Write(string message, LogType type) {
			if (logMessageReceived != null) {
				// The stack trace passed on is always empty here, where Unity passes the call's
				// stack trace.
				logMessageReceived(message, string.Empty, type);
			}
		}

		internal static void Reset() {
			logMessageReceived = null;
		}
	}

	public static class QualitySettings {
		public static int vSyncCount { get; set; }
	}

	// Kept in one file, written on every change (Engine.PrefsFile says where).
	public static class PlayerPrefs {
		internal static string file = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "unity-stand-in", "PlayerPrefs.txt");
		static Dictionary<string, string> data;

		internal static void Open(string path) {
			file = path;
			data = null;
		}

		static Dictionary<string, string> Data {
			get {
				if (data == null) {
					data = new Dictionary<string, string>();
					if (File.Exists(file)) {
						foreach (string line in File.ReadAllLines(file)) {
							int tab = line.IndexOf('\t');
							if (tab > 0) {
								data[line.Substring(0, tab)] = line.Substring(tab + 1);
							}
						}
					}
				}
				return data;
			}
		}

		static void Set(string key, string value) {
			Data[key] = value;
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
			File.WriteAllLines(file, Data.Select(p => p.Key + "\t" + p.Value));
		}

		public static int GetInt(string key, int defaultValue = 0) {
			string v;
			int i;
			return Data.TryGetValue(key, out v) && v.StartsWith("i") && int.TryParse(v.Substring(1), out i) ? i : defaultValue;
		}

		public static void SetInt(string key, int value) {
			Set(key, "i" + value);
		}

		public static string GetString(string key, string defaultValue = "") {
			string v;
			return Data.TryGetValue(key, out v) && v.StartsWith("s") ? v.Substring(1) : defaultValue;
		}

		public static void SetString(string key, string value) {
			Set(key, "s" + value);
		}

		public static void DeleteAll() {
			Data.Clear();
			if (File.Exists(file)) {
				File.Delete(file);
			}
		}
	}

	public static class Resources {
		// For a component type, that component of the registered prefab.
		public static Object Load(string path, Type type) {
			Object o;
			return Engine.resources.TryGetValue(path, out o) ? As(o, type) : null;
		}

		public static Object[] LoadAll(string path, Type type) {
			return Engine.resources.Where(p => p.Key.StartsWith(path + "/")).Select(p => As(p.Value, type)).Where(o => o != null).ToArray();
		}

		static Object As(Object o, Type type) {
			if (type.IsInstanceOfType(o)) {
				return o;
			}
			GameObject go = o as GameObject;
			return go == null ? null : go.components.FirstOrDefault(c => type.IsInstanceOfType(c));
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {
	}

	public enum WrapMode { Default = 0, Loop = 2 }

	public enum ForceMode2D { Force, Impulse }

	// Blank placeholders, made by name.
	public class Sprite : Object {
		public Sprite(string name) {
			this.name = name;
		}
	}

	public class AudioClip : Object {
		public AudioClip(string name) {
			this.name = name;
		}
	}

	public class AnimationClip : Object {
		public float length;

		public AnimationClip(string name, float length) {
			this.name = name;
			this.length = length;
		}
	}
}
