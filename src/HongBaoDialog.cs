/*
 * Registers itself as Instance on waking; it holds no other state.
 */
using UnityEngine;

public class HongBaoDialog : MonoBehaviour
{
	public static HongBaoDialog Instance;

	void Awake()
	{
		Instance = this;
	}
}
