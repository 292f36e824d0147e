/*
 * Registers itself as self on waking and holds the attack button's sprite.
 */
using UnityEngine;

public class PlayPanel : MonoBehaviour
{
	public static PlayPanel self;

	[Header("攻击按钮图标")]
	public UISprite AttackImage;

	void Awake()
	{
		self = this;
	}
}
