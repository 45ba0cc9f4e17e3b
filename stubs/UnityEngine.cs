// Stand-in for the Unity engine: only the members the game calls, plus what the host program
// sets to drive its frames. It draws nothing and prints what it would play.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	}

	public struct Color {
		public float r, g, b;
		public Color(float r, float g, float b) { this.r = r; this.g = g; this.b = b; }
	}

	public class Material { public string name; }

	public class Renderer { public Material material; }

	public class Transform {
		public Vector3 position;
		public Vector3 eulerAngles;
	}

	public class AudioClip {
		public string name;
		public AudioClip(string name) { this.name = name; }
	}

	public class AudioSource {
		public AudioClip clip;
		public void Play() { Debug.Log("music " + clip.name); }
		public void PlayOneShot(AudioClip sound) { Debug.Log("sound " + sound.name); }
	}

	public static class Resources {
		/// <summary>
		/// Every path gives a new Material named after it, unlike Unity, which returns null for an
		/// asset it cannot find.
		/// </summary>
		public static object Load(string path) { return new Material { name = path }; }
	}

	public static class PlayerPrefs {
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt(string key, int defaultValue) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
		public static void SetInt(string key, int value) { ints[key] = value; }
		public static void DeleteAll() { ints.Clear(); }
	}

	public enum RuntimePlatform { WindowsPlayer, IPhonePlayer }

	public static class Application { public static RuntimePlatform platform; }

	public static class Debug {
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class Time {
		public static float time;
		/// <summary>
		/// Fixed at 1/30 s here, where Unity measures each frame.
		/// </summary>
		public static float deltaTime = 1f / 30;
	}

	public static class Input {
		// Set by the host for one frame.
		public static Vector3 mousePosition;
		public static bool buttonDown, buttonUp;
		/// <summary>
		/// The button number is ignored, so any press the host sets counts as button 0, unlike
		/// Unity, which tracks each button.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return buttonDown; }
		public static bool GetMouseButtonUp(int button) { return buttonUp; }
	}

	public static class Random {
		static System.Random rnd = new System.Random();
		public static float Range(float min, float max) { return min + (float)rnd.NextDouble() * (max - min); }
	}

	public static class Mathf {
		public const float Deg2Rad = 0.017453292f;
		public const float Rad2Deg = 57.29578f;
		public static float Sin(float f) { return (float)Math.Sin(f); }
		public static float Cos(float f) { return (float)Math.Cos(f); }
		public static float Atan2(float y, float x) { return (float)Math.Atan2(y, x); }
		public static float Sqrt(float f) { return (float)Math.Sqrt(f); }
	}

	public class WaitForSeconds {
		public float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class MonoBehaviour {
		List<(IEnumerator routine, float wake)> waiting = new List<(IEnumerator, float)>();

		public void StartCoroutine(IEnumerator routine) { Resume(routine); }

		void Resume(IEnumerator routine) {
			if(routine.MoveNext()) {
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				waiting.Add((routine, Time.time + (wait != null ? wait.seconds : 0)));
			}
		}

		// One frame, as the host drives it: time moves on, Update runs, then the coroutines that are due resume.
		public void Frame() {
			Time.time += Time.deltaTime;
			GetType().GetMethod("Update").Invoke(this, null);
			Input.buttonDown = Input.buttonUp = false;
			foreach(var w in waiting.ToArray()) {
				if(Time.time >= w.wake) {
					waiting.Remove(w);
					Resume(w.routine);
				}
			}
		}
	}
}
