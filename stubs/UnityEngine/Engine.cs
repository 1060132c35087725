// Stand-in for the game engine's player loop: the scene's objects, the load life cycle (Awake and
// OnEnable in creation order, Start before the first Update), the frame (FixedUpdate, Update,
// coroutines, LateUpdate, destroys), messages found by name and the cloning behind Instantiate.
// The console host and the tests drive it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> scene = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static bool loaded;
		internal static int frame;
		/// <summary>The exceptions that scripts threw since the start.</summary>
		public static readonly List<Exception> errors = new List<Exception>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		/// <summary>Every object of the scene, inactive ones included, in creation order.</summary>
		public static IEnumerable<GameObject> Objects { get { return scene.Where(g => !g.destroyed); } }

		/// <summary>Forgets the scene, the prefabs, the time and the loaded PlayerPrefs, as a new start of the game.</summary>
		public static void Reset()
		{
			scene.Clear();
			destroyQueue.Clear();
			errors.Clear();
			loaded = false;
			frame = 0;
			Time.time = 0;
			Application.isQuitting = false;
			Resources.prefabs.Clear();
			PlayerPrefs.Unload();
			Input.keys.Clear();
			NativeNotificationAgent.Forget();
		}

		/// <summary>The scene is built: Awake and OnEnable on every active object in creation order.</summary>
		public static void Load()
		{
			loaded = true;
			foreach (var g in scene.ToList())
				if (g.activeInHierarchy) g.Activate();
		}

		public static void Frame()
		{
			frame++;
			Time.deltaTime = 1f / 60f;
			Time.time += Time.deltaTime;
			var live = Behaviours().ToList();
			foreach (var b in live) Run(b, null);
			foreach (var b in live) Run(b, "FixedUpdate");
			foreach (var b in live) Run(b, "Update");
			foreach (var m in live.OfType<MonoBehaviour>())
				foreach (var co in m.coroutines.ToList())
				{
					if (m.destroyed || !m.gameObject.activeInHierarchy) break;
					try
					{
						co.Step(true);
					}
					catch (Exception e)
					{
						co.done = true;
						Report(e);
					}
					if (co.done) m.coroutines.Remove(co);
				}
			foreach (var b in live) Run(b, "LateUpdate");
			// What became active this frame has had its Start before the next touch can reach it.
			foreach (var b in Behaviours().ToList()) Run(b, null);
			foreach (var o in destroyQueue.ToList()) DestroyNow(o);
			destroyQueue.Clear();
			Input.keys.Clear();
		}

		public static void Run(float seconds)
		{
			for (int i = 0, n = (int)Math.Round(seconds * 60); i < n && !Application.isQuitting; i++) Frame();
		}

		static IEnumerable<Behaviour> Behaviours()
		{
			return scene.ToList().Where(g => !g.destroyed && g.activeInHierarchy).SelectMany(g => g.components.OfType<Behaviour>());
		}

		/// <summary>A running script gets its Start before any of its updates.</summary>
		static void Run(Behaviour b, string message)
		{
			if (!IsRunning(b)) return;
			if (!b.started) { b.started = true; Call(b, "Start"); }
			if (message != null && IsRunning(b)) Call(b, message);
		}

		static bool IsRunning(Behaviour b) { return !b.destroyed && b.enabledValue && b.gameObject.activeInHierarchy; }

		/// <summary>Calls the message on the component if its class (or a base) has it, private ones too.</summary>
		public static bool Call(Component target, string message, object arg = null)
		{
			var type = target.GetType();
			if (!methods.TryGetValue((type, message), out var method))
			{
				for (var t = type; t != null && method == null; t = t.BaseType)
					method = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.FirstOrDefault(m => m.Name == message && m.GetParameters().Length <= 1);
				methods[(type, message)] = method;
			}
			if (method == null) return false;
			object result;
			try
			{
				result = method.Invoke(target, method.GetParameters().Length == 1 ? new[] { arg } : null);
			}
			catch (TargetInvocationException e)
			{
				Report(e.InnerException);
				return true;
			}
			if (result is IEnumerator routine && target is MonoBehaviour m) m.StartCoroutine(routine);
			return true;
		}

		/// <summary>An exception in a script is logged and the game goes on, as in the engine.</summary>
		public static void Report(Exception e)
		{
			errors.Add(e);
			Console.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject g)
			{
				if (g.activeInHierarchy) g.Deactivate();
				foreach (var d in g.Subtree().ToList())
				{
					d.destroyed = true;
					foreach (var c in d.components) c.destroyed = true;
					scene.Remove(d);
				}
				if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
			}
			else if (o is Component c)
			{
				if (c is Behaviour b && b.enabledValue && b.awoken && c.gameObject.activeInHierarchy) Call(b, "OnDisable");
				if (c is MonoBehaviour m) m.StopAllCoroutines();
				c.destroyed = true;
				c.gameObject.components.Remove(c);
			}
			else o.destroyed = true;
		}

		/// <summary>Copies a hierarchy with its components; references inside it point at the copies.</summary>
		internal static GameObject Clone(GameObject original, Transform parent)
		{
			var map = new Dictionary<Object, Object>();
			var copy = CopyTree(original, parent, map);
			copy.name = original.name + "(Clone)";
			foreach (var pair in map.ToList())
				if (pair.Value is Component c && !(c is Transform)) Remap(c, map);
			if (loaded && copy.activeInHierarchy)
				foreach (var g in copy.Subtree().Where(g => g.activeInHierarchy).ToList()) g.Activate();
			return copy;
		}

		static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(original.name) { tag = original.tag, activeSelfValue = original.activeSelfValue };
			map[original] = copy;
			map[original.transform] = copy.transform;
			copy.transform.parent = parent;
			copy.transform.localPosition = original.transform.localPosition;
			copy.transform.localRotation = original.transform.localRotation;
			foreach (var c in original.components)
			{
				if (c is Transform || c.destroyed) continue;
				var clone = (Component)c.MemberwiseCloneFor();
				clone.gameObject = copy;
				if (clone is Behaviour b) { b.awoken = false; b.started = false; }
				if (clone is MonoBehaviour) typeof(MonoBehaviour).GetField("coroutines", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(clone, new List<Coroutine>());
				copy.components.Add(clone);
				map[c] = clone;
			}
			foreach (var child in original.transform.children) CopyTree(child.gameObject, copy.transform, map);
			return copy;
		}

		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (var t = c.GetType(); t != typeof(Component) && t != null; t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly && f.DeclaringType.Namespace == "UnityEngine") continue;
					f.SetValue(c, Copy(f.GetValue(c), map));
				}
		}

		static object Copy(object value, Dictionary<Object, Object> map)
		{
			switch (value)
			{
				case Object o: return map.TryGetValue(o, out var m) ? m : o;
				case Array a:
					var arr = (Array)a.Clone();
					for (int i = 0; i < arr.Length; i++) arr.SetValue(Copy(arr.GetValue(i), map), i);
					return arr;
				case IList list when value.GetType().IsGenericType:
					var l = (IList)Activator.CreateInstance(value.GetType());
					foreach (var item in list) l.Add(Copy(item, map));
					return l;
				default: return value;
			}
		}

		internal static object MemberwiseCloneFor(this Object o)
		{
			return typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(o, null);
		}
	}
}
