using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The panels are the UI root's children, found by name.
/// </summary>
public class UIManager : MonoBehaviour
{
	public static UIManager instance;
	public static bool isSpecialUser = false;
	public static bool isShowGiftInPet = false;

	private List<GameObject> panels = new List<GameObject>();
	private List<GameObject> windows = new List<GameObject>();

	void Awake()
	{
		instance = this;
		for (int i = 0; i < transform.childCount; i++)
		{
			panels.Add(transform.GetChild(i).gameObject);
		}
	}

	/// <summary>
	/// Null when there is no panel of that name.
	/// </summary>
	public GameObject GetPanel(string panelName)
	{
		return panels.Find(p => p.name == panelName);
	}

	/// <summary>
	/// A window stays above the screen until hidden; depth is the panel's draw order.
	/// </summary>
	public void ShowPanel(string panelName, int depth = 0, bool isWindow = false)
	{
		GameObject panel = GetPanel(panelName);
		panel.SetActive(true);
		if (isWindow && !windows.Contains(panel))
		{
			windows.Add(panel);
		}
	}

	public void HidePanel(string panelName, bool isDestroy)
	{
		GameObject panel = GetPanel(panelName);
		panel.SetActive(false);
		windows.Remove(panel);
	}

	/// <summary>
	/// Hides every panel and shows this one.
	/// </summary>
	public void Back2MainUI(string panelName)
	{
		foreach (GameObject panel in panels)
		{
			panel.SetActive(false);
		}
		windows.Clear();
		ShowPanel(panelName);
	}

	/// <summary>
	/// Whether a panel shown as a window is open.
	/// </summary>
	public bool IsWindowPanel()
	{
		return windows.Exists(w => w.activeSelf);
	}

	public void ShowPayText(UILabel label, string text, int fontSize)
	{
		label.text = text;
		label.fontSize = fontSize;
	}

	/// <summary>
	/// A special user's pay button carries the exclamation mark.
	/// </summary>
	public void ShowPayBtn(UILabel label, string text, bool isSpecialUser)
	{
		label.text = isSpecialUser ? text + "!" : text;
	}

	/// <summary>
	/// The old model under parent goes and child is placed there; isFather turns the parent, else the child.
	/// </summary>
	public void SetModel(GameObject child, Transform parent, Vector3 pos, Vector3 scale, Vector3 euler, bool isFather = true)
	{
		while (parent.childCount > 0)
		{
			Destroy(parent.GetChild(0).gameObject);
		}
		child.transform.parent = parent;
		child.transform.localPosition = pos;
		child.transform.localScale = scale;
		if (isFather)
		{
			parent.localEulerAngles = euler;
		}
		else
		{
			child.transform.localEulerAngles = euler;
		}
		child.SetActive(true);
	}
}
