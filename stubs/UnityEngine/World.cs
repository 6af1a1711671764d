// Stand-in for the Unity player loop (not Unity itself): the live objects, a simulated clock with a
// fixed step, Start/Update, coroutines, Invoke timers, end-of-frame destruction and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Each Frame sets the clock from the frame count, runs Start once and then Update on enabled
	/// behaviours, fires due Invoke timers and resumes coroutines that are due or whose awaited
	/// coroutine is done. At the end of the frame it destroys what is due, clears that frame's key
	/// and mouse presses and performs any pending scene load. Awake calls made while a scene is
	/// built are queued and run afterwards.
	/// </summary>
	public class YieldInstruction { }

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds (float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator> ();
		internal float wakeAt;
		internal Coroutine waitFor;
		internal bool done;
	}

	class World
	{
		public static World Current = new World ();

		public const float Step = 0.02f;
		public float time;
		long frameCount;
		public readonly List<GameObject> objects = new List<GameObject> ();
		public readonly List<Coroutine> coroutines = new List<Coroutine> ();
		public readonly List<Invocation> invokes = new List<Invocation> ();
		readonly List<KeyValuePair<Object, float>> toDestroy = new List<KeyValuePair<Object, float>> ();
		readonly List<Component> toAwake = new List<Component> ();
		public int deferAwake;
		public int buildingPrefab;
		public string sceneToLoad;
		public readonly Dictionary<string, Action> scenes = new Dictionary<string, Action> ();
		public readonly Dictionary<string, Object> prefabs = new Dictionary<string, Object> ();
		public readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode> ();
		public bool mouseDown;
		public Vector3 mousePosition;
		public bool quit;

		public class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at, repeat;
		}

		public void Awaken (Component c)
		{
			if (buildingPrefab > 0) return;
			if (deferAwake > 0) { toAwake.Add (c); return; }
			if (c is MonoBehaviour mb) mb.Call ("Awake");
		}

		public void FlushAwake ()
		{
			if (deferAwake > 0) return;
			var list = toAwake.ToList ();
			toAwake.Clear ();
			foreach (Component c in list)
				if (!c.destroyed && c is MonoBehaviour mb) mb.Call ("Awake");
		}

		public void BuildScene (string name)
		{
			Action build;
			if (!scenes.TryGetValue (name, out build))
				throw new ArgumentException ("Scene '" + name + "' couldn't be loaded: the host registered no such scene.");
			deferAwake++;
			try { build (); } finally { deferAwake--; }
			FlushAwake ();
		}

		public void ScheduleDestroy (Object obj, float at) { toDestroy.Add (new KeyValuePair<Object, float> (obj, at)); }

		public void AddInvoke (MonoBehaviour owner, string method, float delay, float repeat)
		{
			invokes.Add (new Invocation { owner = owner, method = method, at = time + delay, repeat = repeat });
		}

		public Coroutine StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			var co = new Coroutine { owner = owner };
			co.stack.Push (routine);
			coroutines.Add (co);
			Advance (co);
			return co;
		}

		// Runs a coroutine on to its next wait.
		void Advance (Coroutine co)
		{
			while (!co.done) {
				if (co.owner.destroyed) { co.done = true; return; }
				IEnumerator top = co.stack.Peek ();
				bool more;
				try {
					more = top.MoveNext ();
				} catch (Exception e) {
					// as in Unity, the exception is logged and the coroutine ends
					Debug.LogException (e);
					co.done = true;
					return;
				}
				if (!more) {
					co.stack.Pop ();
					if (co.stack.Count == 0) co.done = true;
					continue;
				}
				object y = top.Current;
				if (y is WaitForSeconds w) { co.wakeAt = time + w.seconds; return; }
				if (y is Coroutine other) { if (!other.done) { co.waitFor = other; return; } continue; }
				if (y is IEnumerator nested) { co.stack.Push (nested); continue; }
				co.wakeAt = time + Step / 2f;
				return;
			}
		}

		IEnumerable<MonoBehaviour> Behaviours ()
		{
			return objects.ToArray ().Where (g => !g.destroyed).SelectMany (g => g.components.ToArray ()).OfType<MonoBehaviour> ();
		}

		public void Frame ()
		{
			// Time moves by exactly Step per frame, so frame 50 sits at 1.0 s; Unity's Time.time
			// follows the real, varying frame time instead.
			time = (float) (++frameCount * (double) Step);
			foreach (MonoBehaviour mb in Behaviours ().ToList ())
				if (!mb.destroyed && mb.enabled && !mb.started) { mb.started = true; mb.Call ("Start"); }
			foreach (MonoBehaviour mb in Behaviours ().ToList ())
				if (!mb.destroyed && mb.enabled && mb.started) mb.Call ("Update");
			foreach (Invocation inv in invokes.ToList ()) {
				if (inv.at > time + 1e-4f || !invokes.Contains (inv)) continue;
				if (inv.owner.destroyed) { invokes.Remove (inv); continue; }
				if (inv.repeat > 0f) inv.at += inv.repeat; else invokes.Remove (inv);
				inv.owner.Call (inv.method);
			}
			foreach (Coroutine co in coroutines.ToList ()) {
				if (co.done) continue;
				if (co.waitFor != null) {
					if (!co.waitFor.done) continue;
					co.waitFor = null;
				} else if (co.wakeAt > time + 1e-4f) continue;
				Advance (co);
			}
			coroutines.RemoveAll (c => c.done);
			EndOfFrame ();
		}

		void EndOfFrame ()
		{
			foreach (var d in toDestroy.ToList ()) {
				if (d.Value > time + 1e-4f) continue;
				toDestroy.Remove (d);
				Kill (d.Key);
			}
			keysDown.Clear ();
			mouseDown = false;
			if (sceneToLoad != null) {
				string name = sceneToLoad;
				sceneToLoad = null;
				LoadScene (name);
			}
		}

		// The old scene's objects go (not the DontDestroyOnLoad ones) and the new one is built.
		public void LoadScene (string name)
		{
			foreach (GameObject g in objects.ToList ())
				if (!g.destroyed && g.transform.parent == null && !g.keepOnLoad) Kill (g);
			BuildScene (name);
		}

		void Kill (Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject g) {
				foreach (Transform child in g.transform.children.ToArray ()) Kill (child.gameObject);
				foreach (Component c in g.components.ToArray ()) Kill (c);
				g.destroyed = true;
				if (g.transform.parent != null) g.transform.parent.children.Remove (g.transform);
				objects.Remove (g);
				return;
			}
			obj.destroyed = true;
			if (obj is MonoBehaviour mb) {
				invokes.RemoveAll (i => i.owner == mb);
				foreach (Coroutine co in coroutines.Where (c => c.owner == mb)) co.done = true;
				mb.Call ("OnDestroy");
			}
		}

		public void SendToAll (string message, object value)
		{
			foreach (MonoBehaviour mb in Behaviours ().ToList ())
				if (!mb.destroyed) mb.Call (message, value);
		}
	}
}
