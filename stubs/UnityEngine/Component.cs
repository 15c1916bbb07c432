// Stand-in for the Unity engine (host program): Component, Behaviour and MonoBehaviour with the
// script lifecycle state, coroutines and Invoke.
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}

		// Called on a fresh clone made by Instantiate, before references are re-pointed.
		internal virtual void Cloned()
		{
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set
			{
				if (isEnabled == value)
				{
					return;
				}
				isEnabled = value;
				MonoBehaviour behaviour = this as MonoBehaviour;
				if (!ReferenceEquals(behaviour, null))
				{
					behaviour.EnabledChanged();
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awake;
		internal bool started;
		internal bool enableCalled;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (destroyed || !gameObject.live)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Host.StartCoroutine(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			Host.AddInvoke(this, methodName, time);
		}

		internal void Activate()
		{
			if (destroyed || !gameObject.live)
			{
				return;
			}
			if (!awake)
			{
				awake = true;
				Messages.Send(this, "Awake");
			}
			if (enabled && !enableCalled && !destroyed && gameObject.live)
			{
				enableCalled = true;
				Messages.Send(this, "OnEnable");
			}
		}

		internal void Deactivate()
		{
			if (enableCalled)
			{
				enableCalled = false;
				Messages.Send(this, "OnDisable");
			}
			Host.StopCoroutines(this);
		}

		internal void EnabledChanged()
		{
			if (enabled)
			{
				Activate();
			}
			else if (enableCalled)
			{
				enableCalled = false;
				Messages.Send(this, "OnDisable");
			}
		}

		internal override void Cloned()
		{
			awake = false;
			started = false;
			enableCalled = false;
		}
	}
}
