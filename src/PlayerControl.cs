using UnityEngine;

public class PlayerControl : MonoBehaviour
{
	public static PlayerControl self;

	public float RealHP = 100;
	public bool isUseHammer;

	void Awake()
	{
		self = this;
	}

	/// <summary>
	/// While riding, the player sits on the mount.
	/// </summary>
	public void SetRideParents()
	{
		transform.parent = RiderManager.instance.transform;
	}
}
