// Stand-in for Unity's platform services (not Unity itself): the simulated clock, the input the
// host sends, the application (data folder, URLs, quit, screenshot), PlayerPrefs in a file, text
// resources from the game's Resources folder and JsonUtility handed on to Newtonsoft.Json.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float time { get { return World.Current.time; } }
		public static float deltaTime { get { return World.Step; } }
	}

	public enum KeyCode { None = 0, Escape = 27 }
	public enum RuntimePlatform { IPhonePlayer = 8, Android = 11 }
	public enum ScreenOrientation { Portrait = 1 }

	public static class Input
	{
		public static bool multiTouchEnabled { get; set; } = true;
		public static Vector3 mousePosition { get { return World.Current.mousePosition; } }
		public static bool GetKeyDown (KeyCode key) { return World.Current.keysDown.Contains (key); }
		public static bool GetMouseButtonDown (int button) { return button == 0 && World.Current.mouseDown; }
	}

	public static class Screen
	{
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.Portrait;
		public static int width { get { return 720; } }
		public static int height { get { return 1280; } }
	}

	public class TouchScreenKeyboard
	{
		public static TouchScreenKeyboard Open (string text)
		{
			Debug.Log ("TouchScreenKeyboard.Open(\"" + text + "\")");
			return new TouchScreenKeyboard ();
		}
	}

	public static class Debug
	{
		public static readonly List<string> lines = new List<string> ();
		public static readonly List<Exception> exceptions = new List<Exception> ();
		public static bool quiet = Environment.GetEnvironmentVariable ("UNITY_LOG") == "0";
		public static void Log (object message)
		{
			string line = message == null ? "Null" : message.ToString ();
			lines.Add (line);
			if (!quiet) Console.WriteLine (line);
		}
		public static void LogException (Exception exception)
		{
			exceptions.Add (exception);
			Log (exception.GetType ().Name + ": " + exception.Message + "\n" + exception.StackTrace);
		}
	}

	public static class Application
	{
		public static readonly List<string> openedURLs = new List<string> ();
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }

		// PERSISTENT_DATA_PATH moves the saved data; by default it lies under the current folder.
		public static string persistentDataPath {
			get {
				string path = Environment.GetEnvironmentVariable ("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty (path)) path = Path.Combine (Directory.GetCurrentDirectory (), "persistentData");
				Directory.CreateDirectory (path);
				return path;
			}
		}

		public static void Quit ()
		{
			World.Current.SendToAll ("OnApplicationQuit", null);
			World.Current.quit = true;
		}

		public static void OpenURL (string url)
		{
			Debug.Log ("OpenURL: " + url);
			openedURLs.Add (url);
		}

		// No renderer here: the screenshot is a blank PNG of the screen's size.
		public static void CaptureScreenshot (string filename)
		{
			var shot = new Texture2D (Screen.width, Screen.height);
			File.WriteAllBytes (Path.Combine (persistentDataPath, filename), shot.EncodeToPNG ());
		}
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;

		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.json"); } }

		static Dictionary<string, string> Values {
			get {
				string path = FilePath;
				if (values == null || loadedFrom != path) {
					values = File.Exists (path)
						? Newtonsoft.Json.JsonConvert.DeserializeObject<Dictionary<string, string>> (File.ReadAllText (path))
						: new Dictionary<string, string> ();
					loadedFrom = path;
				}
				return values;
			}
		}

		static void Set (string key, string value)
		{
			Values[key] = value;
			File.WriteAllText (FilePath, Newtonsoft.Json.JsonConvert.SerializeObject (values));
		}

		public static void SetInt (string key, int value) { Set (key, "i" + value); }
		public static void SetFloat (string key, float value) { Set (key, "f" + value.ToString ("R", System.Globalization.CultureInfo.InvariantCulture)); }
		public static void SetString (string key, string value) { Set (key, "s" + value); }

		static string Get (string key, char type)
		{
			string v;
			return Values.TryGetValue (key, out v) && v.Length > 0 && v[0] == type ? v.Substring (1) : null;
		}
		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue) { string v = Get (key, 'i'); return v == null ? defaultValue : int.Parse (v); }
		public static float GetFloat (string key) { return GetFloat (key, 0f); }
		public static float GetFloat (string key, float defaultValue)
		{
			string v = Get (key, 'f');
			return v == null ? defaultValue : float.Parse (v, System.Globalization.CultureInfo.InvariantCulture);
		}
		public static string GetString (string key) { return GetString (key, ""); }
		public static string GetString (string key, string defaultValue) { return Get (key, 's') ?? defaultValue; }

		public static void DeleteAll ()
		{
			Values.Clear ();
			File.WriteAllText (FilePath, "{}");
		}

		internal static void Forget () { values = null; }
	}

	public class TextAsset : Object
	{
		public string text { get; private set; }
		public TextAsset (string text) { this.text = text; }
	}

	public static class Resources
	{
		// Text assets come from the game's Resources folder beside the running program; anything
		// else is a prefab the host registered under that path.
		public static Object Load (string path)
		{
			path = path.Replace ('\\', '/');
			Object prefab;
			if (World.Current.prefabs.TryGetValue (path, out prefab)) return prefab;
			string file = Path.Combine (AppContext.BaseDirectory, "Resources", path + ".json");
			if (File.Exists (file)) return new TextAsset (File.ReadAllText (file)) { name = Path.GetFileName (path) };
			return null;
		}
	}

	public static class JsonUtility
	{
		public static T FromJson<T> (string json)
		{
			return Newtonsoft.Json.JsonConvert.DeserializeObject<T> (json, new Newtonsoft.Json.JsonSerializerSettings {
				ContractResolver = new Newtonsoft.Json.Serialization.DefaultContractResolver (),
			});
		}
	}

	public class WWW
	{
		public static string EscapeURL (string s) { return Uri.EscapeDataString (s).Replace ("%20", "+"); }
	}
}
