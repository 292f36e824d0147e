// Stand-in for NGUI, the widget library the game's UI is made with: widgets keep their text, sprite
// name and alpha, nothing is drawn; the tweens and the spring really move their widget over time.
// DG.Tweening (DOTween) is named by a using only, so its namespace stands here empty.
using System;
using UnityEngine;

namespace DG.Tweening { }

public class UIRect : MonoBehaviour
{
	/// <summary>
	/// The nearest UIRect above this one.
	/// </summary>
	public UIRect parent
	{
		get
		{
			UIRect rect = null;
			for (Transform t = transform.parent; t != null && rect == null; t = t.parent)
				rect = t.GetComponent<UIRect>();
			return rect;
		}
	}
}

public class UIWidget : UIRect
{
	public float alpha = 1f;

	/// <summary>
	/// Sizes the widget to its art; there is none here.
	/// </summary>
	public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
	public int fontSize;
}

public class UISprite : UIWidget
{
	public string spriteName;
}

public abstract class UITweener : MonoBehaviour
{
	public float duration;
	private float elapsed;

	protected abstract void Sample(float factor);

	protected static T Begin<T>(GameObject go, float duration) where T : UITweener, new()
	{
		T tween = go.GetComponent<T>() ?? go.AddComponent<T>();
		tween.duration = duration;
		tween.elapsed = 0f;
		return tween;
	}

	protected void Update()
	{
		if (elapsed >= duration)
			return;
		elapsed += Time.deltaTime;
		Sample(Math.Min(1f, elapsed / duration));
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from, to;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition tween = Begin<TweenPosition>(go, duration);
		tween.from = go.transform.localPosition;
		tween.to = pos;
		return tween;
	}

	protected override void Sample(float factor) { transform.localPosition = from + (to - from) * factor; }
}

public class TweenAlpha : UITweener
{
	public float from, to;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = Begin<TweenAlpha>(go, duration);
		tween.from = go.GetComponent<UIWidget>().alpha;
		tween.to = alpha;
		return tween;
	}

	protected override void Sample(float factor) { GetComponent<UIWidget>().alpha = from + (to - from) * factor; }
}

/// <summary>
/// Eases the object's local position toward the target, faster with a higher strength.
/// </summary>
public class SpringPanel : MonoBehaviour
{
	public Vector3 target;
	public float strength;

	public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
	{
		SpringPanel spring = go.GetComponent<SpringPanel>() ?? go.AddComponent<SpringPanel>();
		spring.target = pos;
		spring.strength = strength;
		return spring;
	}

	void Update()
	{
		transform.localPosition = target + (transform.localPosition - target) * (float)Math.Exp(-strength * Time.deltaTime);
	}
}

public static class Localization
{
	public static void Reload() { Debug.Log("Localization.Reload"); }
}
