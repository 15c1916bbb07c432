// Stand-in for the Unity engine (host program): GameObject with its components, activation
// (Awake/OnEnable/OnDisable as Unity calls them), SendMessage, destruction and cloning.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		// Active in the hierarchy, in the scene (not part of a registered asset) and not destroyed:
		// such an object gets lifecycle calls and updates.
		internal bool live;
		internal bool isAsset;
		bool active = true;

		public GameObject(string name) : this(name, true)
		{
		}

		GameObject(string name, bool withTransform)
		{
			this.name = name;
			Host.objects.Add(this);
			if (withTransform)
			{
				transform = new Transform();
				transform.gameObject = this;
				components.Add(transform);
				live = true;
			}
		}

		/// <summary>
		/// Any int is kept as the layer here, unlike Unity, which accepts only layers 0 to 31 and
		/// logs an error for any other value.
		/// </summary>
		public int layer { get; set; }

		public Transform transform { get; private set; }

		public bool activeSelf
		{
			get { return active; }
		}

		public void SetActive(bool value)
		{
			if (active == value)
			{
				return;
			}
			active = value;
			RefreshLive(false);
		}

		// A RectTransform replaces the Transform (as in Unity); UI graphics bring one with them.
		public T AddComponent<T>() where T : Component
		{
			if (typeof(T) == typeof(RectTransform) || typeof(UI.Graphic).IsAssignableFrom(typeof(T)))
			{
				UseRectTransform();
			}
			if (typeof(Transform).IsAssignableFrom(typeof(T)))
			{
				return (T)(object)transform;
			}
			T component = (T)Activator.CreateInstance(typeof(T), true);
			component.gameObject = this;
			components.Add(component);
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (live && !ReferenceEquals(behaviour, null))
			{
				behaviour.Activate();
			}
			return component;
		}

		public T GetComponent<T>()
		{
			foreach (Component component in components)
			{
				if (component is T)
				{
					return (T)(object)component;
				}
			}
			return default(T);
		}

		// Like Unity's default: inactive objects (and what lies below them) are left out.
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			Collect(found);
			return found.ToArray();
		}

		void Collect<T>(List<T> found)
		{
			if (!active)
			{
				return;
			}
			foreach (Component component in components)
			{
				if (component is T)
				{
					found.Add((T)(object)component);
				}
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Collect(found);
			}
		}

		public void SendMessage(string methodName)
		{
			Send(methodName, null, false);
		}

		public void SendMessage(string methodName, object value)
		{
			Send(methodName, value, true);
		}

		void Send(string methodName, object value, bool hasValue)
		{
			if (!live)
			{
				return;
			}
			bool received = false;
			foreach (Component component in components.ToArray())
			{
				object result;
				if (!component.destroyed && Messages.Send(component, methodName, value, hasValue, out result))
				{
					received = true;
				}
			}
			if (!received)
			{
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}

		internal void RefreshLive(bool silent)
		{
			Transform parent = transform.parent;
			Refresh(ReferenceEquals(parent, null) || parent.gameObject.live, silent);
		}

		void Refresh(bool parentLive, bool silent)
		{
			bool now = parentLive && active && !isAsset && !destroyed;
			if (now != live)
			{
				live = now;
				if (!silent)
				{
					foreach (Component component in components.ToArray())
					{
						MonoBehaviour behaviour = component as MonoBehaviour;
						if (ReferenceEquals(behaviour, null))
						{
							continue;
						}
						if (now)
						{
							behaviour.Activate();
						}
						else
						{
							behaviour.Deactivate();
						}
					}
				}
			}
			foreach (Transform child in transform.children.ToArray())
			{
				child.gameObject.Refresh(live, silent);
			}
		}

		internal bool InAsset()
		{
			for (Transform t = transform; !ReferenceEquals(t, null); t = t.parent)
			{
				if (t.gameObject.isAsset)
				{
					return true;
				}
			}
			return false;
		}

		void Gather(List<GameObject> all)
		{
			all.Add(this);
			foreach (Transform child in transform.children)
			{
				child.gameObject.Gather(all);
			}
		}

		internal void DestroyHierarchy()
		{
			List<GameObject> all = new List<GameObject>();
			Gather(all);
			List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
			foreach (GameObject gameObject in all)
			{
				foreach (Component component in gameObject.components)
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (!ReferenceEquals(behaviour, null))
					{
						behaviours.Add(behaviour);
					}
				}
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				behaviour.Deactivate();
			}
			foreach (MonoBehaviour behaviour in behaviours)
			{
				if (behaviour.awake && !behaviour.destroyed)
				{
					Messages.Send(behaviour, "OnDestroy");
				}
				Host.CancelInvokes(behaviour);
			}
			foreach (GameObject gameObject in all)
			{
				gameObject.destroyed = true;
				gameObject.live = false;
				foreach (Component component in gameObject.components)
				{
					component.destroyed = true;
				}
				Host.objects.Remove(gameObject);
			}
			Transform parent = transform.parent;
			if (!ReferenceEquals(parent, null))
			{
				parent.children.Remove(transform);
			}
		}

		internal void DestroyComponent(Component component)
		{
			MonoBehaviour behaviour = component as MonoBehaviour;
			if (!ReferenceEquals(behaviour, null))
			{
				behaviour.Deactivate();
				if (behaviour.awake)
				{
					Messages.Send(behaviour, "OnDestroy");
				}
				Host.CancelInvokes(behaviour);
			}
			components.Remove(component);
			component.destroyed = true;
		}

		void UseRectTransform()
		{
			if (transform is RectTransform)
			{
				return;
			}
			RectTransform rect = new RectTransform();
			rect.gameObject = this;
			rect.TakeOver(transform);
			components[components.IndexOf(transform)] = rect;
			transform.destroyed = true;
			transform = rect;
		}

		// Clones this object, its components and its children (not yet live: the caller re-points
		// the references and then activates the clone).
		internal GameObject CloneInto(Transform parentClone, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject(name, false);
			clone.layer = layer;
			clone.active = active;
			map[this] = clone;
			foreach (Component component in components)
			{
				Component copy = (Component)component.Copy();
				copy.gameObject = clone;
				clone.components.Add(copy);
				map[component] = copy;
				Transform transformCopy = copy as Transform;
				if (!ReferenceEquals(transformCopy, null))
				{
					transformCopy.AttachClone(parentClone);
					clone.transform = transformCopy;
				}
				else
				{
					copy.Cloned();
				}
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.CloneInto(clone.transform, map);
			}
			return clone;
		}
	}
}
