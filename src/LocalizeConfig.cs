/*
 * Inspector-edited table of localized strings, where Get returns the English text at index 0 and
 * the Chinese text at index 1.
 */
using UnityEngine;
using System;

public class LocalizeConfig : MonoBehaviour {

	public LocalString[] localizations;

	public string[] Get(int index)
	{

		string[] locals = new string[2];
		locals[0] = localizations[index].english;
		locals[1] = localizations[index].chinese;
		return locals;
	}
	/// <summary>
	/// Unity calls this in the editor when values change, so the localization data is reloaded.
	/// </summary>
	void OnValidate()
	{
		Localization.Reload();
	}

}

[Serializable]
public class LocalString
{
	public string key;
	
	public string english;
	
	public string chinese;
	
}
