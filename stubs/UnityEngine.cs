// Stand-in for the Unity engine (UnityEngine, UnityEngine.UI): only the members that the scripts, the
// start and the tests call. Activating a GameObject runs its scripts' Awake (once), OnEnable and Start
// (once); deactivating runs OnDisable. Nothing is rendered.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	public class SerializeField : Attribute {}

	public class Component {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public T GetComponent<T> () { return gameObject.GetComponent<T> (); }
	}

	public class MonoBehaviour : Component {
		bool awake, started;

		void Call (string methodName) {
			MethodInfo method = GetType ().GetMethod (methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method != null) method.Invoke (this, BindingFlags.DoNotWrapExceptions, null, null, null);
		}

		internal void SetEnabled (bool value) {
			if (!value) { Call ("OnDisable"); return; }
			if (!awake) { awake = true; Call ("Awake"); }
			Call ("OnEnable");
			if (!started) { started = true; Call ("Start"); }
		}

		public void Invoke (string methodName, float time) {
			// Invoke here calls the method on a thread-pool task after the delay, unlike Unity,
			// which calls it on the main thread.
			System.Threading.Tasks.Task.Delay ((int)(time * 1000)).ContinueWith (t => Call (methodName));
		}
	}

	public class GameObject {
		public Transform transform;
		public bool activeSelf;
		List<Component> components = new List<Component> ();

		/// <summary>
		/// A new GameObject starts inactive in this stub, unlike Unity, where it starts active.
		/// </summary>
		public GameObject () { transform = AddComponent<Transform> (); }

		public T AddComponent<T> () where T : Component, new () {
			T component = new T { gameObject = this };
			// The engine's serializer leaves serialized lists empty, never null.
			foreach (FieldInfo field in typeof (T).GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
				if ((field.IsPublic || field.IsDefined (typeof (SerializeField))) && field.FieldType.IsGenericType && field.FieldType.GetGenericTypeDefinition () == typeof (List<>))
					field.SetValue (component, Activator.CreateInstance (field.FieldType));
			components.Add (component);
			return component;
		}

		public T GetComponent<T> () { return components.OfType<T> ().FirstOrDefault (); }

		public void SetActive (bool value) {
			if (value == activeSelf) return;
			activeSelf = value;
			// Only this object's own scripts are switched, not its children's, unlike Unity, where
			// deactivating a parent also disables scripts below it.
			foreach (MonoBehaviour script in components.OfType<MonoBehaviour> ().ToList ()) script.SetEnabled (value);
		}
	}

	public class Transform : Component, IEnumerable {
		Transform parentTransform;
		List<Transform> children = new List<Transform> ();
		/// <summary>
		/// Setting parent here does not remove the transform from its old parent's children, unlike
		/// Unity.
		/// </summary>
		public Transform parent { get { return parentTransform; } set { parentTransform = value; value.children.Add (this); } }
		public Transform GetChild (int index) { return children [index]; }
		public IEnumerator GetEnumerator () { return children.GetEnumerator (); }
	}

	public static class Debug {
		public static void Log (object message) { Console.WriteLine (message); }
		public static void LogWarning (object message) { Console.WriteLine ("Warning: " + message); }
	}

	public enum RuntimePlatform { OSXPlayer, WindowsPlayer, IPhonePlayer, LinuxPlayer }

	public static class Application {
		static string dataPath = Path.Combine (Environment.GetFolderPath (Environment.SpecialFolder.LocalApplicationData), "ShootingGame");
		public static string persistentDataPath { get { return Directory.CreateDirectory (dataPath).FullName; } set { dataPath = value; } }
		public static RuntimePlatform platform { get { return OperatingSystem.IsMacOS () ? RuntimePlatform.OSXPlayer : OperatingSystem.IsWindows () ? RuntimePlatform.WindowsPlayer : RuntimePlatform.LinuxPlayer; } }
		public static void OpenURL (string url) { Console.WriteLine ("Opening " + url); }
	}

	public static class Mathf {
		public static int FloorToInt (float f) { return (int)Math.Floor (f); }
	}

	public static class JsonUtility {
		static JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };
		public static T FromJson<T> (string json) { return JsonSerializer.Deserialize<T> (json, options); }
		public static string ToJson (object obj) { return JsonSerializer.Serialize (obj, obj.GetType (), options); }
	}

	public class TextAsset {
		public string text;
		public TextAsset (string text) { this.text = text; }
	}

	public class Texture2D {
		public int width, height;
		public Texture2D (int width, int height) { this.width = width; this.height = height; }
	}

	public class Sprite {
		public Texture2D texture;
		public Rect rect;
		public Vector2 pivot;
		public static Sprite Create (Texture2D texture, Rect rect, Vector2 pivot) { return new Sprite { texture = texture, rect = rect, pivot = pivot }; }
	}

	public record struct Rect (float x, float y, float width, float height);
	public record struct Vector2 (float x, float y);
	public record struct Color (float r, float g, float b, float a = 1);

	public class Animation : Component {
		string playing;
		public void Play (string animation) { playing = animation; }
		public bool IsPlaying (string name) { return playing == name; }
	}

	public class ParticleSystem : Component {
		public bool isPlaying;
		public void Play () { isPlaying = true; }
	}
}

namespace UnityEngine.UI {
	public class Image : Component {
		public Sprite sprite;
		public Color color;
	}

	public class Text : Component {
		public string text;
	}
}
