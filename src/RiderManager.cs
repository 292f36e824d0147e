/*
 * Registers itself as instance on waking; PlayerControl.SetRideParents reparents the player under
 * this transform.
 */
using UnityEngine;

public class RiderManager : MonoBehaviour
{
	public static RiderManager instance;

	public bool IsRidering;

	void Awake()
	{
		instance = this;
	}
}
