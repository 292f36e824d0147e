// Stand-in for the Unity engine, the host that loads this game's scripts. It draws nothing, but keeps
// Unity's rules: Awake once when an object is first active, then OnEnable; OnDisable when it goes
// inactive or is destroyed; Start before the first Update; coroutines that wait a frame, scaled game
// time or a WWW; Invoke; Destroy detaching the object at once. Host is the small entry for the host's
// part: run a frame, press a key, deliver a message to a named object, and the quit flag.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		internal virtual bool Alive { get { return !destroyed; } }

		// As in Unity, a destroyed object compares equal to null.
		public static bool operator ==(Object a, Object b)
		{
			return a is null || !a.Alive ? b is null || !b.Alive : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return o != null; }

		public override bool Equals(object o) { return ReferenceEquals(this, o); }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// A deep copy of a GameObject, its children and components, as a new root at the given pose.
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject copy = ((GameObject)original).Copy(null);
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			copy.Refresh();
			return copy;
		}

		public static void Destroy(Object obj)
		{
			GameObject go = obj as GameObject;
			obj.destroyed = true;
			if (go is null)
				return;
			go.Refresh();
			go.transform.Detach();
		}

		/// <summary>
		/// This stand-in loads one scene only, so every object stays.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }

		public static T FindObjectOfType<T>() where T : Object
		{
			return (T)FindObjectOfType(typeof(T));
		}

		public static Object FindObjectOfType(Type type)
		{
			return Host.All().Where(g => g.activeInHierarchy).SelectMany(g => g.components).FirstOrDefault(type.IsInstanceOfType);
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;

		public Transform transform { get; private set; }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObject = this;
			components.Add(transform);
			if (inScene)
				Host.roots.Add(transform);
		}

		internal override bool Alive { get { return !destroyed && (transform.parent is null || transform.parent.gameObject.Alive); } }

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy { get { return active && Alive && (transform.parent is null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			active = value;
			Refresh();
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			component.Refresh();
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public T GetComponentInChildren<T>() where T : Component
		{
			return GetComponent<T>() ?? transform.children.Select(c => c.gameObject.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		/// <summary>
		/// The first active object of that name in the scene.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Host.All().FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public void SendMessage(string methodName, object value)
		{
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToArray())
				behaviour.Call(methodName, value);
		}

		/// <summary>
		/// Brings every script below here to the state its activation asks for.
		/// </summary>
		internal void Refresh()
		{
			foreach (Component component in components.ToArray())
				component.Refresh();
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.Refresh();
		}

		internal GameObject Copy(Transform parent)
		{
			GameObject copy = new GameObject(parent is null ? name + "(Clone)" : name, parent is null);
			copy.active = false;
			copy.transform.localPosition = transform.localPosition;
			copy.transform.localRotation = transform.localRotation;
			copy.transform.localScale = transform.localScale;
			if (!(parent is null))
				copy.transform.Attach(parent);
			foreach (Component component in components.Where(c => !(c is Transform)))
				copy.components.Add(component.Clone(copy));
			foreach (Transform child in transform.children)
				child.gameObject.Copy(copy.transform);
			copy.active = active;
			return copy;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform { get { return gameObject.transform; } }

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		internal override bool Alive { get { return !destroyed && gameObject.Alive; } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}

		internal virtual void Refresh() { }

		internal virtual Component Clone(GameObject owner)
		{
			Component copy = (Component)MemberwiseClone();
			copy.gameObject = owner;
			return copy;
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool awoken, enabledNow, started;

		internal override void Refresh()
		{
			if (gameObject.activeInHierarchy)
			{
				if (!awoken)
				{
					awoken = true;
					Call("Awake");
				}
				if (!enabledNow && gameObject.activeInHierarchy)
				{
					enabledNow = true;
					Call("OnEnable");
				}
			}
			else if (enabledNow)
			{
				enabledNow = false;
				Host.coroutines.RemoveAll(c => c.owner == this);
				Call("OnDisable");
			}
		}

		internal override Component Clone(GameObject owner)
		{
			MonoBehaviour copy = (MonoBehaviour)base.Clone(owner);
			copy.awoken = copy.enabledNow = copy.started = false;
			return copy;
		}

		/// <summary>
		/// Calls a script's message method, public or not; as in Unity, an exception is logged and
		/// the game goes on.
		/// </summary>
		internal object Call(string methodName, params object[] args)
		{
			MethodInfo method = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (method == null)
				return null;
			try
			{
				return method.Invoke(this, method.GetParameters().Length == 0 ? null : args);
			}
			catch (TargetInvocationException e)
			{
				Debug.LogError(e.InnerException);
				return null;
			}
		}

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			Coroutine coroutine = new Coroutine { owner = this, routine = routine };
			Host.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		public Coroutine StartCoroutine(string methodName)
		{
			return StartCoroutine((IEnumerator)Call(methodName));
		}

		public void Invoke(string methodName, float time)
		{
			StartCoroutine(InvokeAfter(methodName, time));
		}

		private IEnumerator InvokeAfter(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Call(methodName);
		}
	}

	public class Coroutine
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		private object wait;
		private int frame;
		private float until;

		internal bool Ready
		{
			get
			{
				WWW www = wait as WWW;
				return Host.frameCount > frame && (www != null ? www.isDone : Time.time >= until);
			}
		}

		internal void Step()
		{
			bool more;
			try
			{
				more = routine.MoveNext();
			}
			catch (Exception e)
			{
				Debug.LogError(e);
				more = false;
			}
			if (!more)
			{
				Host.coroutines.Remove(this);
				return;
			}
			wait = routine.Current;
			frame = Host.frameCount;
			WaitForSeconds seconds = wait as WaitForSeconds;
			until = seconds != null ? Time.time + seconds.seconds : 0f;
		}
	}

	public class Transform : Component
	{
		internal List<Transform> children = new List<Transform>();
		private Transform mParent;

		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		/// <summary>
		/// World position and rotation compose the parents' position and rotation; scale is not applied.
		/// </summary>
		public Vector3 position
		{
			get { return mParent is null ? localPosition : mParent.position + mParent.rotation * localPosition; }
			set { localPosition = mParent is null ? value : Quaternion.Inverse(mParent.rotation) * (value - mParent.position); }
		}

		public Quaternion rotation
		{
			get { return mParent is null ? localRotation : mParent.rotation * localRotation; }
			set { localRotation = mParent is null ? value : Quaternion.Inverse(mParent.rotation) * value; }
		}

		public Vector3 localEulerAngles
		{
			set { localRotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		/// <summary>
		/// Setting the parent keeps the world pose, as Unity does.
		/// </summary>
		public Transform parent
		{
			get { return mParent; }
			set
			{
				Vector3 pos = position;
				Quaternion rot = rotation;
				Detach();
				Attach(value);
				if (value is null)
					Host.roots.Add(this);
				position = pos;
				rotation = rot;
				gameObject.Refresh();
			}
		}

		internal void Attach(Transform parent)
		{
			mParent = parent;
			if (!(parent is null))
				parent.children.Add(this);
		}

		internal void Detach()
		{
			(mParent is null ? Host.roots : mParent.children).Remove(this);
			mParent = null;
		}
	}

	public static class Host
	{
		internal static List<Transform> roots = new List<Transform>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		internal static int frameCount;
		private static List<KeyCode> pressed = new List<KeyCode>();
		internal static List<KeyCode> keys = new List<KeyCode>();
		private static List<string[]> messages = new List<string[]>();

		/// <summary>
		/// Set when the game asks to quit.
		/// </summary>
		public static bool quit;

		internal static IEnumerable<GameObject> All()
		{
			return roots.ToArray().SelectMany(Walk);
		}

		private static IEnumerable<GameObject> Walk(Transform t)
		{
			return new[] { t.gameObject }.Concat(t.children.ToArray().SelectMany(Walk));
		}

		/// <summary>
		/// The key reads as pressed during the next frame.
		/// </summary>
		public static void PressKey(KeyCode key)
		{
			pressed.Add(key);
		}

		/// <summary>
		/// Unity's UnitySendMessage: delivered to the active object of that name on the next frame.
		/// </summary>
		public static void SendMessage(string objectName, string methodName, string message)
		{
			messages.Add(new[] { objectName, methodName, message });
		}

		/// <summary>
		/// Runs one frame of the given real length: messages, Start, Update, then the coroutines.
		/// </summary>
		public static void Frame(float seconds)
		{
			frameCount++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			keys = pressed;
			pressed = new List<KeyCode>();
			string[][] delivered = messages.ToArray();
			messages.Clear();
			foreach (string[] m in delivered)
			{
				GameObject target = GameObject.Find(m[0]);
				if (target != null)
					target.SendMessage(m[1], m[2]);
			}
			List<MonoBehaviour> behaviours = All().SelectMany(g => g.components).OfType<MonoBehaviour>().ToList();
			foreach (MonoBehaviour b in behaviours.Where(b => b.enabledNow && !b.started).ToList())
			{
				b.started = true;
				b.Call("Start");
			}
			foreach (MonoBehaviour b in behaviours.Where(b => b.enabledNow && b.started))
				b.Call("Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (coroutines.Contains(c) && c.Ready)
					c.Step();
			keys.Clear();
		}
	}
}
