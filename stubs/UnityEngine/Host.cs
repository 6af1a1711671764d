// NOT part of Unity: the host's side of the engine stand-in. Whoever plays the Unity player and the
// user (the example, the tests) registers the scenes and prefabs it builds, loads the first scene,
// steps frames on the simulated clock, taps buttons, sends pointer and key input, pauses, resumes
// and quits, and reads what was opened.
using System;
using System.IO;
using System.Linq;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Host
	{
		// A fresh world: no objects, clock at 0, no scenes or prefabs, and the given (or a new
		// temporary) data folder with its own PlayerPrefs.
		public static string NewWorld (string dataPath = null)
		{
			World.Current = new World ();
			dataPath = dataPath ?? Path.Combine (Path.GetTempPath (), "game-" + Guid.NewGuid ().ToString ("N"));
			Directory.CreateDirectory (dataPath);
			Environment.SetEnvironmentVariable ("PERSISTENT_DATA_PATH", dataPath);
			PlayerPrefs.Forget ();
			Debug.lines.Clear ();
			Application.openedURLs.Clear ();
			Input.multiTouchEnabled = true;
			return dataPath;
		}

		public static void RegisterScene (string name, Action build) { World.Current.scenes[name] = build; }

		// Builds a prefab outside the scene: its objects are not live until instantiated.
		public static GameObject RegisterPrefab (string resourcesPath, Func<GameObject> build)
		{
			World.Current.buildingPrefab++;
			try {
				GameObject prefab = build ();
				World.Current.prefabs[resourcesPath] = prefab;
				return prefab;
			} finally {
				World.Current.buildingPrefab--;
			}
		}

		// Loads a scene now, as SceneManager.LoadScene does at the end of a frame.
		public static void LoadScene (string name) { World.Current.LoadScene (name); }

		public static void Step (int frames = 1)
		{
			for (int i = 0; i < frames && !World.Current.quit; i++) World.Current.Frame ();
		}

		public static void Run (float seconds) { Step ((int)Math.Ceiling (seconds / World.Step - 1e-3)); }

		public static bool Quitting { get { return World.Current.quit; } }

		// A call the scene or prefab wires on the button; it stays through RemoveAllListeners.
		public static void Wire (Button button, UnityAction call) { button.onClick.persistent.Add (call); }

		// A user's tap: nothing happens when the Button is disabled. The frame then runs.
		public static bool Tap (GameObject target)
		{
			Button b = target == null ? null : target.GetComponent<Button> ();
			bool taken = b != null && b.enabled;
			if (taken) b.onClick.Invoke ();
			Step ();
			return taken;
		}
		public static bool Tap (string name)
		{
			GameObject target = GameObject.Find (name);
			if (target == null) throw new ArgumentException ("Nothing named " + name + " to tap.");
			return Tap (target);
		}

		public static void PointerDown (GameObject target, Vector2 position)
		{
			var e = new PointerEventData { position = position };
			foreach (var h in target.GetComponents<IPointerDownHandler> ()) h.OnPointerDown (e);
			Step ();
		}

		public static void Drag (GameObject target, Vector2 from, Vector2 to)
		{
			var e = new PointerEventData { position = to, delta = to - from };
			foreach (var h in target.GetComponents<IDragHandler> ()) h.OnDrag (e);
			Step ();
		}

		public static void PointerUp (GameObject target, Vector2 position)
		{
			var e = new PointerEventData { position = position };
			foreach (var h in target.GetComponents<IPointerUpHandler> ()) h.OnPointerUp (e);
			Step ();
		}

		// A key or mouse button pressed during the next frame.
		public static void PressKey (KeyCode key) { World.Current.keysDown.Add (key); Step (); }
		public static void Click (Vector3 position) { MoveMouse (position); World.Current.mouseDown = true; Step (); }
		public static void MoveMouse (Vector3 position) { World.Current.mousePosition = position; }

		public static void Pause () { World.Current.SendToAll ("OnApplicationPause", true); }
		public static void Resume () { World.Current.SendToAll ("OnApplicationPause", false); Step (); }
		public static void Quit () { Application.Quit (); }

		public static string[] OpenedURLs { get { return Application.openedURLs.ToArray (); } }
		public static string[] Played (AudioSource source) { return source.played.ToArray (); }

		// Placeholder art and sound: a blank sprite and a silent clip.
		public static Sprite Sprite (string name, int width = 64, int height = 64)
		{
			var sprite = UnityEngine.Sprite.Create (new Texture2D (width, height), new Rect (0, 0, width, height), new Vector2 (0.5f, 0.5f), 100f);
			sprite.name = name;
			return sprite;
		}
		public static AudioClip Clip (string name, float seconds = 1f) { return new AudioClip { name = name, length = seconds }; }
	}
}
