// Engine stand-in: Application, Time, Screen, Cursor, Debug, PlayerPrefs, Resources, ScriptableObject,
// SceneManager and Input (fed by the host program's commands).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
		WebGLPlayer = 17, WSAPlayerX86 = 18, WSAPlayerX64 = 19
	}
	public enum NetworkReachability { NotReachable = 0, ReachableViaLocalAreaNetwork = 2 }

	public static class Application
	{
		/// <summary>
		/// Unlike Unity, which reports the platform the player actually runs on, this stub always
		/// reports WindowsEditor, and isEditor below is always true.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.WindowsEditor; } }
		public static bool isEditor { get { return true; } }
		/// <summary>
		/// Gives the process's current working directory with forward slashes, not the Unity
		/// project's Assets folder or the player's data folder.
		/// </summary>
		public static string dataPath { get { return Directory.GetCurrentDirectory().Replace('\\', '/'); } }
		public static string streamingAssetsPath { get { return dataPath + "/StreamingAssets"; } }
		public static string persistentDataPath
		{
			get
			{
				string p = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH");
				if (string.IsNullOrEmpty(p)) p = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "planner");
				Directory.CreateDirectory(p);
				return p.Replace('\\', '/');
			}
		}
		/// <summary>
		/// Always reports a local-network connection, whereas Unity reflects the device's real
		/// network state.
		/// </summary>
		public static NetworkReachability internetReachability { get { return NetworkReachability.ReachableViaLocalAreaNetwork; } }
		public static int targetFrameRate { get; set; } = -1;
		public static string loadedLevelName { get { return SceneManager.GetActiveScene().name; } }
		public static void Quit() { Debug.Log("[Application.Quit]"); Player.Quit(); }
		/// <summary>
		/// Only writes the URL to the console. Unity would open it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
		public static void ExternalEval(string script) { Console.WriteLine("[ExternalEval] " + script); }
		public static void ExternalCall(string functionName, params object[] args) { Console.WriteLine("[ExternalCall] " + functionName + "(" + string.Join(", ", args) + ")"); }
		public static void LoadLevel(int index) { SceneManager.LoadScene(index); }
		public static void LoadLevel(string name) { SceneManager.LoadScene(name); }
	}

	public static class Time
	{
		static float s_Time, s_DeltaTime = 1f / 30f;
		static int s_FrameCount;
		public static float time { get { return s_Time; } }
		public static float unscaledTime { get { return s_Time; } }
		public static float deltaTime { get { return s_DeltaTime * timeScale; } }
		/// <summary>
		/// Both this and unscaledTime return the same game clock as time, not wall-clock seconds as
		/// in Unity. WaitForSecondsRealtime therefore counts frame deltas.
		/// </summary>
		public static float realtimeSinceStartup { get { return s_Time; } }
		public static int frameCount { get { return s_FrameCount; } }
		public static float timeScale { get; set; } = 1f;
		/// <summary>
		/// Adds dt to the clock without multiplying by timeScale, so time keeps running at
		/// timeScale 0. In Unity, Time.time is scaled; here only deltaTime is.
		/// </summary>
		internal static void Internal_BeginFrame(float dt) { s_DeltaTime = dt; s_Time += dt; s_FrameCount++; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static float dpi { get { return 96f; } }
		public static bool fullScreen { get; set; }
		public static int sleepTimeout { get; set; }
	}

	public static class Cursor
	{
		public static bool visible { get; set; } = true;
	}

	public static class Debug
	{
		static void Write(string prefix, object message) { Console.Out.WriteLine(prefix + (message == null ? "Null" : message.ToString())); Console.Out.Flush(); }
		public static void Log(object message) { Write("", message); }
		public static void LogWarning(object message) { Write("Warning: ", message); }
		public static void LogError(object message) { Write("Error: ", message); }
		public static void LogException(Exception exception) { Write("Exception: ", exception.GetType().Name + ": " + exception.Message + "\n" + exception.StackTrace); }
		/// <summary>
		/// Every DrawRay overload is empty and draws nothing, unlike Unity's Scene-view line.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration, bool depthTest) { }
	}

	// Kept as "key<TAB>type<TAB>value" lines in a file under persistentDataPath.
	public static class PlayerPrefs
	{
		static Dictionary<string, object> s_Values;
		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
		static Dictionary<string, object> Values
		{
			get
			{
				if (s_Values != null) return s_Values;
				s_Values = new Dictionary<string, object>();
				if (File.Exists(FilePath))
					foreach (string line in File.ReadAllLines(FilePath))
					{
						string[] p = line.Split('\t');
						if (p.Length < 3) continue;
						string v = Encoding.UTF8.GetString(Convert.FromBase64String(p[2]));
						s_Values[Encoding.UTF8.GetString(Convert.FromBase64String(p[0]))] = p[1] == "i" ? (object)int.Parse(v, CultureInfo.InvariantCulture) : p[1] == "f" ? (object)float.Parse(v, CultureInfo.InvariantCulture) : v;
					}
				return s_Values;
			}
		}
		static string B64(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(s)); }
		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (var kv in Values)
			{
				string type = kv.Value is int ? "i" : kv.Value is float ? "f" : "s";
				string v = kv.Value is float ? ((float)kv.Value).ToString("R", CultureInfo.InvariantCulture) : Convert.ToString(kv.Value, CultureInfo.InvariantCulture);
				sb.Append(B64(kv.Key)).Append('\t').Append(type).Append('\t').Append(B64(v)).Append('\n');
			}
			File.WriteAllText(FilePath, sb.ToString());
		}
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		/// <summary>
		/// Unlike Unity, which writes preferences on quit or on an explicit Save, each setter and
		/// delete here rewrites the whole file at once.
		/// </summary>
		public static void SetInt(string key, int value) { Values[key] = value; Save(); }
		public static void SetString(string key, string value) { Values[key] = value ?? ""; Save(); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { object v; return Values.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { object v; return Values.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
	}

	public class ScriptableObject : Object
	{
		public static ScriptableObject CreateInstance(Type type) { ScriptableObject o = (ScriptableObject)Activator.CreateInstance(type, true); Serialization.FillNulls(o); return o; }
		public static T CreateInstance<T>() where T : ScriptableObject { return (T)CreateInstance(typeof(T)); }
	}

	public class TextAsset : Object
	{
	}

	// Prefabs and assets that the host registers; any other texture, material, font or sprite is a blank placeholder.
	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);
		static readonly Dictionary<string, Object> s_Placeholders = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

		/// <summary>Host API: registers what Resources.Load(path) returns.</summary>
		public static void Register(string path, Object asset)
		{
			if (asset is GameObject) Player.MakeAsset((GameObject)asset);
			s_Assets[path] = asset;
		}

		public static Object Load(string path) { return Load(path, null); }
		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			Object o;
			// A path that was never registered still yields a blank placeholder for asset types,
			// while Unity returns null for a missing resource. GameObject and Component lookups do
			// give null, as in Unity.
			if (s_Assets.TryGetValue(path, out o) && o) return systemTypeInstance == null || systemTypeInstance.IsInstanceOfType(o) ? o : null;
			Type type = systemTypeInstance;
			if (type == null || type == typeof(Object) || type == typeof(Texture)) type = typeof(Texture2D);
			if (typeof(GameObject).IsAssignableFrom(type) || typeof(Component).IsAssignableFrom(type)) return null;
			string key = type.FullName + ":" + path;
			if (s_Placeholders.TryGetValue(key, out o) && o) return o;
			o = Placeholders.Create(type, path);
			if (o != null) s_Placeholders[key] = o;
			return o;
		}
		/// <summary>
		/// Returns an operation that is already complete and unloads nothing.
		/// </summary>
		public static AsyncOperation UnloadUnusedAssets() { AsyncOperation op = new AsyncOperation(); op.Internal_Complete(); return op; }
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single = 0 }

	public struct Scene
	{
		readonly int m_Handle;
		readonly string m_Name;
		internal Scene(int handle, string name) { m_Handle = handle; m_Name = name; }
		public string name { get { return m_Name; } }
		public override bool Equals(object o) { return o is Scene && ((Scene)o).m_Handle == m_Handle; }
		public override int GetHashCode() { return m_Handle; }
	}

	public static class SceneManager
	{
		public static event Action<Scene, LoadSceneMode> sceneLoaded;
		public static Scene GetActiveScene() { return Player.ActiveScene; }
		public static void LoadScene(int sceneBuildIndex) { Player.RequestLoad(sceneBuildIndex, null, false); }
		public static void LoadScene(string sceneName) { Player.RequestLoad(-1, sceneName, false); }
		public static AsyncOperation LoadSceneAsync(int sceneBuildIndex) { return Player.RequestLoad(sceneBuildIndex, null, true); }
		public static AsyncOperation LoadSceneAsync(string sceneName) { return Player.RequestLoad(-1, sceneName, true); }
		internal static void Internal_SceneLoaded(Scene s, LoadSceneMode mode) { Action<Scene, LoadSceneMode> h = sceneLoaded; if (h != null) h(s, mode); }
	}
}
