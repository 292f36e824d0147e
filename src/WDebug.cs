/*
 * Writes a message to Unity's log at the plain info level.
 */
using UnityEngine;

public class WDebug
{
	public static void WLog(string msg)
	{
		Debug.Log(msg);
	}
}
