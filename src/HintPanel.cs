/*
 * Opens the UI root's HintPanel child as a window through UIManager.
 */
using UnityEngine;

public class HintPanel : MonoBehaviour
{
	public static void Show()
	{
		UIManager.instance.ShowPanel("HintPanel", 0, true);
	}
}
