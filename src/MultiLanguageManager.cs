/*
 * Keeps the chosen language in a static field loaded from PlayerPrefs, falling back to the system
 * language, and pushes it to every MultiLanguageText found in the scene; Traduction pairs one
 * language with its text.
 */
using UnityEngine;
using UnityEngine.UI;
 
[System.Serializable]
public class MultiLanguageManager
{
    static SystemLanguage currentLanguage = (SystemLanguage) PlayerPrefs.GetInt("Language", (int)Application.systemLanguage);
    
    public static void SetLanguage(SystemLanguage _language)
	{
        currentLanguage = _language;
        // Saving lets the choice survive restarts, since the static field is read from PlayerPrefs
        // only once, when the class is first used.
        PlayerPrefs.SetInt("Language", (int)_language);
        UpdateAllLanguages(currentLanguage);
    }

    public static SystemLanguage GetCurrentLanguage()
    {
        return currentLanguage;
    }

    public static void UpdateAllLanguages()
    {
        // Find all Text in the scene and set the correct language
        foreach (MultiLanguageText mlt in UnityEngine.Object.FindObjectsOfType<MultiLanguageText>())
        {
            mlt.UpdateLanguage(currentLanguage);
        }
    }

    public static void UpdateAllLanguages(SystemLanguage _language)
    {
        currentLanguage = _language;

        // Find all Text in the scene and set the correct language
        foreach (MultiLanguageText mlt in UnityEngine.Object.FindObjectsOfType<MultiLanguageText>())
        {
            mlt.UpdateLanguage(_language);
        }
    }
}
 
[System.Serializable]
public class Traduction
{
    public SystemLanguage   language;

    [TextArea]
    public string           text;

    public Traduction()
    {
        language = SystemLanguage.English;
        // Text starts empty rather than null.
        text = "";
    }

    public Traduction(SystemLanguage _language)
    {
        language = _language;
        text = "";
    }
}
