/*
 * Keeps the attached audio source's volume in step with the stored music volume while the object
 * is enabled, and plays its clip on enable.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {

	public static MusicManager self;

	public bool isBackgroundMusic = false;

	void Awake()
	{
		// Only the instance flagged as background music registers as self.
		if (isBackgroundMusic) {
			self = this;
			musicManager.stopBG();
		}
	}

    void OnEnable()
	{
		GameRecordUtil.MusicEvent += OnMusicChange;
		GetComponent<AudioSource>().volume = GameRecordUtil.MusicVolumn;
		if(GetComponent<AudioSource>().clip!=null)
		{
            GetComponent<AudioSource>().Play();
		}
	}
	void OnMusicChange(float obj)
	{
		GetComponent<AudioSource>().volume = obj;
	}	
	void OnDisable()
	{
		GameRecordUtil.MusicEvent -= OnMusicChange;
	}

}
