// Plain stand-in for the game engine (UnityEngine), written for this project: time, input, screen, saved settings,
// the device id, the log, the network (WWW through HttpClient) and calls to the phone's Java side (printed).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		public static Vector3 acceleration { get; internal set; }
		public static bool GetKeyDown(KeyCode key) { return pressed.Contains(key); }
	}

	// A phone held upright.
	public static class Screen
	{
		/// <summary>
		/// Fixed at 480 by 800 in this stub, whereas Unity reports the device's current screen
		/// resolution.
		/// </summary>
		public static int width { get { return 480; } }
		public static int height { get { return 800; } }
		public static int sleepTimeout { get; set; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class GUI
	{
		/// <summary>
		/// Always false in this stub and draws nothing, unlike Unity, which returns true in the
		/// frame the button is clicked.
		/// </summary>
		public static bool Button(Rect position, string text) { return false; }
	}

	// Kept in a file of the data folder on Save, as on a phone.
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;

		static string file { get { return Path.Combine(Application.persistentDataPath, "playerprefs.txt"); } }

		static Dictionary<string, string> Values()
		{
			if (values == null)
			{
				values = new Dictionary<string, string>();
				if (File.Exists(file))
					foreach (string line in File.ReadAllLines(file))
					{
						int tab = line.IndexOf('\t');
						values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
					}
			}
			return values;
		}

		internal static void Reset() { values = null; }

		public static bool HasKey(string key) { return Values().ContainsKey(key); }
		public static int GetInt(string key) { string v; return Values().TryGetValue(key, out v) && int.TryParse(v, out int n) ? n : 0; }
		public static string GetString(string key) { string v; return Values().TryGetValue(key, out v) ? v : ""; }
		public static void SetInt(string key, int value) { Values()[key] = value.ToString(); }
		public static void SetString(string key, string value) { Values()[key] = value ?? ""; }
		public static void DeleteKey(string key) { Values().Remove(key); }
		public static void Save()
		{
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, string> pair in Values())
				lines.Add(Uri.EscapeDataString(pair.Key) + "\t" + Uri.EscapeDataString(pair.Value));
			File.WriteAllLines(file, lines);
		}
	}

	public static class SystemInfo
	{
		static string id;
		internal static void Reset() { id = null; }

		// Made once and kept in the data folder.
		public static string deviceUniqueIdentifier
		{
			get
			{
				if (id == null)
				{
					string file = Path.Combine(Application.persistentDataPath, "device_id");
					if (!File.Exists(file))
						File.WriteAllText(file, Guid.NewGuid().ToString("N"));
					id = File.ReadAllText(file).Trim();
				}
				return id;
			}
		}
	}

	public class WaitForSeconds
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	// An HTTP request to the server that the setting GAME_BASE_URL names (scheme and host replaced, path and query kept);
	// without it no request leaves the machine and each ends in an error at once.
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };
		readonly System.Threading.Tasks.Task<HttpResponseMessage> request;
		string body, failure;
		bool finished;

		public WWW(string url) : this(url, null) { }
		public WWW(string url, byte[] postData)
		{
			string server = Environment.GetEnvironmentVariable("GAME_BASE_URL");
			if (string.IsNullOrEmpty(server))
			{
				Console.WriteLine("www: " + url + ": no network");
				body = "";
				failure = "Could not resolve host";
				finished = true;
				return;
			}
			string target = server.TrimEnd('/') + new Uri(url).PathAndQuery;
			Console.WriteLine("www: " + (postData == null ? "GET " : "POST ") + target);
			if (postData == null)
				request = client.GetAsync(target);
			else
			{
				ByteArrayContent content = new ByteArrayContent(postData);
				content.Headers.ContentType = new System.Net.Http.Headers.MediaTypeHeaderValue("application/x-www-form-urlencoded");
				request = client.PostAsync(target, content);
			}
		}

		public bool isDone { get { return finished || request.IsCompleted; } }
		public string text { get { Finish(); return body; } }
		public string error { get { Finish(); return failure; } }

		internal void Finish()
		{
			if (finished)
				return;
			finished = true;
			try
			{
				HttpResponseMessage response = request.GetAwaiter().GetResult();
				body = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
				if (!response.IsSuccessStatusCode)
					failure = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				body = "";
				failure = e.Message;
			}
		}
	}

	// The phone's Java side is not here: each call is printed and answers the default value, or a new such object.
	public class AndroidJavaObject
	{
		readonly string className;
		public AndroidJavaObject(string className) { this.className = className; }

		public override string ToString() { return className; }

		object Answer(Type type, string member, object[] args)
		{
			Console.WriteLine("android: " + className + "." + member + "(" + string.Join(", ", args) + ")");
			if (typeof(AndroidJavaObject).IsAssignableFrom(type))
				return new AndroidJavaObject(className + "." + member);
			return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
		}

		public void Call(string methodName, params object[] args) { Answer(typeof(void), methodName, args); }
		public void CallStatic(string methodName, params object[] args) { Answer(typeof(void), methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return (T)Answer(typeof(T), methodName, args); }
		public T GetStatic<T>(string fieldName) { return (T)Answer(typeof(T), fieldName, new object[0]); }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
