// Stand-in for the Unity engine: only what the scripts, the network stand-ins and the example call,
// run in simulated time at ten frames a second. Engine plays the player loop and the scene loader.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.UI
{
}

namespace UnityEngine
{
	public static class Engine
	{
		public static readonly List<GameObject> objects = new List<GameObject>();

		public static List<Action> pending = new List<Action>();

		private static readonly HashSet<GameObject> doomed = new HashSet<GameObject>();

		public static int frame;

		public static float time
		{
			get
			{
				return Engine.frame / 10f;
			}
		}

		/// <summary>
		/// Runs the given action at the start of the next frame, as a network answers.
		/// </summary>
		internal static void Later(Action action)
		{
			Engine.pending.Add(action);
		}

		public static void Run(float seconds)
		{
			for (int frames = (int)Math.Round(seconds * 10f); frames > 0; frames--)
			{
				List<Action> due = Engine.pending;
				Engine.pending = new List<Action>();
				due.ForEach(action => action());
				foreach (GameObject gameObject in Engine.objects.ToArray())
				{
					gameObject.components.ForEach(component => component.StartOnce());
				}
				foreach (GameObject gameObject in Engine.objects.ToArray())
				{
					gameObject.components.ForEach(component => component.RunInvokes());
				}
				Engine.EndFrame();
				Engine.frame++;
			}
		}

		/// <summary>
		/// Destroys every object not kept, then builds the scene; copies destroyed while it loads
		/// are gone before their first frame.
		/// </summary>
		public static void LoadScene(Action build)
		{
			Engine.doomed.UnionWith(Engine.objects.FindAll(gameObject => !gameObject.kept));
			Engine.EndFrame();
			build();
			Engine.EndFrame();
		}

		internal static void Destroy(GameObject gameObject)
		{
			Engine.doomed.Add(gameObject);
		}

		private static void EndFrame()
		{
			foreach (GameObject gameObject in Engine.doomed)
			{
				gameObject.destroyed = true;
				Engine.objects.Remove(gameObject);
				gameObject.components.ForEach(component => component.destroyed = true);
				gameObject.components.ForEach(component => component.Call("OnDisable"));
			}
			Engine.doomed.Clear();
		}
	}

	public class Object
	{
		internal bool destroyed;

		public static implicit operator bool(Object exists)
		{
			return (object)exists != null && !exists.destroyed;
		}

		/// <summary>
		/// Only GameObjects can be destroyed in this stub: a component makes the cast throw, while
		/// Unity destroys just that component.
		/// </summary>
		public static void Destroy(Object obj)
		{
			Engine.Destroy((GameObject)obj);
		}

		/// <summary>
		/// This stub also throws for a component, where Unity keeps that component's whole
		/// GameObject across scene loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			((GameObject)target).kept = true;
		}
	}

	public class GameObject : Object
	{
		public string name;

		internal bool kept;

		internal readonly List<MonoBehaviour> components = new List<MonoBehaviour>();

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.Find(gameObject => gameObject.name == name);
		}

		public T GetComponent<T>() where T : MonoBehaviour
		{
			return (T)this.components.Find(component => component is T);
		}

		public T AddComponent<T>() where T : MonoBehaviour, new()
		{
			T component = new T();
			component.gameObject = this;
			this.components.Add(component);
			component.Call("Awake");
			component.Call("OnEnable");
			return component;
		}

		/// <summary>
		/// A message that no component takes is dropped silently here, while Unity's SendMessage
		/// logs an error by default when it finds no receiver.
		/// </summary>
		public void SendMessage(string methodName, object value)
		{
			this.components.ForEach(component => component.Call(methodName, value));
		}
	}

	public class MonoBehaviour : Object
	{
		private readonly List<Invocation> invokes = new List<Invocation>();

		private bool started;

		public GameObject gameObject { get; internal set; }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			this.invokes.Add(new Invocation { method = methodName, next = Engine.time + time, rate = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			this.invokes.RemoveAll(invocation => invocation.method == methodName);
		}

		internal void StartOnce()
		{
			if (!this.started)
			{
				this.started = true;
				this.Call("Start");
			}
		}

		internal void RunInvokes()
		{
			foreach (Invocation invocation in this.invokes.ToArray())
			{
				if (this.invokes.Contains(invocation) && invocation.next <= Engine.time)
				{
					invocation.next += invocation.rate;
					this.Call(invocation.method);
				}
			}
		}

		/// <summary>
		/// Calls a method of the script by name, private ones too, as the engine does with messages.
		/// </summary>
		internal void Call(string methodName, params object[] args)
		{
			this.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
		}

		private sealed class Invocation
		{
			public string method;

			public float next;

			public float rate;
		}
	}

	public static class Screen
	{
		public static int sleepTimeout;
	}

	public static class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("[" + Engine.time.ToString("F1") + " s] " + message);
		}
	}

	public static class Random
	{
		private static readonly System.Random random = new System.Random();

		public static int Range(int min, int max)
		{
			return Random.random.Next(min, max);
		}
	}
}
