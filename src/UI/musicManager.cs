using UnityEngine;

/// <summary>
/// The UI's sound effects.
/// </summary>
public class musicManager : MonoBehaviour
{
	public static musicManager self;

	public AudioClip clickClip;

	void Awake()
	{
		self = this;
	}

	/// <summary>
	/// Plays the button click at the effect volume.
	/// </summary>
	public void onClickBtn()
	{
		AudioSource source = GetComponent<AudioSource>();
		source.clip = clickClip;
		source.volume = GameRecordUtil.EffectVolumn;
		source.Play();
	}

	public static void stopBG()
	{
		if (MusicManager.self != null)
		{
			MusicManager.self.GetComponent<AudioSource>().Stop();
		}
	}
}
