// Stand-in for the Unity engine's player loop (host-side API, used by example/ and tests/ only):
// the scene load, one frame a Tick of simulated time, the lifecycle messages, invokes,
// coroutines, plain physics, animation events, Instantiate's copy and Destroy at the frame's end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		public const float FrameTime = 1f / 60f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<GameObject> destroyQueue = new List<GameObject>();
		internal static readonly List<InvokeCall> invokes = new List<InvokeCall>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly Dictionary<(Type, string, int), MethodInfo> _methods = new Dictionary<(Type, string, int), MethodInfo>();
		internal static int nextOrder;
		static bool _loading;
		static int _frame;

		internal class InvokeCall
		{
			public MonoBehaviour target;
			public string method;
			public float due;
			public float repeat;
		}

		/// <summary>
		/// Unloads the scene in place, then builds the next one; its objects wake at the end of
		/// the load, in the order their components were added, so every field is wired first.
		/// </summary>
		public static void Load(Action build)
		{
			destroyQueue.AddRange(objects);
			FlushDestroys();
			objects.Clear();
			invokes.Clear();
			coroutines.Clear();
			Time.Reset();
			Input.Clear();
			AudioListener.pause = false;
			AudioListener.volume = 1;
			_loading = true;
			try
			{
				build();
			}
			finally
			{
				_loading = false;
			}
			foreach (var component in objects.SelectMany(o => o.components).OrderBy(o => o.order).ToList())
				Wake(component);
		}

		/// <summary>
		/// Marks an object built by the host as an asset: it never wakes, updates or collides.
		/// </summary>
		public static T Prefab<T>(T asset) where T : Object
		{
			foreach (var t in Object.RootOf(asset).transform.Tree())
				t.gameObject.prefab = true;
			return asset;
		}

		public static void Run(float seconds)
		{
			for (int i = 0; i < (int)Math.Round(seconds / FrameTime); i++)
				Tick();
		}

		/// <summary>
		/// One frame: Starts, physics, Update, due invokes, coroutines, animation events, then the
		/// frame's destroys; the frame's input is cleared after it.
		/// </summary>
		public static void Tick()
		{
			_frame++;
			Time.Advance(FrameTime);
			foreach (var c in LiveComponents().Where(o => o.awoken && !o.started && Enabled(o)))
			{
				c.started = true;
				Send(c, "Start");
			}
			// Physics runs once a frame on Time.deltaTime and no FixedUpdate or LateUpdate is ever
			// sent, unlike Unity, which steps physics on its own fixed timestep and sends both.
			Physics.Step(LiveComponents());
			foreach (var c in LiveComponents().Where(o => o.started))
			{
				if (IsLive(c.gameObject) && Enabled(c))
					Send(c, "Update");
			}
			foreach (var call in invokes.Where(o => o.due <= Time.time).ToList())
			{
				if (call.repeat > 0)
					call.due += call.repeat;
				else
					invokes.Remove(call);
				Send(call.target, call.method);
			}
			foreach (var co in coroutines.ToList())
			{
				if (!co.done && co.frame != _frame && Ready(co))
					Step(co);
			}
			foreach (var animator in LiveComponents().OfType<Animator>())
			{
				if (animator.awoken && animator.enabled)
					animator.Step();
			}
			FlushDestroys();
			Input.Clear();
		}

		internal static bool IsLive(GameObject o)
		{
			return Object.Alive(o) && !o.prefab && o.activeInHierarchy;
		}

		internal static List<Component> LiveComponents()
		{
			return objects.Where(IsLive).SelectMany(o => o.components).OrderBy(o => o.order).ToList();
		}

		static bool Enabled(Component c)
		{
			return !(c is Behaviour b) || b.enabled;
		}

		internal static void Wake(Component c)
		{
			if (_loading || c.awoken || !IsLive(c.gameObject))
				return;
			c.awoken = true;
			Send(c, "Awake");
		}

		internal static void WakeTree(GameObject root)
		{
			foreach (var c in root.transform.Tree().SelectMany(o => o.gameObject.components).ToList())
				Wake(c);
		}

		static void FlushDestroys()
		{
			var doomed = destroyQueue.Where(Object.Alive).SelectMany(o => o.transform.Tree()).Select(o => o.gameObject).Distinct().ToList();
			destroyQueue.Clear();
			// Every OnDestroy runs before any object is gone, so the singletons they call still live.
			foreach (var c in doomed.SelectMany(o => o.components).Where(o => o.awoken).ToList())
				Send(c, "OnDestroy");
			foreach (var o in doomed)
			{
				o.destroyed = true;
				o.components.ForEach(c => c.destroyed = true);
				o.transform.SetParent(null, false);
				objects.Remove(o);
			}
			invokes.RemoveAll(o => !Object.Alive(o.target));
			coroutines.RemoveAll(o => o.done || !Object.Alive(o.owner));
		}

		/// <summary>
		/// Lifecycle messages and named calls are found by name whatever their access, as Unity does.
		/// </summary>
		internal static object Call(Component target, string method, params object[] args)
		{
			var key = (target.GetType(), method, args.Length);
			if (!_methods.TryGetValue(key, out MethodInfo info))
			{
				for (Type t = target.GetType(); info == null && t != null; t = t.BaseType)
					info = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(o => o.Name == method && o.GetParameters().Length == args.Length);
				_methods[key] = info;
			}
			// A method that does not exist is a silent no-op here, for Invoke too, whereas Unity
			// logs an error when an Invoke finds no method.
			return info?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
		}

		/// <summary>
		/// As in Unity, an exception in a script is logged and the frame goes on.
		/// </summary>
		internal static void Send(Component target, string method, params object[] args)
		{
			try
			{
				Call(target, method, args);
			}
			catch (Exception e)
			{
				Debug.LogError("Exception: " + e);
			}
		}

		internal static void SendToObject(GameObject o, string method, params object[] args)
		{
			foreach (var c in o.components.ToList())
				Send(c, method, args);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			if (!IsLive(owner.gameObject))
			{
				Debug.LogError("Coroutine couldn't be started because " + owner.name + " is inactive");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add(co);
			Step(co);
			return co;
		}

		internal static void StopCoroutinesIn(GameObject root)
		{
			foreach (var t in root.transform.Tree())
				coroutines.Where(o => o.owner.gameObject == t.gameObject).ToList().ForEach(o => o.done = true);
		}

		static bool Ready(Coroutine co)
		{
			switch (co.wait)
			{
				case WaitForSeconds w: return Time.time >= co.until;
				case WaitForSecondsRealtime w: return Time.realtimeSinceStartup >= co.until;
				case Coroutine inner: return inner.done;
				// A yielded IEnumerator resumes on the next frame here, unlike Unity, which first
				// runs it to its end as a nested coroutine.
				default: return true;
			}
		}

		static void Step(Coroutine co)
		{
			co.frame = _frame;
			try
			{
				if (!co.routine.MoveNext())
				{
					co.done = true;
					return;
				}
			}
			catch (Exception e)
			{
				co.done = true;
				Debug.LogError("Exception: " + e);
				return;
			}
			co.wait = co.routine.Current;
			if (co.wait is WaitForSeconds seconds)
				co.until = Time.time + seconds.seconds;
			else if (co.wait is WaitForSecondsRealtime realtime)
				co.until = Time.realtimeSinceStartup + realtime.seconds;
		}

		/// <summary>
		/// Copies a whole hierarchy, each component with its fields; references into the copied
		/// hierarchy point to their copies, also inside lists, arrays and [Serializable] classes.
		/// </summary>
		internal static T Copy<T>(T original, Transform parent) where T : Object
		{
			GameObject root = Object.RootOf(original);
			var map = new Dictionary<Object, Object>();
			foreach (var t in root.transform.Tree())
			{
				var copy = new GameObject(t == root.transform ? t.name + "(Clone)" : t.name) { tag = t.gameObject.tag };
				copy.SetActive(t.gameObject.activeSelf);
				map[t.gameObject] = copy;
				map[t] = copy.transform;
				copy.transform.SetParent(t == root.transform ? parent : (Transform)map[t.parent], false);
				foreach (var c in t.gameObject.components.Skip(1))
				{
					var component = (Component)Activator.CreateInstance(c.GetType(), true);
					copy.Attach(component);
					map[c] = component;
				}
			}
			foreach (var pair in map.Where(o => o.Key is Component).ToList())
				CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
			return (T)map[original];
		}

		static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(Component); t = t.BaseType)
			{
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// Private fields are copied as well, unlike Unity's Instantiate, which carries
					// over only serialized fields (public or [SerializeField]); readonly reference
					// fields keep what the new instance's constructor set.
					if (f.IsDefined(typeof(NonSerializedAttribute), false) || f.IsInitOnly && !f.FieldType.IsValueType)
						continue;
					if (Map(f.GetValue(from), map, out object value))
						f.SetValue(to, value);
				}
			}
		}

		static bool Map(object value, Dictionary<Object, Object> map, out object result)
		{
			result = value;
			switch (value)
			{
				case null:
				case string _:
					return true;
				case Object o:
					result = map.TryGetValue(o, out Object copy) ? copy : o;
					return true;
				case Delegate d:
					// Delegates into the copied hierarchy are rebound to the copies, so listeners
					// added to a UnityEvent with AddListener are copied too; Unity's Instantiate
					// drops such runtime listeners.
					result = Delegate.Combine(d.GetInvocationList().Select(x => x.Target is Object target && map.ContainsKey(target)
						? Delegate.CreateDelegate(x.GetType(), map[target], x.Method) : x).ToArray());
					return true;
				case Array array:
					var newArray = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
					for (int i = 0; i < array.Length; i++)
						newArray.SetValue(Map(array.GetValue(i), map, out object item) ? item : array.GetValue(i), i);
					result = newArray;
					return true;
				case IList list when value.GetType().IsGenericType:
					var newList = (IList)Activator.CreateInstance(value.GetType());
					foreach (var element in list)
						newList.Add(Map(element, map, out object item) ? item : element);
					result = newList;
					return true;
			}
			Type type = value.GetType();
			if (type.IsValueType)
				return true;
			if (!type.IsDefined(typeof(SerializableAttribute), false))
				return false;
			result = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type);
			CopyFields(value, result, type, map);
			return true;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string name;
		internal object wait;
		internal float until;
		internal int frame;
		internal bool done;
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForSecondsRealtime : YieldInstruction
	{
		internal float seconds;

		public WaitForSecondsRealtime(float time)
		{
			seconds = time;
		}
	}
}
