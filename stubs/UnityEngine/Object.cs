// Stand-in for the Unity engine (UnityEngine): Object, GameObject, Component, Behaviour,
// MonoBehaviour and Transform. Plain C# written from this game's scripts, not Unity itself;
// Host.cs runs the player loop.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		[NonSerialized] internal bool destroyed;
		string _name;

		public virtual string name
		{
			get { return _name; }
			set { _name = value; }
		}

		internal static bool Alive(Object o)
		{
			return !(o is null) && !o.destroyed;
		}

		/// <summary>
		/// A destroyed object compares equal to null and is false, as in Unity.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return Alive(o);
		}

		public static bool operator ==(Object a, Object b)
		{
			if (!Alive(a) || !Alive(b))
				return !Alive(a) && !Alive(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			T copy = Host.Copy(original, null);
			Transform root = RootOf(copy).transform;
			root.position = position;
			root.rotation = rotation;
			Host.WakeTree(root.gameObject);
			return copy;
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return Instantiate(original, parent, false);
		}

		/// <summary>
		/// worldPositionStays is ignored: the copy always keeps its local position under parent, as
		/// Unity does only when it is false.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			T copy = Host.Copy(original, parent);
			Host.WakeTree(RootOf(copy));
			return copy;
		}

		internal static GameObject RootOf(Object o)
		{
			return o as GameObject ?? ((Component)o).gameObject;
		}

		/// <summary>
		/// Takes effect at the end of the frame, children included.
		/// </summary>
		public static void Destroy(Object obj)
		{
			// Destroying a component does nothing here, whereas Unity removes that component.
			if (obj is GameObject go)
				Host.destroyQueue.Add(go);
		}

		/// <summary>
		/// Empty, so Host.Load still destroys the object, unlike Unity, which keeps it across scene
		/// loads.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return Host.LiveComponents().OfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Host.LiveComponents().OfType<T>().ToArray();
		}
	}

	public sealed class GameObject : Object
	{
		[NonSerialized] internal readonly List<Component> components = new List<Component>();
		[NonSerialized] internal bool prefab;
		[NonSerialized] bool _active = true;
		public string tag = "Untagged";

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform();
			Attach(transform);
			Host.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf { get { return _active; } }

		public bool activeInHierarchy
		{
			get { return _active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); }
		}

		/// <summary>
		/// Showing an object wakes its sleeping scripts; hiding it stops their coroutines.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			// No OnEnable or OnDisable is sent here, unlike Unity.
			_active = value;
			if (was && !activeInHierarchy)
				Host.StopCoroutinesIn(this);
			else if (!was && activeInHierarchy)
				Host.WakeTree(this);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		internal Component AddComponent(Type type)
		{
			var component = (Component)Activator.CreateInstance(type, true);
			Attach(component);
			Host.Wake(component);
			return component;
		}

		internal void Attach(Component component)
		{
			component.gameObject = this;
			component.order = Host.nextOrder++;
			components.Add(component);
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Host.objects.FirstOrDefault(o => Host.IsLive(o) && o.tag == tag);
		}
	}

	public class Component : Object
	{
		[NonSerialized] public GameObject gameObject;
		[NonSerialized] internal int order;
		[NonSerialized] internal bool awoken;
		[NonSerialized] internal bool started;

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public Transform transform { get { return gameObject.transform; } }

		public string tag
		{
			get { return gameObject.tag; }
			set { gameObject.tag = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// A plain field: changing it sends no OnEnable or OnDisable, unlike Unity's property,
		/// though Tick skips Start and Update while it is false.
		/// </summary>
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		public static void print(object message)
		{
			Debug.Log(message);
		}

		public void Invoke(string methodName, float time)
		{
			Host.invokes.Add(new Host.InvokeCall { target = this, method = methodName, due = Time.time + time });
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.invokes.Add(new Host.InvokeCall { target = this, method = methodName, due = Time.time + time, repeat = repeatRate });
		}

		public void CancelInvoke(string methodName)
		{
			Host.invokes.RemoveAll(o => o.target == this && o.method == methodName);
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Host.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return Host.StartCoroutine(this, (IEnumerator)Host.Call(this, methodName), methodName);
		}

		public Coroutine StartCoroutine(string methodName, object value)
		{
			return Host.StartCoroutine(this, (IEnumerator)Host.Call(this, methodName, value), methodName);
		}

		public void StopCoroutine(string methodName)
		{
			Host.coroutines.Where(o => o.owner == this && o.name == methodName).ToList().ForEach(o => o.done = true);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null)
				routine.done = true;
		}

		public void StopAllCoroutines()
		{
			Host.coroutines.Where(o => o.owner == this).ToList().ForEach(o => o.done = true);
		}
	}

	/// <summary>
	/// A child keeps its offset from its parent; rotation is held but not applied.
	/// </summary>
	public class Transform : Component
	{
		[NonSerialized] Transform _parent;
		[NonSerialized] internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		public Vector3 localEulerAngles;

		public Vector3 eulerAngles
		{
			// Ignores the parent and is not tied to rotation, unlike Unity, where eulerAngles is
			// the world rotation.
			get { return localEulerAngles; }
			set { localEulerAngles = value; }
		}

		public Vector3 position
		{
			// The parent's scale is not applied to the offset either, unlike Unity.
			get { return _parent is null ? localPosition : _parent.position + localPosition; }
			set { localPosition = _parent is null ? value : value - _parent.position; }
		}

		public Vector3 lossyScale
		{
			get { return _parent is null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); }
		}

		public Transform parent
		{
			get { return _parent; }
			set { SetParent(value, true); }
		}

		public void SetParent(Transform value, bool worldPositionStays)
		{
			Vector3 world = position;
			_parent?.children.Remove(this);
			_parent = value;
			_parent?.children.Add(this);
			if (worldPositionStays)
				position = world;
		}

		internal IEnumerable<Transform> Tree()
		{
			return new[] { this }.Concat(children.ToList().SelectMany(o => o.Tree()));
		}
	}
}
