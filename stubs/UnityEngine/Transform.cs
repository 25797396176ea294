// Stand-in for the Unity engine (not Unity's code): Transform, the parent/child tree and its
// world position, rotation and scale.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum Space { World, Self }

	public class Transform : Component, IEnumerable
	{
		internal List<Transform> children = new List<Transform>();
		private Transform parentT;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		public Transform parent
		{
			get { return parentT; }
			set
			{
				// As in Unity, the world position, rotation and scale are kept.
				Vector3 pos = position, scale = lossyScale;
				Quaternion rot = rotation;
				SetParentLocal(value);
				position = pos;
				rotation = rot;
				Vector3 ps = value == null ? Vector3.one : value.lossyScale;
				localScale = new Vector3(scale.x / ps.x, scale.y / ps.y, scale.z / ps.z);
			}
		}

		internal void SetParentLocal(Transform value)
		{
			if (parentT != null) { parentT.children.Remove(this); }
			parentT = value;
			if (value != null) { value.children.Add(this); }
		}

		public Transform root { get { return parentT == null ? this : parentT.root; } }
		public int childCount { get { return children.Count; } }
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException in this stub, where
		/// Unity throws a UnityException.
		/// </summary>
		public Transform GetChild(int index) { return children[index]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		public Vector3 lossyScale
		{
			get { return parentT == null ? localScale : Vector3.Scale(parentT.lossyScale, localScale); }
		}

		public Quaternion rotation
		{
			get { return parentT == null ? localRotation : parentT.rotation * localRotation; }
			set { localRotation = parentT == null ? value : Quaternion.Inverse(parentT.rotation) * value; }
		}

		public Vector3 position
		{
			// World position composes the parent's position, rotation and lossy scale. A rotated
			// child under a non-uniformly scaled parent therefore loses the skew that Unity's full
			// matrix keeps.
			get { return parentT == null ? localPosition : parentT.position + parentT.rotation * Vector3.Scale(parentT.lossyScale, localPosition); }
			set
			{
				if (parentT == null) { localPosition = value; return; }
				Vector3 d = Quaternion.Inverse(parentT.rotation) * (value - parentT.position);
				Vector3 s = parentT.lossyScale;
				localPosition = new Vector3(d.x / s.x, d.y / s.y, d.z / s.z);
			}
		}

		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 up { get { return rotation * Vector3.up; } }

		public void Translate(float x, float y, float z, Space relativeTo = Space.Self)
		{
			Vector3 d = new Vector3(x, y, z);
			position += relativeTo == Space.World ? d : rotation * d;
		}

		public void Rotate(float x, float y, float z) { localRotation = localRotation * Quaternion.Euler(x, y, z); }
		public void Rotate(Vector3 euler) { Rotate(euler.x, euler.y, euler.z); }

		public void LookAt(Transform target)
		{
			Vector3 d = target.position - position;
			if (d.magnitude > 1e-6f) { rotation = Quaternion.LookRotation(d); }
		}

		// A leading "/" starts at a root, as the scripts' transform.Find("/GameAdmin") needs.
		public Transform Find(string path)
		{
			Transform t = this;
			if (path.StartsWith("/"))
			{
				string[] parts = path.Substring(1).Split('/');
				t = Host.objects.Where(go => go.transform.parentT == null && go.name == parts[0]).Select(go => go.transform).FirstOrDefault();
				path = string.Join("/", parts.Skip(1));
			}
			foreach (string part in path.Split('/'))
			{
				if (t == null || part == "") { continue; }
				t = t.children.FirstOrDefault(c => c.gameObject.name == part && !c.destroyed);
			}
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		internal string Path() { return (parentT == null ? "" : parentT.Path()) + "/" + gameObject.name; }
	}
}
