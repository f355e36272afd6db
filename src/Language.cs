/*
 * Holds one UI string in English and Russian; any language other than Russian gets English.
 */
using UnityEngine;

public class Language  
{
	string English;
	string Russian;

	public Language(string e, string r)
	{
		English = e;
		Russian = r;
	}
	public string getCurrentTranslation(ChoosedLanguage language)
	{
		switch(language)
		{
			case ChoosedLanguage.English:
				return English;
			case ChoosedLanguage.Russian:
				return Russian;
		}
		return English;
	}
}
