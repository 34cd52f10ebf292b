// Stand-in for Unity's Transform and RectTransform, in 2D: a position and a z rotation, each
// relative to the parent.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform parentField;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		internal float localAngle;

		public Transform parent { get { return parentField; } }
		public Transform root { get { return parentField == null ? this : parentField.root; } }

		float worldAngle { get { return localAngle + (parentField == null ? 0 : parentField.worldAngle); } }

		public Vector3 position
		{
			get
			{
				if (parentField == null) return localPosition;
				return parentField.position + Rotated(localPosition, parentField.worldAngle);
			}
			set
			{
				localPosition = parentField == null ? value : Rotated(value - parentField.position, -parentField.worldAngle);
			}
		}
		public Quaternion rotation
		{
			get { return Quaternion.Euler(0, 0, worldAngle); }
			set { localAngle = value.eulerAngles.z - (parentField == null ? 0 : parentField.worldAngle); }
		}
		public Vector3 localEulerAngles
		{
			get { return new Vector3(0, 0, Quaternion.Normalize(localAngle)); }
			set { localAngle = value.z; }
		}

		static Vector3 Rotated(Vector3 v, float degrees)
		{
			float r = degrees * Mathf.Deg2Rad;
			float c = Mathf.Cos(r), s = Mathf.Sin(r);
			return new Vector3(v.x * c - v.y * s, v.x * s + v.y * c, v.z);
		}

		/// <summary>
		/// Only the z angle is applied and x and y are ignored, while Unity rotates about all three
		/// axes.
		/// </summary>
		public void Rotate(float xAngle, float yAngle, float zAngle) { localAngle += zAngle; }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position;
			float angle = worldAngle;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentField != null) parentField.children.Remove(this);
			parentField = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				localAngle = angle - (p == null ? 0 : p.worldAngle);
			}
			if (!wasActive && gameObject.activeInHierarchy && gameObject.inScene && !Engine.building) Engine.AwakenTree(gameObject);
		}

		public void SetAsLastSibling()
		{
			if (parentField == null) return;
			parentField.children.Remove(this);
			parentField.children.Add(this);
		}
	}

	public class RectTransform : Transform { }
}
