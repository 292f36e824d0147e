using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as a new launch would: every static of the game and the engine stand-in back to
/// its first value (a fresh object where it was one), then the example's scene, woken and run one
/// frame. The console is the log.
/// </summary>
static class World
{
	public static StringWriter Log;

	static List<(FieldInfo field, object value)> firstValues = typeof(OpeningScene).Assembly.GetTypes()
		.Where(t => !t.ContainsGenericParameters)
		.SelectMany(t => t.IsClass && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null
			? new[] { t, typeof(ZPStudio.TSingleton<>).MakeGenericType(t) } : new[] { t })
		.SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
		.Where(f => !f.IsLiteral && !f.IsInitOnly)
		.Select(f => (f, f.GetValue(null))).ToList();

	public static void Start(Action beforeLoad = null)
	{
		foreach ((FieldInfo field, object value) in firstValues)
		{
			bool fresh = value != null && !(value is string || value is Array || value is Delegate) && value.GetType().GetConstructor(Type.EmptyTypes) != null;
			field.SetValue(null, fresh ? Activator.CreateInstance(value.GetType()) : value);
		}
		Console.SetOut(Log = new StringWriter());
		if (beforeLoad != null)
			beforeLoad();
		Scene.Load();
		Frames(1);
	}

	public static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Host.Frame(Program.FrameTime);
	}

	public static void Key(KeyCode key)
	{
		Host.PressKey(key);
		Frames(1);
	}

	public static bool Open(string panel)
	{
		return UIManager.instance.GetPanel(panel).activeSelf;
	}

	public static string[] Tips()
	{
		Transform ui = UIManager.instance.transform;
		return Enumerable.Range(0, ui.childCount).Select(ui.GetChild).Where(t => t.GetComponent<AlertItem>() != null)
			.Select(t => t.GetComponent<UILabel>().text).ToArray();
	}

	public static PetPanelManager OpenPets()
	{
		UIManager.instance.ShowPanel("PetPanel_W");
		return PetPanelManager.instance;
	}

	public static PetChooseGridItem Grid(int petId)
	{
		return PetPanelManager.instance.PetListGo.GetComponent<PetChooseGridCreator>().GetList()[petId - 1];
	}
}
