// Plain stand-in for the game engine (UnityEngine), written for this project: the frame loop, messages by name,
// coroutines, Invoke timers, deferred Destroy and level loading. The start and the tests drive it through Engine.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		class Routine { public MonoBehaviour owner; public IEnumerator body; public object wait; public float until; }
		class Timer { public MonoBehaviour owner; public string method; public float due; }

		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Routine> routines = new List<Routine>();
		static readonly List<Timer> timers = new List<Timer>();
		static readonly List<Object> doomed = new List<Object>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		static string levelToLoad;

		public static bool quitRequested;
		// Exceptions thrown by the scripts: logged and kept, and the frame goes on, as in the engine.
		public static readonly List<Exception> errors = new List<Exception>();

		internal static void Register(GameObject go)
		{
			go.live = true;
			objects.Add(go);
		}

		public static IEnumerable<GameObject> liveObjects { get { return objects.ToArray(); } }

		// One frame of the given length: bodies, Start, Update, coroutines, Invoke timers, LateUpdate, Destroy, level load.
		public static void Frame(float seconds)
		{
			Time.deltaTime = seconds;
			Time.time += seconds;
			foreach (GameObject go in objects.ToArray())
			{
				Rigidbody body = go.rigidbody;
				if (body != null && !body.isKinematic && go.active)
					go.transform.position = go.transform.position + body.velocity * seconds;
			}
			List<MonoBehaviour> running = Running();
			foreach (MonoBehaviour b in running)
			{
				if (!b.started && Runs(b))
				{
					b.started = true;
					Call(b, "Start", null);
				}
			}
			foreach (MonoBehaviour b in running)
				if (b.started && Runs(b))
					Call(b, "Update", null);
			foreach (Routine r in routines.ToArray())
			{
				if (!r.owner || !r.owner.gameObject.active)
					routines.Remove(r);
				else if (r.wait is WaitForSeconds ? Time.time >= r.until : true)
					Step(r);
			}
			foreach (Timer t in timers.ToArray())
			{
				if (!t.owner)
					timers.Remove(t);
				else if (Time.time >= t.due)
				{
					timers.Remove(t);
					Call(t.owner, t.method, null);
				}
			}
			foreach (MonoBehaviour b in running)
				if (b.started && Runs(b))
					Call(b, "LateUpdate", null);
			while (doomed.Count > 0)
			{
				Object o = doomed[0];
				doomed.RemoveAt(0);
				DestroyNow(o, true);
			}
			if (levelToLoad != null)
				LoadLevel();
			Input.pressed.Clear();
		}

		// Ends every object (its scripts are told, as when the program ends) and clears all engine state, so that
		// what follows is a new start of the program.
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					DestroyNow(go, true);
			objects.Clear();
			routines.Clear();
			timers.Clear();
			doomed.Clear();
			errors.Clear();
			levelToLoad = null;
			quitRequested = false;
			Time.time = 0;
			Time.deltaTime = 0;
			Input.pressed.Clear();
			Input.acceleration = Vector3.zero;
			Random.Reset();
			PlayerPrefs.Reset();
			SystemInfo.Reset();
			Application.loadedLevelName = null;
		}

		public static void PressKey(KeyCode key) { Input.pressed.Add(key); }
		public static void SetAcceleration(Vector3 acceleration) { Input.acceleration = acceleration; }

		// The first active object whose name, or one of whose scripts' class name, is the target.
		public static GameObject Find(string target)
		{
			foreach (GameObject go in objects)
				if (go.active && !go.destroyed && go.name == target)
					return go;
			foreach (GameObject go in objects)
				if (go.active && !go.destroyed && go.components.Exists(c => c.GetType().Name == target))
					return go;
			return null;
		}

		// Sends a message to every active object, as the engine does for OnApplicationPause.
		public static void SendToAll(string methodName, object value)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.active && !go.destroyed)
					Send(go, methodName, value);
		}

		// What the physics engine would report when two objects touch: the target's scripts hear of the other's collider.
		public static void Contact(GameObject target, GameObject other)
		{
			Collider collider = other.collider;
			if (collider == null)
				collider = other.AddComponent<Collider>();
			Send(target, "OnTriggerEnter", collider);
			Send(target, "OnCollisionEnter", new Collision(collider));
			Send(target, "OnControllerColliderHit", new ControllerColliderHit(collider));
		}

		internal static bool Send(GameObject go, string methodName, object value)
		{
			bool received = false;
			foreach (MonoBehaviour b in go.Behaviours())
			{
				if (Method(b.GetType(), methodName) != null)
				{
					received = true;
					Call(b, methodName, value);
				}
			}
			return received;
		}

		internal static void Awake(MonoBehaviour b)
		{
			b.awoken = true;
			Call(b, "Awake", null);
			Call(b, "OnEnable", null);
		}

		static bool Runs(MonoBehaviour b) { return !b.destroyed && b.awoken && b.gameObject.live && b.gameObject.active; }

		static List<MonoBehaviour> Running()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects)
				list.AddRange(go.Behaviours());
			return list;
		}

		static MethodInfo Method(Type type, string name)
		{
			string key = type.FullName + "." + name;
			MethodInfo found;
			if (!methods.TryGetValue(key, out found))
			{
				for (Type t = type; t != null && found == null; t = t.BaseType)
				{
					foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (m.Name == name && m.GetParameters().Length <= 1)
							found = m;
				}
				methods[key] = found;
			}
			return found;
		}

		// Calls a script's method by name on any access level; a value given as text is converted to the parameter's type.
		internal static object Call(MonoBehaviour b, string name, object value)
		{
			MethodInfo m = Method(b.GetType(), name);
			if (m == null)
				return null;
			object[] args = new object[0];
			ParameterInfo[] ps = m.GetParameters();
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				if (value is string && pt != typeof(string) && pt != typeof(object))
					value = pt.IsEnum ? Enum.Parse(pt, (string)value) : Convert.ChangeType(value, pt, System.Globalization.CultureInfo.InvariantCulture);
				args = new object[] { value ?? (pt.IsValueType ? Activator.CreateInstance(pt) : null) };
			}
			try
			{
				return m.Invoke(m.IsStatic ? null : b, args);
			}
			catch (TargetInvocationException e)
			{
				Exception inner = e.InnerException;
				errors.Add(inner);
				Debug.Log(inner.GetType().Name + ": " + inner.Message + " (" + b.GetType().Name + "." + name + ")\n" + inner.StackTrace);
				return null;
			}
		}

		internal static void StartCoroutine(MonoBehaviour owner, IEnumerator body)
		{
			if (body == null)
				return;
			Routine r = new Routine { owner = owner, body = body };
			if (Step(r))
				routines.Add(r);
		}

		// Runs a coroutine up to its next yield; false once it has ended.
		static bool Step(Routine r)
		{
			WWW request = r.wait as WWW;
			if (request != null)
				request.Finish();
			bool more;
			try
			{
				more = r.body.MoveNext();
			}
			catch (Exception e)
			{
				errors.Add(e);
				Debug.Log(e.GetType().Name + ": " + e.Message + " (coroutine of " + r.owner.GetType().Name + ")\n" + e.StackTrace);
				more = false;
			}
			if (!more)
			{
				routines.Remove(r);
				return false;
			}
			r.wait = r.body.Current;
			if (r.wait is WaitForSeconds)
				r.until = Time.time + ((WaitForSeconds)r.wait).seconds;
			return true;
		}

		internal static void Invoke(MonoBehaviour owner, string method, float time)
		{
			if (Method(owner.GetType(), method) == null)
				Debug.Log("Trying to Invoke method: " + owner.GetType().Name + "." + method + " couldn't be called.");
			else
				timers.Add(new Timer { owner = owner, method = method, due = Time.time + time });
		}

		internal static void Destroy(Object o)
		{
			if (o && !doomed.Contains(o))
				doomed.Add(o);
		}

		static void DestroyNow(Object o, bool tell)
		{
			if (o.destroyed)
				return;
			GameObject go = o as GameObject;
			if (go == null)
			{
				Component c = (Component)o;
				if (tell && c is MonoBehaviour)
					End((MonoBehaviour)c);
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children.ToArray())
				DestroyNow(child.gameObject, tell);
			if (tell && go.live)
				foreach (MonoBehaviour b in go.Behaviours())
					End(b);
			foreach (Component c in go.components)
				c.destroyed = true;
			go.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
		}

		// A script that has woken is told it goes.
		static void End(MonoBehaviour b)
		{
			if (!b.awoken)
				return;
			if (b.gameObject.active)
				Call(b, "OnDisable", null);
			Call(b, "OnDestroy", null);
		}

		internal static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in objects)
			{
				if (!go.active || go.destroyed)
					continue;
				Component c = go.GetComponent(type);
				if (c != null)
					return c;
			}
			return null;
		}

		internal static void RequestLevel(string name) { levelToLoad = name; }

		static void LoadLevel()
		{
			string name = levelToLoad;
			levelToLoad = null;
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.keepOnLoad)
					DestroyNow(go, true);
			Application.loadedLevelName = name;
			Console.WriteLine("level loaded: " + name);
			Assets.LoadLevel(name);
		}
	}
}
