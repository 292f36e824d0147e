/*
 * Only holds the object assigned to xiongEr; it has no behaviour.
 */
using UnityEngine;

public class GameCompleteTrigger : MonoBehaviour
{
	public GameObject xiongEr;
}
