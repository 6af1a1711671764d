/*
 * Records the static fields of the game's and Host's assemblies once, then puts them back before
 * every test and builds a new world through Host. Tests share these statics, so they run one at a
 * time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

// Each test starts from a fresh world and data folder, and from the game's and the stand-ins'
// static state as a new process would have it.
public abstract class World
{
	/// <summary>
	/// Taken once, when World is first used, before any test has changed the statics.
	/// </summary>
	static readonly List<KeyValuePair<FieldInfo, object>> initialStatics = Snapshot ();

	static List<KeyValuePair<FieldInfo, object>> Snapshot ()
	{
		var fields = new List<KeyValuePair<FieldInfo, object>> ();
		foreach (Assembly a in new[] { typeof (GameManager).Assembly, typeof (Host).Assembly })
			foreach (Type t in a.GetTypes ().Where (t => t.Namespace == null || !t.Namespace.StartsWith ("UnityEngine"))) {
				if (t.IsGenericTypeDefinition) continue;
				// Static constructors run first, so the snapshot holds initialized values rather
				// than defaults.
				System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor (t.TypeHandle);
				foreach (FieldInfo f in t.GetFields (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
					if (!f.IsLiteral && (!f.IsInitOnly || f.GetValue (null) is System.Collections.IList)) fields.Add (new KeyValuePair<FieldInfo, object> (f, f.GetValue (null)));
			}
		return fields;
	}

	protected World ()
	{
		foreach (var f in initialStatics) {
			// Arrays are left out because an array's IList.Clear throws; every other list in the
			// snapshot is emptied, so list fields come back as their original instance with no
			// items.
			if (f.Value is System.Collections.IList list && !(list is Array)) list.Clear ();
			if (!f.Key.IsInitOnly) f.Key.SetValue (null, f.Value);
		}
		Host.NewWorld ();
		Debug.exceptions.Clear ();
		Scenes.ExtendHome = null;
		Scenes.Register ();
	}

	protected static T Find<T> (string name) { return GameObject.Find (name).GetComponent<T> (); }
	protected static string TextOf (string name) { return Find<UnityEngine.UI.Text> (name).text; }
}
