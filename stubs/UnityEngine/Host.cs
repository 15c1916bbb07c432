// Stand-in for the Unity engine (host program): the player loop (Host.RunFrame), the host's asset
// database (Host.RegisterResource), test isolation (Host.Reset), coroutines, Invoke timers and the
// by-name message calls (found with reflection, private and inherited methods included).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Invocation> invocations = new List<Invocation>();
		internal static readonly List<Object> destroyAtEndOfFrame = new List<Object>();
		// The number of the frame that runs or ran last; what waits for "the next frame" waits for
		// frame + 1.
		internal static int frame;

		// One frame in Unity's order: pending Starts, FixedUpdate and the physics step, Update,
		// coroutines, Invoke timers, tweens, LateUpdate, the objects destroyed in the frame; then
		// Time.time advances by deltaTime.
		public static void RunFrame(float deltaTime = 1f / 60f)
		{
			frame++;
			Time.deltaTime = deltaTime;
			Time.fixedDeltaTime = deltaTime;
			foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
			{
				StartOnce(behaviour);
			}
			Call("FixedUpdate");
			foreach (Rigidbody body in Live<Rigidbody>())
			{
				if (!body.destroyed && body.gameObject.live)
				{
					body.Step(deltaTime);
				}
			}
			Call("Update");
			RunCoroutines();
			RunInvocations();
			DG.Tweening.DOTween.Step(deltaTime);
			Call("LateUpdate");
			// What OnDestroy destroys goes too.
			while (destroyAtEndOfFrame.Count > 0)
			{
				Object obj = destroyAtEndOfFrame[0];
				destroyAtEndOfFrame.RemoveAt(0);
				Object.DestroyNow(obj);
			}
			Input.pressedKey = null;
			Input.mouseHeldBefore = Input.mouseHeld;
			Time.now += deltaTime;
		}

		// The host's asset database. A registered GameObject hierarchy becomes an asset (a prefab):
		// it leaves the scene, gets no lifecycle calls or updates; Instantiate makes live copies.
		public static void RegisterResource(string path, Object asset)
		{
			Resources.registered[path] = asset;
			GameObject gameObject = asset as GameObject;
			if (!ReferenceEquals(gameObject, null))
			{
				gameObject.isAsset = true;
				gameObject.RefreshLive(true);
			}
		}

		// Destroys every scene object (with OnDisable/OnDestroy) and clears the registered
		// resources, coroutines, Invoke timers, tweens, Time, the active scene and Input.
		public static void Reset()
		{
			foreach (GameObject gameObject in objects.ToArray())
			{
				if (!gameObject.destroyed && ReferenceEquals(gameObject.transform.parent, null) && !gameObject.InAsset())
				{
					Object.DestroyNow(gameObject);
				}
			}
			foreach (GameObject gameObject in objects)
			{
				if (!gameObject.InAsset())
				{
					gameObject.destroyed = true;
					gameObject.live = false;
					foreach (Component component in gameObject.components)
					{
						component.destroyed = true;
					}
				}
			}
			objects.Clear();
			destroyAtEndOfFrame.Clear();
			Resources.registered.Clear();
			coroutines.Clear();
			invocations.Clear();
			DG.Tweening.DOTween.Clear();
			Time.now = 0.0;
			Time.deltaTime = 0f;
			Time.fixedDeltaTime = 1f / 60f;
			frame = 0;
			SceneManagement.SceneManager.Reset();
			Input.acceleration = Vector3.zero;
			Input.pressedKey = null;
			Input.mousePosition = Vector3.zero;
			Input.mouseHeld = false;
			Input.mouseHeldBefore = false;
		}

		static List<T> Live<T>()
		{
			List<T> found = new List<T>();
			foreach (GameObject gameObject in objects)
			{
				if (!gameObject.live)
				{
					continue;
				}
				foreach (Component component in gameObject.components)
				{
					if (component is T)
					{
						found.Add((T)(object)component);
					}
				}
			}
			return found;
		}

		static bool Runs(MonoBehaviour behaviour)
		{
			return !behaviour.destroyed && behaviour.awake && behaviour.enabled && behaviour.gameObject.live;
		}

		static void StartOnce(MonoBehaviour behaviour)
		{
			if (behaviour.started || !Runs(behaviour))
			{
				return;
			}
			behaviour.started = true;
			object result;
			Messages.Send(behaviour, "Start", null, false, out result);
			IEnumerator routine = result as IEnumerator;
			if (routine != null)
			{
				behaviour.StartCoroutine(routine);
			}
		}

		static void Call(string message)
		{
			foreach (MonoBehaviour behaviour in Live<MonoBehaviour>())
			{
				StartOnce(behaviour);
				if (Runs(behaviour))
				{
					Messages.Send(behaviour, message);
				}
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine(owner, routine);
			coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			foreach (Coroutine coroutine in coroutines)
			{
				if (ReferenceEquals(coroutine.owner, owner))
				{
					coroutine.done = true;
				}
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine coroutine in coroutines.ToArray())
			{
				if (coroutine.done)
				{
					continue;
				}
				if (coroutine.owner.destroyed || !coroutine.owner.gameObject.live)
				{
					coroutine.done = true;
				}
				else if (coroutine.Ready())
				{
					coroutine.Step();
				}
			}
			coroutines.RemoveAll(c => c.done);
		}

		internal static void AddInvoke(MonoBehaviour owner, string methodName, float delay)
		{
			Invocation invocation = new Invocation();
			invocation.owner = owner;
			invocation.methodName = methodName;
			invocation.due = Time.now + delay;
			invocation.frame = frame + 1;
			invocations.Add(invocation);
		}

		internal static void CancelInvokes(MonoBehaviour owner)
		{
			invocations.RemoveAll(i => ReferenceEquals(i.owner, owner));
		}

		static void RunInvocations()
		{
			foreach (Invocation invocation in invocations.ToArray())
			{
				if (frame < invocation.frame || Time.now < invocation.due || !invocations.Remove(invocation))
				{
					continue;
				}
				if (!invocation.owner.destroyed && !Messages.Send(invocation.owner, invocation.methodName))
				{
					Debug.LogError("Trying to Invoke method: " + invocation.owner.GetType().Name + "." + invocation.methodName + " couldn't be called.");
				}
			}
		}

		sealed class Invocation
		{
			public MonoBehaviour owner;
			public string methodName;
			public double due;
			public int frame;
		}
	}

	public sealed class Coroutine
	{
		internal readonly MonoBehaviour owner;
		readonly Stack<IEnumerator> routines = new Stack<IEnumerator>();
		internal bool done;
		int resumeFrame;
		double resumeTime;
		Coroutine waitFor;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			routines.Push(routine);
		}

		internal bool Ready()
		{
			return Host.frame >= resumeFrame && Time.now >= resumeTime && (waitFor == null || waitFor.done);
		}

		// Runs the routine (and the nested routines it yields) up to its next yield.
		internal void Step()
		{
			while (true)
			{
				IEnumerator top = routines.Peek();
				bool moved;
				// An exception from a routine marks the coroutine done and leaves Step, so it also
				// ends StartCoroutine or the rest of RunFrame; Unity logs such an exception and
				// goes on with the frame.
				try
				{
					moved = top.MoveNext();
				}
				catch
				{
					done = true;
					throw;
				}
				if (!moved)
				{
					routines.Pop();
					if (routines.Count == 0)
					{
						done = true;
						return;
					}
					continue;
				}
				object yielded = top.Current;
				IEnumerator nested = yielded as IEnumerator;
				if (nested != null)
				{
					routines.Push(nested);
					continue;
				}
				resumeFrame = Host.frame + 1;
				WaitForSeconds wait = yielded as WaitForSeconds;
				resumeTime = wait == null ? 0.0 : Time.now + wait.seconds;
				waitFor = yielded as Coroutine;
				return;
			}
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	// Calls a message method by name on a component, as Unity does.
	static class Messages
	{
		struct Receiver
		{
			public MethodInfo method;
			public Type parameter;
		}

		static readonly Dictionary<(Type, string), Receiver[]> cache = new Dictionary<(Type, string), Receiver[]>();

		internal static bool Send(Component target, string name)
		{
			object result;
			return Send(target, name, null, false, out result);
		}

		// With a value, a one-parameter method that accepts it is preferred over a parameterless
		// one; without, only a parameterless method is called.
		internal static bool Send(Component target, string name, object value, bool hasValue, out object result)
		{
			result = null;
			Receiver[] receivers = Find(target.GetType(), name);
			if (hasValue)
			{
				foreach (Receiver receiver in receivers)
				{
					if (receiver.parameter != null && (value == null ? !receiver.parameter.IsValueType : receiver.parameter.IsInstanceOfType(value)))
					{
						result = Call(receiver.method, target, new object[] { value });
						return true;
					}
				}
			}
			foreach (Receiver receiver in receivers)
			{
				if (receiver.parameter == null)
				{
					result = Call(receiver.method, target, null);
					return true;
				}
			}
			return false;
		}

		static object Call(MethodInfo method, Component target, object[] arguments)
		{
			try
			{
				return method.Invoke(target, arguments);
			}
			catch (TargetInvocationException e)
			{
				// The method's own exception is rethrown here, so it leaves Send and the frame;
				// Unity logs an exception from a message method and goes on with the other
				// scripts.
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		static Receiver[] Find(Type type, string name)
		{
			Receiver[] receivers;
			if (!cache.TryGetValue((type, name), out receivers))
			{
				List<Receiver> found = new List<Receiver>();
				for (Type t = type; t != null && t != typeof(Component); t = t.BaseType)
				{
					foreach (MethodInfo method in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					{
						if (method.Name != name || method.IsGenericMethodDefinition)
						{
							continue;
						}
						ParameterInfo[] parameters = method.GetParameters();
						if (parameters.Length <= 1)
						{
							Receiver receiver = new Receiver();
							receiver.method = method;
							receiver.parameter = parameters.Length == 0 ? null : parameters[0].ParameterType;
							found.Add(receiver);
						}
					}
				}
				receivers = found.ToArray();
				cache[(type, name)] = receivers;
			}
			return receivers;
		}
	}
}
