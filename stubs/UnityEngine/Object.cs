// Stand-in for the game engine's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour): names, the destroyed-equals-null rule, Instantiate cloning a hierarchy, Destroy at
// the end of the frame, components, active state and the life-cycle messages found by name.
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
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b)) return IsNull(a) && IsNull(b);
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !IsNull(o); }
		public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Only the name is returned, unlike Unity, where ToString adds the type in parentheses
		/// after it.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original)
		{
			if (original is GameObject go) return Engine.Clone(go, null);
			if (original is Component c) return Engine.Clone(c.gameObject, null).GetComponent(c.GetType());
			var copy = (Object)original.MemberwiseClone();
			copy.name = original.name + "(Clone)";
			return copy;
		}
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			var o = Instantiate(original);
			var t = o is GameObject g ? g.transform : (o as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return o;
		}
		public static void Destroy(Object obj) { if (!IsNull(obj)) Engine.destroyQueue.Add(obj); }
		/// <summary>
		/// An empty body: the object gets no special keeping here, unlike Unity, where it survives
		/// loading another scene.
		/// </summary>
		public static void DontDestroyOnLoad(Object target) { }
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool isPrefab;
		/// <summary>
		/// Any string is accepted as a tag here, unlike Unity, which throws when a tag not defined
		/// in the project is assigned.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			AttachComponent(transform);
			Engine.scene.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return !isPrefab && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		public void SetActive(bool value)
		{
			if (value == activeSelfValue) return;
			bool was = activeInHierarchy;
			var before = was ? Subtree().Where(g => g.activeInHierarchy).ToList() : null;
			activeSelfValue = value;
			if (!Engine.loaded) return;
			if (value && activeInHierarchy)
				foreach (var g in Subtree().Where(g => g.activeInHierarchy).ToList()) g.Activate();
			else if (!value && was)
				foreach (var g in before) g.Deactivate();
		}

		internal IEnumerable<GameObject> Subtree()
		{
			yield return this;
			foreach (var child in transform.children.ToList())
				foreach (var g in child.gameObject.Subtree()) yield return g;
		}

		internal void Activate()
		{
			foreach (var c in components.ToList())
				if (c is Behaviour b) b.Wake(true);
		}

		internal void Deactivate()
		{
			foreach (var c in components.ToList())
			{
				if (c is Behaviour b && b.enabledValue && b.awoken) Engine.Call(b, "OnDisable");
				if (c is MonoBehaviour m) m.StopAllCoroutines();
			}
		}

		internal void AttachComponent(Component c)
		{
			c.gameObject = this;
			components.Add(c);
		}

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			AttachComponent(c);
			if (Engine.loaded && activeInHierarchy && c is Behaviour b) b.Wake(true);
			return c;
		}
		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed); }
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			return Subtree().Where(g => includeInactive || g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToArray();
		}

		public void SendMessage(string methodName, object value = null)
		{
			foreach (var c in components.ToList())
				if (c is MonoBehaviour m) Engine.Call(m, methodName, value);
		}

		public static GameObject Find(string name)
		{
			var parts = name.Trim('/').Split('/');
			foreach (var g in Engine.scene)
			{
				if (g.destroyed || !g.activeInHierarchy || g.name != parts[parts.Length - 1]) continue;
				var t = g.transform;
				int i = parts.Length - 2;
				for (; i >= 0 && t.parent != null && t.parent.name == parts[i]; i--) t = t.parent;
				if (i < 0) return g;
			}
			return null;
		}
		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			return Engine.scene.Where(g => !g.destroyed && g.tag == tag && g.activeInHierarchy).ToArray();
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() { return gameObject.GetComponent<T>(); }
		public T[] GetComponents<T>() { return gameObject.GetComponents<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) { return gameObject.GetComponentsInChildren<T>(includeInactive); }
	}

	public class Behaviour : Component
	{
		internal bool enabledValue = true;
		internal bool awoken, started;

		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (value == enabledValue) return;
				enabledValue = value;
				if (!Engine.loaded || !gameObject.activeInHierarchy) return;
				if (value) Wake(false);
				else if (awoken) Engine.Call(this, "OnDisable");
			}
		}

		internal void Wake(bool awake)
		{
			if (!awoken)
			{
				awoken = true;
				Engine.Call(this, "Awake");
			}
			if (enabledValue && gameObject.activeInHierarchy) Engine.Call(this, "OnEnable");
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Coroutine> coroutines = new List<Coroutine>();

		/// <summary>
		/// The coroutine starts even when the object is inactive, unlike Unity, which refuses with
		/// an error.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var co = new Coroutine(this, routine);
			coroutines.Add(co);
			co.Step();
			return co;
		}
		public void StopCoroutine(Coroutine routine) { if (routine != null) routine.done = true; }
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (var co in coroutines) if (co.root == routine) co.done = true;
		}
		public void StopAllCoroutines()
		{
			foreach (var co in coroutines) co.done = true;
			coroutines.Clear();
		}
	}

	public class Coroutine
	{
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator root;
		internal bool done;
		float waitUntil;
		Coroutine waitFor;
		int steppedFrame = -1;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			this.owner = owner;
			root = routine;
			stack.Push(routine);
		}

		internal void Step(bool fromLoop = false)
		{
			if (fromLoop && steppedFrame == Engine.frame) return;
			steppedFrame = Engine.frame;
			if (done || Time.time < waitUntil || (waitFor != null && !waitFor.done)) return;
			waitFor = null;
			while (stack.Count > 0)
			{
				var top = stack.Peek();
				if (!top.MoveNext()) { stack.Pop(); continue; }
				switch (top.Current)
				{
					case WaitForSeconds w: waitUntil = Time.time + w.seconds; return;
					case Coroutine c: waitFor = c; return;
					case IEnumerator nested: stack.Push(nested); continue;
					default: return;
				}
			}
			done = true;
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	/// <summary>
	/// The type argument is ignored, so AddComponent adds no required component, unlike Unity,
	/// which adds it automatically.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponent : Attribute { public RequireComponent(Type type) { } }

	[AttributeUsage(AttributeTargets.Class | AttributeTargets.Method)]
	public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }
}
