// Stand-in for the rest of the Unity engine that the scripts use: math types, components that hold
// what a renderer, an audio player or an animator would be given, blank Resources, in-memory
// PlayerPrefs, the platform and network state (settable; Android and no network by default), input,
// time, WWW (a real GET) and the console. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	[Serializable]
	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }

		public static Vector3 one { get { return new Vector3(1, 1, 1); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
	}

	[Serializable]
	public struct Vector4
	{
		public float x, y, z, w;

		public Vector4(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
	}

	[Serializable]
	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }

		/// <summary>
		/// Unity's order: z, then x, then y, in degrees.
		/// </summary>
		public static Quaternion Euler(float x, float y, float z)
		{
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}

		private static Quaternion Axis(float ax, float ay, float az, float degrees)
		{
			double half = degrees * Math.PI / 360;
			float s = (float)Math.Sin(half);
			return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
		}

		public static Quaternion Inverse(Quaternion q) { return new Quaternion(-q.x, -q.y, -q.z, q.w); }

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
				a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}
	}

	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class Material : Object
	{
		public Texture mainTexture;
	}

	public class Renderer : Component
	{
		public Material material;
		public int lightmapIndex = -1;
		public Vector4 lightmapScaleOffset;
	}

	public class AudioClip : Object { }

	public class AudioSource : Component
	{
		public float volume = 1f;
		public AudioClip clip;

		public bool isPlaying { get; private set; }

		/// <summary>
		/// Play only sets the flag, so isPlaying stays true until Stop, with or without a clip; in
		/// Unity it also turns false when the clip ends.
		/// </summary>
		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class Animation : Component
	{
		/// <summary>
		/// Always reports success, where Unity returns false when the named animation cannot be
		/// played.
		/// </summary>
		public bool Play(string animation) { return true; }
	}

	/// <summary>
	/// There are no asset files: each path loads one blank placeholder of the asked type, named after
	/// the path's last part; a GameObject is an inactive blank model with a Renderer and an Animation.
	/// </summary>
	public static class Resources
	{
		private static Dictionary<string, Object> loaded = new Dictionary<string, Object>();

		public static Object Load(string path, Type systemTypeInstance)
		{
			Object asset;
			if (!loaded.TryGetValue(path, out asset))
			{
				string name = path.Substring(path.LastIndexOf('/') + 1);
				if (systemTypeInstance == typeof(GameObject))
				{
					GameObject model = new GameObject(name, false);
					model.active = false;
					model.AddComponent<Renderer>();
					model.AddComponent<Animation>();
					asset = model;
				}
				else
				{
					asset = (Object)Activator.CreateInstance(systemTypeInstance);
					asset.name = name;
				}
				// The cache is keyed by path alone, so a later Load of the same path with another
				// type returns the first placeholder.
				loaded[path] = asset;
			}
			return asset;
		}
	}

	public static class PlayerPrefs
	{
		private static Dictionary<string, object> prefs = new Dictionary<string, object>();

		private static T Get<T>(string key, T defaultValue)
		{
			object value;
			return prefs.TryGetValue(key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt(string key, int defaultValue = 0) { return Get(key, defaultValue); }

		public static void SetInt(string key, int value) { prefs[key] = value; }

		public static float GetFloat(string key, float defaultValue = 0f) { return Get(key, defaultValue); }

		public static void SetFloat(string key, float value) { prefs[key] = value; }

		public static string GetString(string key, string defaultValue = "") { return Get(key, defaultValue); }

		public static void SetString(string key, string value) { prefs[key] = value; }

		public static bool HasKey(string key) { return prefs.ContainsKey(key); }
	}

	public enum RuntimePlatform { WindowsPlayer, IPhonePlayer, Android }

	public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.Android;
		public static NetworkReachability internetReachability = NetworkReachability.NotReachable;
	}

	public enum KeyCode { Escape, Q }

	public static class Input
	{
		public static bool GetKeyDown(KeyCode key) { return Host.keys.Contains(key); }
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime;
		public static float time;
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Random
	{
		private static System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }
	}

	/// <summary>
	/// A real GET through HttpClient; a coroutine that yields it resumes once it is done.
	/// </summary>
	public class WWW
	{
		private Task<string> request;

		/// <summary>
		/// postData is ignored and the request is always a GET, where Unity's WWW sends a POST when
		/// post data is given.
		/// </summary>
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			request = Task.Run(async () =>
			{
				using (HttpClient client = new HttpClient())
				{
					foreach (KeyValuePair<string, string> header in headers ?? new Dictionary<string, string>())
						client.DefaultRequestHeaders.TryAddWithoutValidation(header.Key, header.Value);
					return await client.GetStringAsync(url);
				}
			});
		}

		public bool isDone { get { return request.IsCompleted; } }

		public string text { get { return request.IsCompletedSuccessfully ? request.Result : null; } }

		public string error { get { return request.IsFaulted ? request.Exception.GetBaseException().Message : null; } }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }

		public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }

		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
	}

	public class HeaderAttribute : Attribute
	{
		public HeaderAttribute(string header) { }
	}

	public class HideInInspectorAttribute : Attribute { }
}

namespace UnityEngine.Events
{
	public delegate void UnityAction();
}
