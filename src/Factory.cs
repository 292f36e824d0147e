/*
 * Lazily created singleton that hosts coroutines, used here to destroy an object after a delay.
 */
using UnityEngine;
using System.Collections;

public class Factory : MonoBehaviour {

	private static Factory self;
	public static Factory Self {
		get {
			// The first access creates a GameObject named Factory to carry the component.
			if (self == null) {
				GameObject go=new GameObject("Factory");
				self=go.AddComponent<Factory>();
			}
			return self;
		}
	}

	public void DestroyDelay(GameObject go,float delay)
	{
		StartCoroutine(ExeDestroyDelay(go,delay));
	}

	IEnumerator ExeDestroyDelay(GameObject go,float delay)
	{
		yield return new WaitForSeconds(delay);
		Destroy(go);
	}
}
