using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

//Attach this script as a parent to the game object to be translated. Then fill out the key and the words to be changed.

[System.Serializable]
public class Description{
	public string key;
	public Text[] texts;
}

public class ChangingLanguage : MonoBehaviour {

	public List<Description> descriptions = new List<Description> ();

	void Awake(){
		// Every Text listed under a description gets the translation of the same key.
		foreach (Description d in descriptions) {
			foreach (Text t in d.texts) {
				t.text = LanguageManager.Instance.getTranslation (d.key);
			}
		}
	}
	/// <summary>
	/// Re-applies all translations, for use after the language changes.
	/// </summary>
	public void Change(){
		Awake ();
	}
}
