/*
 * Opens the UI root's UserProPriPanel child as a window through UIManager.
 */
using UnityEngine;

public class UserProPriPanel : MonoBehaviour
{
	public static void Show()
	{
		UIManager.instance.ShowPanel("UserProPriPanel", 0, true);
	}
}
