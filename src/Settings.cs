/*
 * Binds the music and sound toggles to PlayerPrefs keys "Music" and "Sound" (1 on, 0 off, 1 by
 * default). Each change calls SoundManager.Refresh so the new volumes apply at once. An optional
 * dropdown, filled with fixed names, selects the stored language.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;


public class Settings : MonoBehaviour {

    public Toggle musicToggle;
    public Toggle soundToggle;
    public Dropdown LanguageDropdown;

    void Awake()
    {
        musicToggle.onValueChanged.AddListener(delegate (bool value) {
            music(value);
        });

        soundToggle.onValueChanged.AddListener(delegate (bool value) {
            sound(value);
        });

        // The listeners are already attached, so when loading a stored value changes isOn, that
        // value is written back and a refresh runs.
        musicToggle.isOn = PlayerPrefs.GetInt("Music", 1) == 1 ? true : false;
        soundToggle.isOn = PlayerPrefs.GetInt("Sound", 1) == 1 ? true : false;

        if (LanguageDropdown != null)
        {
            string lang = PlayerPrefs.GetString("Language");
            populateList();
            // Selects the option whose text equals the stored "Language" string.
            LanguageDropdown.value = LanguageDropdown.options.FindIndex((a) => { return (a.text == lang); });
            // Attached after the initial selection, so setting that selection doesn't trigger a
            // language change.
            LanguageDropdown.onValueChanged.AddListener(delegate {
                changeLanguage(LanguageDropdown);
            });
        }


    }

    void populateList()
    {
        List<string> names = new List<string>();
        names = new List<string>() { "English", "Russian" };
        LanguageDropdown.AddOptions(names);
    }

    void changeLanguage(Dropdown dropdown)
    {
        // The visible caption text is passed to LanguageManager, so the option text serves as the
        // language key.
        LanguageManager.Instance.ChangeLanguage(dropdown.captionText.text);
    }

    void music(bool on)
    {
        if(on)
            PlayerPrefs.SetInt("Music", 1);
        else
            PlayerPrefs.SetInt("Music", 0);
        SoundManager.Instance.Refresh();
    }

    void sound(bool on)
    {
        if (on)
            PlayerPrefs.SetInt("Sound", 1);
        else
            PlayerPrefs.SetInt("Sound", 0);
        SoundManager.Instance.Refresh();
    }
}
