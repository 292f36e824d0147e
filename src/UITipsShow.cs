using UnityEngine;

public class UITipsShow : MonoBehaviour
{
	public static UITipsShow self;

	void Awake()
	{
		self = this;
	}

	/// <summary>
	/// Shows the tip as an AlertItem label that rises, fades and goes by itself.
	/// </summary>
	public void showAlertTip(string tip)
	{
		GameObject go = new GameObject("AlertTip");
		go.transform.parent = transform;
		go.AddComponent<UILabel>();
		go.AddComponent<AlertItem>().showTip(tip);
	}
}
