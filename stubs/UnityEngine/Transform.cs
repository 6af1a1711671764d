// Stand-in for Unity's Transform and RectTransform (not Unity itself): a position in the parent's
// space scaled by the parent's scale, without rotation of children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Vector3 eulerAngles;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Transform parent { get { return parentTransform; } set { SetParent (value, true); } }
		public Transform root { get { Transform t = this; while (t.parentTransform != null) t = t.parentTransform; return t; } }
		public int childCount { get { return children.Count; } }

		Vector3 lossyScale { get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); } }

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + Vector3.Scale (parentTransform.lossyScale, localPosition); }
			set { localPosition = parentTransform == null ? value : Vector3.Unscale (value - parentTransform.position, parentTransform.lossyScale); }
		}

		public void SetParent (Transform p) { SetParent (p, true); }
		public void SetParent (Transform p, bool worldPositionStays)
		{
			Vector3 world = position;
			Vector3 scale = lossyScale;
			if (parentTransform != null) parentTransform.children.Remove (this);
			parentTransform = p;
			if (p != null) p.children.Add (this);
			if (worldPositionStays) {
				position = world;
				localScale = p == null ? scale : Vector3.Unscale (scale, p.lossyScale);
			}
		}

		public void SetAsLastSibling ()
		{
			if (parentTransform == null) return;
			parentTransform.children.Remove (this);
			parentTransform.children.Add (this);
		}
		public int GetSiblingIndex () { return parentTransform == null ? 0 : parentTransform.children.IndexOf (this); }
		public Transform GetChild (int index) { return children[index]; }
		public IEnumerator GetEnumerator () { return children.ToArray ().GetEnumerator (); }

		public Transform Find (string n)
		{
			Transform t = this;
			foreach (string part in n.Split ('/')) {
				t = t.children.Find (c => !c.destroyed && c.name == part);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild (string n) { return Find (n); }

		public void Translate (Vector3 translation) { localPosition += translation; }
		public void Rotate (float x, float y, float z) { eulerAngles += new Vector3 (x, y, z); }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2 (100f, 100f);
		public Rect rect { get { return new Rect (-sizeDelta.x / 2f, -sizeDelta.y / 2f, sizeDelta.x, sizeDelta.y); } }
	}
}
