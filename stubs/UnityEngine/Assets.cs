// Plain stand-in for the game engine (UnityEngine), written for this project: prefabs and levels read from the assets
// list Resources/assets.txt, Instantiate, Resources and Application.
//
// The list: a line "prefab <path>" or "level <name>" starts an entry; the indented lines below it are its objects,
// one a line, nested by indentation. An object line is "<name>[#tag]", then the component types on it, each followed
// by the fields it sets: "field=value", where the value is a path to another object of the tree ("." its root, "a/b"
// below the root), "[n]" (n empty slots, filled at run time), "[v,w]" (an array), or a number.
// Public fields of type GameObject or of an engine, UI or sprite component type that the list leaves unset get a
// blank placeholder child object named after the field; the game's own script types never do.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Resources
	{
		public static Object Load(string path) { return Assets.Template("prefab " + path); }
		/// <summary>
		/// Does nothing in this stub, while the engine frees the assets that nothing references any
		/// more.
		/// </summary>
		public static void UnloadUnusedAssets() { }
	}

	public static class Application
	{
		public static string loadedLevelName { get; internal set; }
		public static SystemLanguage systemLanguage
		{
			// The language comes from the setting GAME_LANGUAGE. Exactly "Korean" gives Korean,
			// and anything else, including no setting, gives English. The engine instead reports
			// the device's own language.
			get { return Environment.GetEnvironmentVariable("GAME_LANGUAGE") == "Korean" ? SystemLanguage.Korean : SystemLanguage.English; }
		}
		public static string persistentDataPath
		{
			get
			{
				// The folder comes from the setting GAME_DATA_DIR, or else a data folder under the
				// working directory, and each read creates it if it is absent. The engine gives a
				// fixed per-platform folder instead.
				string dir = Environment.GetEnvironmentVariable("GAME_DATA_DIR");
				dir = string.IsNullOrEmpty(dir) ? Path.Combine(Environment.CurrentDirectory, "data") : dir;
				Directory.CreateDirectory(dir);
				return dir;
			}
		}
		public static void LoadLevel(string name) { Engine.RequestLevel(name); }
		/// <summary>
		/// Only prints the address, while the engine opens it in the device's browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("open url: " + url); }
		public static void Quit()
		{
			PlayerPrefs.Save();
			Console.WriteLine("quit");
			// Only raises a flag for the code that drives Engine.Frame, while the engine would end
			// the player.
			Engine.quitRequested = true;
		}
	}

	static class Assets
	{
		static readonly HashSet<string> libraryTypes = new HashSet<string> { "UILabel", "UISprite", "UISlicedSprite", "UISlider", "UICheckbox", "PackedSprite", "Sprite" };
		static Dictionary<string, List<GameObject>> entries;

		internal static GameObject Template(string key)
		{
			if (entries == null)
				Read();
			List<GameObject> roots;
			return entries.TryGetValue(key, out roots) ? roots[0] : null;
		}

		internal static void LoadLevel(string name)
		{
			if (entries == null)
				Read();
			List<GameObject> roots;
			if (!entries.TryGetValue("level " + name, out roots))
				throw new ArgumentException("no level " + name + " in Resources/assets.txt");
			foreach (GameObject root in roots)
				Instantiate(root, true);
		}

		internal static GameObject RootOf(Object o) { return o is Component ? ((Component)o).gameObject : (GameObject)o; }

		// Copies an object with its children and components, points the copied fields at the copies, then wakes it.
		internal static Object Instantiate(Object original, bool sameName)
		{
			GameObject source = RootOf(original);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject copy = Copy(source, map);
			copy.name = sameName ? source.name : source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component && !(pair.Key is Transform))
					CopyFields((Component)pair.Key, (Component)pair.Value, map);
			List<GameObject> made = new List<GameObject>();
			Collect(copy, made);
			foreach (GameObject go in made)
				Engine.Register(go);
			foreach (GameObject go in made)
				if (go.active)
					foreach (MonoBehaviour b in go.Behaviours())
						if (!b.awoken)
							Engine.Awake(b);
			return map[original];
		}

		static GameObject Copy(GameObject source, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name, false);
			go.tag = source.tag;
			go.activeSelf = source.activeSelf;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localScale = source.transform.localScale;
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components)
				if (!(c is Transform))
					map[c] = go.Attach((Component)Activator.CreateInstance(c.GetType(), true));
			foreach (Transform child in source.transform.children)
				Copy(child.gameObject, map).transform.parent = go.transform;
			return go;
		}

		static void Collect(GameObject go, List<GameObject> into)
		{
			into.Add(go);
			foreach (Transform child in go.transform.children)
				Collect(child.gameObject, into);
		}

		// Scripts keep their public fields, as the engine keeps what the inspector set; engine parts keep all their state.
		static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
		{
			bool script = from is MonoBehaviour;
			for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
			{
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					// For scripts, every non-public field is skipped, including those the engine
					// serializes, and every public field is copied whatever its type. The engine
					// copies only serialized fields. Delegates are never copied.
					if ((script && !f.IsPublic) || typeof(Delegate).IsAssignableFrom(f.FieldType))
						continue;
					f.SetValue(to, Remap(f.GetValue(from), map));
				}
			}
		}

		static object Remap(object value, Dictionary<Object, Object> map)
		{
			Object o = value as Object;
			Object mapped;
			if (o != null && map.TryGetValue(o, out mapped))
				return mapped;
			Array array = value as Array;
			if (array == null || array.Rank != 1)
				return value;
			Array copy = (Array)array.Clone();
			for (int i = 0; i < copy.Length; i++)
				copy.SetValue(Remap(copy.GetValue(i), map), i);
			return copy;
		}

		static void Read()
		{
			entries = new Dictionary<string, List<GameObject>>();
			try
			{
				ReadEntries();
			}
			catch
			{
				entries = null;
				throw;
			}
		}

		static void ReadEntries()
		{
			string file = Path.Combine(AppContext.BaseDirectory, "Resources", "assets.txt");
			List<KeyValuePair<Component, string[]>> fields = new List<KeyValuePair<Component, string[]>>();
			List<GameObject> roots = null;
			List<KeyValuePair<int, GameObject>> stack = new List<KeyValuePair<int, GameObject>>();
			foreach (string raw in File.ReadAllLines(file))
			{
				string line = raw.TrimEnd();
				string body = line.TrimStart();
				if (body.Length == 0 || body.StartsWith("#"))
					continue;
				int indent = line.Length - body.Length;
				if (indent == 0)
				{
					roots = new List<GameObject>();
					entries[body] = roots;
					stack.Clear();
					continue;
				}
				while (stack.Count > 0 && stack[stack.Count - 1].Key >= indent)
					stack.RemoveAt(stack.Count - 1);
				GameObject go = ParseObject(body, fields);
				if (stack.Count == 0)
					roots.Add(go);
				else
					go.transform.parent = stack[stack.Count - 1].Value.transform;
				stack.Add(new KeyValuePair<int, GameObject>(indent, go));
			}
			List<Component> all = new List<Component>();
			foreach (List<GameObject> list in entries.Values)
				foreach (GameObject root in list)
					Components(root, all);
			HashSet<Tuple<Component, string>> named = new HashSet<Tuple<Component, string>>();
			foreach (KeyValuePair<Component, string[]> f in fields)
			{
				SetField(f.Key, f.Value[0], f.Value[1]);
				named.Add(Key(f.Key, f.Value[0]));
			}
			foreach (Component c in all)
				FillPlaceholders(c, named);
		}

		static void Components(GameObject go, List<Component> into)
		{
			into.AddRange(go.components);
			foreach (Transform child in go.transform.children)
				Components(child.gameObject, into);
		}

		static GameObject ParseObject(string body, List<KeyValuePair<Component, string[]>> fields)
		{
			string[] tokens = body.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string name = tokens[0];
			string tag = "Untagged";
			int hash = name.IndexOf('#');
			if (hash > 0)
			{
				tag = name.Substring(hash + 1);
				name = name.Substring(0, hash);
			}
			GameObject go = new GameObject(name, false);
			go.tag = tag;
			Component last = null;
			for (int i = 1; i < tokens.Length; i++)
			{
				int eq = tokens[i].IndexOf('=');
				if (eq < 0)
				{
					Type type = typeof(Engine).Assembly.GetType(tokens[i]) ?? typeof(Engine).Assembly.GetType("UnityEngine." + tokens[i]);
					if (type == null)
						throw new ArgumentException("assets.txt: no type " + tokens[i]);
					last = type == typeof(Transform) ? go.transform : go.Attach((Component)Activator.CreateInstance(type, true));
				}
				else
					fields.Add(new KeyValuePair<Component, string[]>(last ?? go.transform, new[] { tokens[i].Substring(0, eq), tokens[i].Substring(eq + 1) }));
			}
			return go;
		}

		static void SetField(Component c, string field, string text)
		{
			FieldInfo f = c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			PropertyInfo p = f == null ? c.GetType().GetProperty(field) : null;
			if (f == null && p == null)
				throw new ArgumentException("assets.txt: no field " + c.GetType().Name + "." + field);
			Type type = f != null ? f.FieldType : p.PropertyType;
			object value = Value(c, type, text);
			if (f != null)
				f.SetValue(c, value);
			else
				p.SetValue(c, value);
		}

		static object Value(Component c, Type type, string text)
		{
			if (type.IsArray)
			{
				string inner = text.Substring(1, text.Length - 2);
				int slots;
				if (int.TryParse(inner, out slots))
					return Array.CreateInstance(type.GetElementType(), slots);
				string[] parts = inner.Split(',');
				Array array = Array.CreateInstance(type.GetElementType(), parts.Length);
				for (int i = 0; i < parts.Length; i++)
					array.SetValue(Value(c, type.GetElementType(), parts[i]), i);
				return array;
			}
			if (typeof(Object).IsAssignableFrom(type))
			{
				GameObject target = Resolve(c.transform, text);
				if (target == null)
					throw new ArgumentException("assets.txt: no object " + text + " for " + c.gameObject.name);
				Object value = type == typeof(GameObject) ? target : (Object)target.GetComponent(type);
				if (value == null)
					throw new ArgumentException("assets.txt: no " + type.Name + " on " + text + " for " + c.gameObject.name);
				return value;
			}
			return Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
		}

		static GameObject Resolve(Transform from, string path)
		{
			Transform root = from.root;
			if (path == ".")
				return root.gameObject;
			Transform t = root.Find(path);
			return t == null ? null : t.gameObject;
		}

		static Tuple<Component, string> Key(Component c, string field) { return Tuple.Create(c, field); }

		static bool Library(Type type)
		{
			return type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && (type.Namespace == "UnityEngine" || libraryTypes.Contains(type.Name)));
		}

		// Missing art is a blank placeholder: each unset public field of an engine, UI or sprite type gets one.
		static void FillPlaceholders(Component c, HashSet<Tuple<Component, string>> named)
		{
			if (!(c is MonoBehaviour))
				return;
			foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (named.Contains(Key(c, f.Name)))
					continue;
				Type type = f.FieldType;
				if (type.IsArray && Library(type.GetElementType()))
				{
					Array array = (Array)f.GetValue(c) ?? Array.CreateInstance(type.GetElementType(), 0);
					for (int i = 0; i < array.Length; i++)
						if (array.GetValue(i) == null)
							array.SetValue(Placeholder(c, f.Name + i, type.GetElementType()), i);
					f.SetValue(c, array);
				}
				else if (Library(type) && f.GetValue(c) == null)
					f.SetValue(c, Placeholder(c, f.Name, type));
			}
		}

		static Object Placeholder(Component holder, string name, Type type)
		{
			GameObject go = new GameObject(name, false);
			go.transform.parent = holder.transform;
			if (type == typeof(GameObject))
				return go;
			return type == typeof(Transform) ? go.transform : go.Attach((Component)Activator.CreateInstance(type, true));
		}
	}
}
