// Stand-in for the Unity engine (host program): Transform (parenting, local and world position,
// rotation and scale, children) and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		internal Transform()
		{
		}

		public Vector3 localPosition { get; set; }

		public Quaternion localRotation { get; set; } = Quaternion.identity;

		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value, true); }
		}

		public Vector3 position
		{
			get { return IsRoot ? localPosition : parentTransform.PointToWorld(localPosition); }
			set { localPosition = IsRoot ? value : parentTransform.PointToLocal(value); }
		}

		public Quaternion rotation
		{
			get { return IsRoot ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = IsRoot ? value : parentTransform.rotation.Inverse() * value; }
		}

		// The object's up axis in world space.
		public Vector3 up
		{
			get { return rotation * Vector3.up; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public IEnumerator GetEnumerator()
		{
			// Enumerates a copy of the children, so a foreach that reparents children still visits
			// each one here; Unity walks the live children, and such a loop there skips some of
			// them.
			return children.ToArray().GetEnumerator();
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			if (ReferenceEquals(parent, parentTransform))
			{
				return;
			}
			for (Transform t = parent; !ReferenceEquals(t, null); t = t.parentTransform)
			{
				if (ReferenceEquals(t, this))
				{
					return;
				}
			}
			Vector3 worldPosition = position;
			Quaternion worldRotation = rotation;
			Vector3 worldScale = LossyScale;
			if (!IsRoot)
			{
				parentTransform.children.Remove(this);
			}
			parentTransform = parent;
			if (!IsRoot)
			{
				parent.children.Add(this);
			}
			if (worldPositionStays)
			{
				position = worldPosition;
				rotation = worldRotation;
				localScale = IsRoot ? worldScale : Vector3.Divide(worldScale, parent.LossyScale);
			}
			gameObject.RefreshLive(false);
		}

		bool IsRoot
		{
			get { return ReferenceEquals(parentTransform, null); }
		}

		Vector3 LossyScale
		{
			get { return IsRoot ? localScale : Vector3.Scale(parentTransform.LossyScale, localScale); }
		}

		Vector3 PointToWorld(Vector3 point)
		{
			Vector3 inParent = localRotation * Vector3.Scale(localScale, point) + localPosition;
			return IsRoot ? inParent : parentTransform.PointToWorld(inParent);
		}

		Vector3 PointToLocal(Vector3 point)
		{
			Vector3 inParent = IsRoot ? point : parentTransform.PointToLocal(point);
			return Vector3.Divide(localRotation.Inverse() * (inParent - localPosition), localScale);
		}

		internal void AttachClone(Transform parentClone)
		{
			children = new List<Transform>();
			parentTransform = parentClone;
			if (!IsRoot)
			{
				parentClone.children.Add(this);
			}
		}

		internal void TakeOver(Transform old)
		{
			localPosition = old.localPosition;
			localRotation = old.localRotation;
			localScale = old.localScale;
			parentTransform = old.parentTransform;
			children = old.children;
			foreach (Transform child in children)
			{
				child.parentTransform = this;
			}
			if (!IsRoot)
			{
				parentTransform.children[parentTransform.children.IndexOf(old)] = this;
			}
		}
	}

	public sealed class RectTransform : Transform
	{
		internal RectTransform()
		{
		}

		public Vector2 sizeDelta { get; set; }

		public Vector2 anchoredPosition { get; set; }
	}
}
