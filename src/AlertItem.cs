/*
 * Shows a one-off floating tip that rises, fades in, holds, fades out and then destroys its own
 * object.
 */
using UnityEngine;
using System.Collections;

public class AlertItem : MonoBehaviour
{
	private UILabel tipLabel;

	private string tipStr = string.Empty;

	void Awake ()
	{
		tipLabel = gameObject.GetComponent<UILabel>();
	}

	public void showTip (string tips)
	{
		tipStr = tips;
		StartCoroutine("startAnim");
	}

	/// <summary>
	/// Timeline: over 0.3s the label rises from y 100 to 250 and fades in; it stays until 1.5s,
	/// then rises to 400 and fades out over 0.3s, and the object is destroyed at about 1.8s.
	/// </summary>
	private IEnumerator startAnim()
	{
		tipLabel.text = tipStr;
		tipLabel.alpha = 0;
		tipLabel.transform.localPosition = new Vector3(0, 100, -500);
		TweenPosition.Begin(gameObject, 0.3f, new Vector3(0, 250, -500));
		TweenAlpha.Begin(gameObject, 0.3f, 1);

		yield return new WaitForSeconds(1.5f);
		TweenPosition.Begin(gameObject, 0.3f, new Vector3(0, 400, -500));
		TweenAlpha.Begin(gameObject, 0.3f, 0);
		yield return new WaitForSeconds(0.3f);
		Destroy(gameObject);
	}

	void Update()
	{

	}
}
