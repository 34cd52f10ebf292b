// Stand-in for Unity's runtime services: Time, Application, QualitySettings, Debug, Random,
// PlayerPrefs and Resources. Each device has its own copy of these statics.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		internal const float frameStep = 1f / 30f;
		public static float deltaTime;
		public static float time;
		public static float timeScale = 1f;
		public static int frameCount;
	}

	public static class Application
	{
		public static int targetFrameRate;
		public static void LoadLevel(string name) { Engine.LoadScene(name); }
	}

	public static class QualitySettings { public static int vSyncCount; }

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Engine.Log("Warning: " + message); }
		public static void LogError(object message) { Engine.Log("Error: " + message); }
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed makes every run draw the same numbers until InitState is called. Unity
		/// seeds from a varying value at startup.
		/// </summary>
		static System.Random generator = new System.Random(1);
		public static void InitState(int seed) { generator = new System.Random(seed); }
		public static int Range(int min, int max) { return max <= min ? min : generator.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values = new Dictionary<string, string>();
		static string file;

		/// <summary>Host: loads the device's store from a file (none in tests).</summary>
		public static void Load(string path)
		{
			file = path;
			if (path == null || !File.Exists(path)) return;
			foreach (string line in File.ReadAllLines(path))
			{
				int tab = line.IndexOf('\t');
				if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1);
			}
		}
		public static void Save()
		{
			if (file != null) File.WriteAllLines(file, values.Select(p => p.Key + "\t" + p.Value));
		}
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { return values.TryGetValue(key, out string v) ? v : defaultValue; }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { return values.TryGetValue(key, out string v) && int.TryParse(v, out int i) ? i : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static void SetInt(string key, int value) { values[key] = value.ToString(); }
	}

	public static class Resources
	{
		public static Object Load(string path) { return Engine.prefabs.TryGetValue(path, out GameObject p) ? p : null; }
	}

	public class AudioClip : Object { public AudioClip(string name) { this.name = name; } }

	public class AudioSource : Behaviour
	{
		public void PlayOneShot(AudioClip clip)
		{
			if (clip == null) Debug.LogError("PlayOneShot was called with a null AudioClip.");
			else Engine.Log("sound " + clip.name);
		}
	}

	public class SpriteRenderer : Component { public Color color = Color.white; }

	/// <summary>Animator: the host gives each state its length and the functions its events call.</summary>
	public class Animator : Behaviour
	{
		public Dictionary<string, (float time, string function)[]> events = new Dictionary<string, (float, string)[]>();
		public Dictionary<string, object> parameters = new Dictionary<string, object>();
		public string state;
		int plays;
		public void Play(string stateName) { Play(stateName, -1, 0f); }
		public void Play(string stateName, int layer, float normalizedTime)
		{
			state = stateName;
			int play = ++plays;
			if (!events.TryGetValue(stateName, out var list)) return;
			foreach (var e in list)
				Engine.Schedule(e.time, this, () => { if (plays == play) gameObject.SendMessage(e.function); });
		}
		public void SetBool(string name, bool value) { parameters[name] = value; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
	}

	public class GUIStyle { public int fontSize; }
	public static class GUI
	{
		/// <summary>
		/// Only the text is recorded: position and style are ignored and nothing is drawn, while
		/// Unity draws the label in that rectangle.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Engine.guiLabels.Add(text); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>The namespace is named by two scripts; nothing in it is used.</summary>
	public interface ISocialPlatform { }
}
