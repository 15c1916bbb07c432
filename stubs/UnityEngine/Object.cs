// Stand-in for the Unity engine (host program): UnityEngine.Object with Unity's null semantics for
// destroyed objects, Instantiate (hierarchy cloning that re-points inner references), Destroy (at
// the end of the frame) and FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static readonly Dictionary<Type, FieldInfo[]> fieldsByType = new Dictionary<Type, FieldInfo[]>();

		string objectName = "";
		internal bool destroyed;

		public string name
		{
			get
			{
				Component component = this as Component;
				if (!ReferenceEquals(component, null) && !ReferenceEquals(component.gameObject, null))
				{
					return component.gameObject.name;
				}
				return objectName;
			}
			set
			{
				Component component = this as Component;
				if (!ReferenceEquals(component, null) && !ReferenceEquals(component.gameObject, null))
				{
					component.gameObject.name = value;
				}
				else
				{
					objectName = value;
				}
			}
		}

		static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static implicit operator bool(Object exists)
		{
			return !IsNull(exists);
		}

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = IsNull(a);
			bool bNull = IsNull(b);
			if (aNull || bNull)
			{
				return aNull && bNull;
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object))
			{
				return false;
			}
			return this == (Object)other;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		internal Object Copy()
		{
			// MemberwiseClone copies every field, including private and non-serialized ones.
			// Unity's Instantiate copies only serialized fields, so in a Unity clone the other
			// fields keep their initial values.
			Object copy = (Object)MemberwiseClone();
			copy.destroyed = false;
			return copy;
		}

		public static Object Instantiate(Object original)
		{
			return Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			return Clone(original, true, position, rotation);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Clone(original, false, Vector3.zero, Quaternion.identity);
		}

		// As in Unity, the object is destroyed at the end of the frame (Host.RunFrame): it stays
		// usable until then, and its OnDestroy runs then.
		public static void Destroy(Object obj)
		{
			if (!IsNull(obj) && !Host.destroyAtEndOfFrame.Contains(obj))
			{
				Host.destroyAtEndOfFrame.Add(obj);
			}
		}

		internal static void DestroyNow(Object obj)
		{
			if (IsNull(obj))
			{
				return;
			}
			GameObject gameObject = obj as GameObject;
			Component component = obj as Component;
			if (!ReferenceEquals(gameObject, null))
			{
				gameObject.DestroyHierarchy();
			}
			else if (!ReferenceEquals(component, null))
			{
				// A Transform is left in place without a word here; Unity refuses to destroy it
				// too, but logs an error that tells the caller to destroy the game object instead.
				if (!(component is Transform))
				{
					component.gameObject.DestroyComponent(component);
				}
			}
			else
			{
				obj.destroyed = true;
			}
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			foreach (GameObject gameObject in Host.objects)
			{
				if (!gameObject.live)
				{
					continue;
				}
				foreach (Component component in gameObject.components)
				{
					T found = component as T;
					if (!ReferenceEquals(found, null))
					{
						return found;
					}
				}
			}
			return null;
		}

		static Object Clone(Object original, bool place, Vector3 position, Quaternion rotation)
		{
			if (IsNull(original))
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			Component component = original as Component;
			GameObject root = ReferenceEquals(component, null) ? original as GameObject : component.gameObject;
			if (ReferenceEquals(root, null))
			{
				Object copy = original.Copy();
				copy.name = original.name + "(Clone)";
				return copy;
			}

			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject rootClone = root.CloneInto(null, map);
			rootClone.name = root.name + "(Clone)";
			foreach (Object copy in map.Values)
			{
				if (copy is Component && !(copy is Transform))
				{
					Repoint(copy, map);
				}
			}
			if (place)
			{
				rootClone.transform.position = position;
				rootClone.transform.rotation = rotation;
			}
			rootClone.RefreshLive(false);
			return map[original];
		}

		// Points every field of a cloned component that refers to an object of the original
		// hierarchy at its clone; arrays and List<T> fields get their own copies.
		static void Repoint(Object copy, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo field in InstanceFields(copy.GetType()))
			{
				object value = field.GetValue(copy);
				object repointed = RepointValue(value, map);
				if (!ReferenceEquals(value, repointed))
				{
					field.SetValue(copy, repointed);
				}
			}
		}

		static object RepointValue(object value, Dictionary<Object, Object> map)
		{
			Object reference = value as Object;
			if (!ReferenceEquals(reference, null))
			{
				Object clone;
				return map.TryGetValue(reference, out clone) ? clone : value;
			}
			Array array = value as Array;
			if (array != null && array.Rank == 1)
			{
				Array arrayCopy = (Array)array.Clone();
				if (!array.GetType().GetElementType().IsValueType)
				{
					for (int i = 0; i < arrayCopy.Length; i++)
					{
						object element = arrayCopy.GetValue(i);
						if (element is Object)
						{
							arrayCopy.SetValue(RepointValue(element, map), i);
						}
					}
				}
				return arrayCopy;
			}
			IList list = value as IList;
			if (list != null && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
			{
				IList listCopy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object element in list)
				{
					listCopy.Add(element is Object ? RepointValue(element, map) : element);
				}
				return listCopy;
			}
			return value;
		}

		static FieldInfo[] InstanceFields(Type type)
		{
			FieldInfo[] fields;
			if (!fieldsByType.TryGetValue(type, out fields))
			{
				List<FieldInfo> found = new List<FieldInfo>();
				for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
				{
					found.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
				}
				fields = found.ToArray();
				fieldsByType[type] = fields;
			}
			return fields;
		}
	}
}
