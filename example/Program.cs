using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's part of Unity: loads the scene, runs frames and reads typed lines from standard input:
/// `key Escape`, `wait 2` (seconds of game), or a tap `Type.Method args` (a public method of that
/// script in the scene, or a static one of a script or of PlayerVideoManager). After each line it runs
/// a frame and prints what the screen shows that changed. It ends with the input or when the game quits.
/// </summary>
public static class Program
{
	public const float FrameTime = 0.1f;

	static Dictionary<string, string> shown = new Dictionary<string, string>();
	static Dictionary<UILabel, int> tipNumbers = new Dictionary<UILabel, int>();

	public static void Main()
	{
		Scene.Load();
		Host.Frame(FrameTime);
		Show();
		string line;
		while (!Host.quit && (line = Console.ReadLine()) != null)
		{
			if (line.Trim().Length == 0)
				continue;
			Console.WriteLine("> " + line);
			Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
			Show();
		}
		if (Host.quit)
			Console.WriteLine("game quit");
	}

	static void Run(string[] words)
	{
		try
		{
			if (words[0] == "key")
				Host.PressKey(Enum.Parse<KeyCode>(words[1]));
			else if (words[0] == "wait")
			{
				for (float t = FrameTime; t < float.Parse(words[1], CultureInfo.InvariantCulture); t += FrameTime)
					Host.Frame(FrameTime);
			}
			else
				Tap(words[0], words.Skip(1).ToArray());
		}
		catch (Exception e)
		{
			Console.WriteLine("error: " + (e.InnerException ?? e).Message);
		}
		Host.Frame(FrameTime);
	}

	static void Tap(string name, string[] args)
	{
		int dot = name.LastIndexOf('.');
		Type type = typeof(OpeningScene).Assembly.GetType(name.Substring(0, dot));
		bool staticAllowed = type != null && (type.IsSubclassOf(typeof(MonoBehaviour)) || type == typeof(PlayerVideoManager));
		MethodInfo method = type == null ? null : type.GetMethods().FirstOrDefault(m => m.Name == name.Substring(dot + 1)
			&& m.GetParameters().Length >= args.Length && (m.IsStatic ? staticAllowed : type.IsSubclassOf(typeof(Component))));
		object target = method == null || method.IsStatic ? null : UnityEngine.Object.FindObjectOfType(type);
		if (method == null || !method.IsStatic && target == null)
		{
			Console.WriteLine("nothing to tap: " + name);
			return;
		}
		object[] values = method.GetParameters().Select((p, i) => i < args.Length ? Parse(args[i], p.ParameterType)
			: p.HasDefaultValue ? p.DefaultValue : null).ToArray();
		object result = method.Invoke(target, values);
		if (method.ReturnType != typeof(void))
			Console.WriteLine("= " + Describe(result));
	}

	static object Parse(string text, Type type)
	{
		return type.IsEnum ? Enum.Parse(type, text) : Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	static string Describe(object value)
	{
		if (value is UnityEngine.Object)
			return ((UnityEngine.Object)value).name;
		if (value is IEnumerable && !(value is string))
			return string.Join(", ", ((IEnumerable)value).Cast<object>().Select(Describe));
		return value is HeroData ? "role " + ((HeroData)value).roleId : Convert.ToString(value);
	}

	/// <summary>
	/// Prints the open panels, the music volume, and each visible label and sprite that changed,
	/// appeared or went; a tip is a label of an AlertItem.
	/// </summary>
	static void Show()
	{
		Dictionary<string, string> now = new Dictionary<string, string>();
		Transform ui = GameObject.Find("UI Root").transform;
		now["panels"] = string.Join(", ", Enumerable.Range(0, ui.childCount).Select(ui.GetChild)
			.Where(t => t.gameObject.activeSelf && t.GetComponent<AlertItem>() == null).Select(t => t.name));
		now["music volume"] = MusicManager.self.GetComponent<AudioSource>().volume.ToString(CultureInfo.InvariantCulture);
		Collect(ui, "", now);
		Collect(GameObject.Find("Level").transform, "", now);
		foreach (KeyValuePair<string, string> item in now)
		{
			string old;
			if (!shown.TryGetValue(item.Key, out old) || old != item.Value)
				Console.WriteLine(item.Key + ": " + item.Value);
		}
		foreach (string gone in shown.Keys.Except(now.Keys))
			Console.WriteLine(gone + ": (gone)");
		shown = now;
	}

	static void Collect(Transform t, string path, Dictionary<string, string> now)
	{
		for (int i = 0; i < t.childCount; i++)
		{
			Transform child = t.GetChild(i);
			if (!child.gameObject.activeSelf)
				continue;
			string at = path + child.name;
			UILabel label = child.GetComponent<UILabel>();
			UISprite sprite = child.GetComponent<UISprite>();
			if (child.GetComponent<AlertItem>() != null)
			{
				if (!tipNumbers.ContainsKey(label))
					tipNumbers[label] = tipNumbers.Count + 1;
				now["tip " + tipNumbers[label]] = label.text;
			}
			else if (label != null)
				now[at] = label.text;
			else if (sprite != null)
				now[at] = "[" + sprite.spriteName + "]";
			Collect(child, at + "/", now);
		}
	}
}
