/*
 * Registers itself as Instance on waking and has no other behaviour.
 */
using UnityEngine;

public class LoginRewardPanel : MonoBehaviour
{
	public static LoginRewardPanel Instance;

	void Awake()
	{
		Instance = this;
	}
}
