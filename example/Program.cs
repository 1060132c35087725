// The console host: it does the engine's part. It builds the scene, runs the frames (60 a second of
// game time) and turns typed commands into the touches, triggers and device input that the engine
// would deliver. One command a line, each echoed as "> line"; `quit` or the end of input saves
// PlayerPrefs and ends it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Lets Member reach private fields and properties as well as public ones, so `get` and `set`
	/// can read and change state the game scripts keep to themselves.
	/// </summary>
	const BindingFlags Members = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

	public static void Main()
	{
		Start();
		string line;
		// The loop stops at the end of input, when Command returns false, or when the game sets
		// Application.isQuitting; in each case PlayerPrefs are saved after the loop.
		while (!Application.isQuitting && (line = Console.ReadLine()) != null)
		{
			Console.WriteLine("> " + line);
			if (!Command(line)) break;
		}
		PlayerPrefs.Save();
	}

	/// <summary>Builds the scene and loads it (Awake and OnEnable), as the engine does at the start.</summary>
	public static void Start()
	{
		Scene.Build();
		Engine.Load();
	}

	/// <summary>Runs one typed command; false once the host is to end.</summary>
	public static bool Command(string line)
	{
		// Runs of spaces count as one separator, so "click  Shop  Buy" gives three words; a blank
		// line returns true and the host keeps reading.
		var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0) return true;
		try
		{
			switch (words[0])
			{
				case "quit": return false;
				case "click": Click(words); break;
				case "trigger": Touch(words, "OnTriggerEnter"); break;
				case "untrigger": Touch(words, "OnTriggerExit"); break;
				case "collide": Touch(words, "OnCollisionEnter"); break;
				// The key name is matched case-insensitively, so "key space" gives KeyCode.Space;
				// one frame then runs so scripts can read the press.
				case "key": Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), words[1], true)); Engine.Frame(); break;
				case "set": Set(words); break;
				case "get": Get(words); break;
				case "active": Active(words); break;
				case "notify":
					// Every word after the action is joined back with single spaces to form
					// "actioninfo", so an info text can contain spaces.
					NativeNotificationAgent.Click(new Dictionary<string, string> { { "action", words[1] }, { "actioninfo", string.Join(" ", words.Skip(2)) } });
					Engine.Frame();
					break;
				// The seconds are read with the invariant culture, so "wait 1.5" always means one
				// and a half seconds whatever the machine's locale.
				case "wait": Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
				case "show": Show(); break;
				default: Console.WriteLine("Unknown command: " + words[0]); break;
			}
		}
		catch (HostError e)
		{
			// HostError carries the host's own message, such as an unknown object or member, and
			// is printed as it is.
			Console.WriteLine(e.Message);
		}
		catch (TargetInvocationException e)
		{
			// Click's Invoke and the property setters and getters behind set and get wrap errors
			// thrown by game code, so the inner exception is what goes to Engine.Report.
			Engine.Report(e.InnerException);
		}
		catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException)
		{
			// A missing word gives IndexOutOfRange, a bad number gives Format, and a bad enum name
			// gives ArgumentException; so does a set or get path with no dot, because Substring(0,
			// -1) in Member throws ArgumentOutOfRange.
			Console.WriteLine("Cannot read the command: " + line);
		}
		// A clicked method or a frame can make the game quit; returning false then ends Main's
		// loop.
		return !Application.isQuitting;
	}

	class HostError : Exception { public HostError(string message) : base(message) { } }

	/// <summary>An object by name or by a path A/B/C, inactive ones included.</summary>
	public static GameObject Find(string name)
	{
		var parts = name.Split('/');
		foreach (var g in Engine.Objects)
		{
			// Only the last path part is compared with the object's own name; the earlier parts
			// must match its parents, read from the nearest one outward.
			if (g.name != parts[parts.Length - 1]) continue;
			var t = g.transform;
			int i = parts.Length - 2;
			// For "DeliverySpot_2/CarDeliverySpot", i starts at 0 and the parent DeliverySpot_2
			// matches, so i drops to -1 and the object is returned; a path shorter than the full
			// hierarchy still matches.
			for (; i >= 0 && t.parent != null && t.parent.name == parts[i]; i--) t = t.parent;
			if (i < 0) return g;
		}
		// A plain name returns the first object with that name in Engine.Objects order.
		return null;
	}

	static GameObject Need(string name)
	{
		return Find(name) ?? throw new HostError("No object named " + name + " in the scene.");
	}

	static void Click(string[] words)
	{
		var target = Need(words[1]);
		// The number of arguments typed after the method name: "click Shop Buy 3" gives 1, and
		// "click Shop Open" gives 0.
		int given = words.Length - 3;
		foreach (var c in target.GetComponents<MonoBehaviour>())
		{
			// A method fits when it has at least `given` parameters and needs no more than
			// `given`; Buy(int n, bool all = false) fits one typed argument. Only public instance
			// methods are searched, inherited ones included.
			var method = c.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public).FirstOrDefault(m => m.Name == words[2]
				&& m.GetParameters().Length >= given && m.GetParameters().Count(p => !p.IsOptional) <= given);
			if (method == null) continue;
			// Each typed word is converted to its parameter's type by Value, and parameters beyond
			// the typed ones take their declared defaults.
			var args = method.GetParameters().Select((p, i) => i < given ? Value(p.ParameterType, words[3 + i]) : p.DefaultValue).ToArray();
			var result = method.Invoke(c, args);
			// A method that returns an IEnumerator is a coroutine, so the returned routine is
			// started on the same component rather than dropped.
			if (result is System.Collections.IEnumerator routine) c.StartCoroutine(routine);
			// The first component with a fitting method wins; one frame then runs so the effects
			// of the call are processed.
			Engine.Frame();
			return;
		}
		throw new HostError("No public method " + words[2] + " on " + words[1] + ".");
	}

	static void Touch(string[] words, string message)
	{
		var a = Need(words[1]);
		var b = Need(words[2]);
		// The engine sends nothing through colliders that are all switched off or on inactive objects.
		foreach (var g in new[] { a, b })
		{
			// Inactive children are included. An object with no colliders at all passes the check,
			// and one with only disabled or inactive colliders stops the command.
			var colliders = g.GetComponentsInChildren<Collider>(true);
			if (colliders.Length > 0 && !colliders.Any(c => c.enabled && c.gameObject.activeInHierarchy))
				throw new HostError(g.name + " has no collider in effect: nothing touches.");
		}
		Deliver(a, b, message);
		// Each side receives the message with the other side as its argument, as the engine sends
		// it to both parties of a contact.
		Deliver(b, a, message);
		Engine.Frame();
	}

	static void Deliver(GameObject target, GameObject other, string message)
	{
		// Only the other object's root is searched, and if it has no Collider one is added, so the
		// handler never receives a null collider.
		var collider = other.GetComponent<Collider>() ?? other.AddComponent<Collider>();
		object arg = message == "OnCollisionEnter"
			? new Collision { collider = collider, contacts = new[] { new ContactPoint { point = other.transform.position } } }
			: (object)collider;
		// Only the scripts on the target's root object receive the message; scripts on its
		// children get nothing.
		foreach (var c in target.GetComponents<MonoBehaviour>()) Engine.Call(c, message, arg);
	}

	static (object owner, MemberInfo member) Member(string[] words)
	{
		var target = Need(words[1]);
		// In "GameManager.Money" the last dot splits the type name from the member name, so a
		// nested property path is never followed.
		var dot = words[2].LastIndexOf('.');
		var typeName = words[2].Substring(0, dot);
		var memberName = words[2].Substring(dot + 1);
		// The type name is compared with the component's short class name, and the first component
		// that matches is used; "GameObject" addresses the object itself.
		object owner = typeName == "GameObject" ? target
			: (object)target.GetComponents<Component>().FirstOrDefault(c => c.GetType().Name == typeName)
			?? throw new HostError("No component " + typeName + " on " + words[1] + ".");
		// Fields are tried before properties, so a field and a property with the same name resolve
		// to the field.
		var member = (MemberInfo)owner.GetType().GetField(memberName, Members) ?? owner.GetType().GetProperty(memberName, Members)
			?? throw new HostError("No member " + memberName + " on " + typeName + ".");
		return (owner, member);
	}

	static void Set(string[] words)
	{
		var (owner, member) = Member(words);
		// Every word after the member is joined with single spaces, so a string value may contain
		// spaces.
		var text = string.Join(" ", words.Skip(3));
		if (member is FieldInfo f) f.SetValue(owner, Value(f.FieldType, text));
		else ((PropertyInfo)member).SetValue(owner, Value(((PropertyInfo)member).PropertyType, text));
	}

	static void Get(string[] words)
	{
		var (owner, member) = Member(words);
		var value = member is FieldInfo f ? f.GetValue(owner) : ((PropertyInfo)member).GetValue(owner);
		Console.WriteLine(words[1] + " " + words[2] + " = " + Format(value));
	}

	static string Format(object value)
	{
		// Floats print with up to three decimals in invariant form, so 0.15f shows as "0.15" and
		// 1.23456f as "1.235".
		if (value is float x) return x.ToString("0.###", CultureInfo.InvariantCulture);
		// Collections are printed element by element, each through Format; strings and engine
		// objects are enumerable or object-like but print through ToString.
		if (value is System.Collections.IEnumerable list && !(value is string) && !(value is UnityEngine.Object))
			return "[" + string.Join(", ", list.Cast<object>().Select(Format)) + "]";
		return value == null ? "null" : value.ToString();
	}

	static object Value(Type type, string text)
	{
		var inv = CultureInfo.InvariantCulture;
		if (type == typeof(string)) return text;
		if (type == typeof(bool)) return bool.Parse(text);
		if (type == typeof(int)) return int.Parse(text, inv);
		if (type == typeof(long)) return long.Parse(text, inv);
		if (type == typeof(float)) return float.Parse(text, inv);
		if (type == typeof(double)) return double.Parse(text, inv);
		if (type == typeof(Vector3))
		{
			// Three comma-separated numbers, as in "1,0,-2.5"; with fewer than three, p[2] throws
			// and the command is reported as unreadable.
			var p = text.Split(',').Select(s => float.Parse(s, inv)).ToArray();
			return new Vector3(p[0], p[1], p[2]);
		}
		if (type == typeof(Quaternion))
		{
			var p = text.Split(',').Select(s => float.Parse(s, inv)).ToArray();
			// The three numbers are Euler angles in degrees, so "0,90,0" turns a quarter turn
			// about the vertical axis.
			return Quaternion.Euler(p[0], p[1], p[2]);
		}
		if (type == typeof(GameObject)) return Need(text);
		// A component is looked up on the named object and comes back null when that object lacks
		// one.
		if (typeof(Component).IsAssignableFrom(type)) return Need(text).GetComponent(type);
		if (type.IsEnum) return Enum.Parse(type, text, true);
		throw new HostError("Cannot read " + text + " as " + type.Name + ".");
	}

	static void Active(string[] words)
	{
		var target = Need(words[1]);
		if (words.Length > 2)
		{
			// bool.Parse takes "true" or "false" in any case; a frame runs so OnEnable and
			// OnDisable effects are seen.
			target.SetActive(bool.Parse(words[2]));
			Engine.Frame();
		}
		else Console.WriteLine(words[1] + " active = " + target.activeSelf.ToString().ToLower() + (target.activeSelf && !target.activeInHierarchy ? " (hidden by a parent)" : ""));
	}

	/// <summary>Every active label with text, in scene order.</summary>
	static void Show()
	{
		// Objects hidden by themselves or by a parent are skipped, and so are disabled labels and
		// labels with empty text.
		foreach (var g in Engine.Objects.Where(g => g.activeInHierarchy))
			foreach (var label in g.GetComponents<UILabel>())
				if (label.enabled && !string.IsNullOrEmpty(label.text)) Console.WriteLine(g.name + ": " + label.text);
	}
}
