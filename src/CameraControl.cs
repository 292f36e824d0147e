/*
 * Registers itself as self on waking and stores the object that SetTarget passes.
 */
using UnityEngine;

public class CameraControl : MonoBehaviour
{
	public static CameraControl self;

	public GameObject target;

	void Awake()
	{
		self = this;
	}

	public void SetTarget(GameObject go)
	{
		target = go;
	}
}
