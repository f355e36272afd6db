/*
 * Keeps a table of UI strings by key, restores the saved language choice on Awake and serves the
 * string for the current language. Changing the language saves the choice and asks the
 * ChangingLanguage component on the "_Controller" object, if it exists, to refresh its text.
 */
using UnityEngine;
using System.Collections.Generic;

public class LanguageManager : MonoBehaviour 
{
	Dictionary<string, Language> Languages = new Dictionary<string, Language>();
	public static LanguageManager Instance;

	public ChoosedLanguage CurrentLanguage;

	void Awake()
	{
		Instance = this;
		// The table is filled before ChangeLanguage, because the refresh it triggers looks up
		// keys.
		addDefinition ();

		//Default Language

		if (PlayerPrefs.GetString ("Language") == string.Empty) 
		{
			PlayerPrefs.SetString ("Language", "English");
		}

		ChangeLanguage (PlayerPrefs.GetString ("Language"));
	}

	void addDefinition()
	{
		// Each key can be added only once, because Dictionary.Add throws on a repeated key.
		Languages.Add ("Language", new Language ("Language", "1"));
		Languages.Add ("1Player", new Language ("1 Player", "2"));
		Languages.Add ("2Players", new Language ("2 Players", "3"));
		Languages.Add ("Bot", new Language ("Bot", "4"));
		Languages.Add ("Settings", new Language ("Settings", " setting tieng Nga"));
		Languages.Add ("Music", new Language ("Music", "6"));
		Languages.Add ("SoundEffects", new Language ("Sound Effects", "7"));
		Languages.Add ("Ok", new Language ("Ok", "8"));
		Languages.Add ("Yes", new Language ("Yes", "9"));
		Languages.Add ("No", new Language ("No", "10"));
		Languages.Add ("ExitTheGame", new Language ("Exit The Game", "11"));
		Languages.Add ("ExitQuestion", new Language ("Are You Sure Want To Quit?", "12"));
		Languages.Add ("Speed", new Language ("Speed", "13"));
		Languages.Add ("Agility", new Language ("Agility", "14"));
		Languages.Add ("Strength", new Language ("Strength", "15"));
		Languages.Add ("Weight", new Language ("Weight", "16"));
		Languages.Add ("ChampionInfomation", new Language ("Champion Infomation", "17"));
		Languages.Add ("NotEnoughCoins", new Language ("Not Enough Coins", "18"));
		Languages.Add ("Unlock", new Language ("Unlock", "19"));
		Languages.Add ("ChampionUnlocked", new Language ("Champion Unlocked", "20"));
		Languages.Add ("Play", new Language ("Play", "21"));
		Languages.Add ("GamePaused", new Language ("Game Paused", "22"));
		Languages.Add ("Home", new Language ("Home", "23"));
		Languages.Add ("PlayAgain", new Language ("Play Again", "24"));
		Languages.Add ("HowToPlay", new Language ("How To Play", "25"));
		Languages.Add ("Resume", new Language ("Resume", "26"));
		Languages.Add ("Ready", new Language ("Ready!", "27"));
		Languages.Add ("HoldToJump", new Language ("Hold To Jump", "28"));
		Languages.Add ("HTP1", new Language ("Hold the button to aim your jump.", "29"));
		Languages.Add ("HTP2", new Language ("Grab opponent from above to deal damage.", "30"));
		Languages.Add ("Winner", new Language ("Winner", "31"));
		Languages.Add ("Loser", new Language ("Loser", "32"));
	}

	public void ChangeLanguage(string language)
	{
		// Any other name leaves CurrentLanguage as it was but is still saved below.
		if (language.Equals ("English")) 
		{
			CurrentLanguage = ChoosedLanguage.English;
		} else if (language.Equals ("Russian")) 
		{
			CurrentLanguage = ChoosedLanguage.Russian;
		}

		PlayerPrefs.SetString ("Language", language);

		// GameObject.Find matches only active objects, so an inactive controller gets no refresh.
		GameObject controller = GameObject.Find("_Controller");
		if (controller != null) 
		{
			controller.GetComponent<ChangingLanguage>().Change();
		}
	}
	
	public string getTranslation(string key)
	{
		// An unknown key throws KeyNotFoundException.
		return Languages [key].getCurrentTranslation (CurrentLanguage);
	}
}
