using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Holds one text per language and shows the one of the current language on its Text.
/// </summary>
public class MultiLanguageText : MonoBehaviour
{
    public Traduction[] traductions;

    /// <summary>
    /// MultiLanguageManager skips inactive texts, so each one catches up when it is shown.
    /// </summary>
    void OnEnable()
    {
        UpdateLanguage(MultiLanguageManager.GetCurrentLanguage());
    }

    /// <summary>
    /// A language with no entry leaves the text as it is.
    /// </summary>
    public void UpdateLanguage(SystemLanguage _language)
    {
        foreach (Traduction t in traductions)
        {
            if (t.language == _language)
            {
                GetComponent<Text>().text = t.text;
                return;
            }
        }
    }
}
