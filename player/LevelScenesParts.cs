// Small builders shared by the level scenes and the Resources prefabs: named objects, texts,
// sounds and clips, all blank placeholders.
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public static partial class LevelScenes
{
    // Order of the texts in a "ENG|SWE|FIN|KOR|CHI|FRA" line.
    internal static readonly SystemLanguage[] Langs =
    {
        SystemLanguage.English, SystemLanguage.Swedish, SystemLanguage.Finnish,
        SystemLanguage.Korean, SystemLanguage.ChineseSimplified, SystemLanguage.French
    };

    internal static GameObject Obj(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
        {
            go.transform.SetParent(parent, false);
        }
        if (!active)
        {
            go.SetActive(false);
        }
        return go;
    }

    internal static T Add<T>(string name, Transform parent, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    /// <summary>
    /// A UI object whose transform is a RectTransform.
    /// </summary>
    internal static RectTransform Rect(string name, Transform parent, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        go.transform.SetParent(parent, false);
        go.SetActive(active);
        return go.GetComponent<RectTransform>();
    }

    /// <summary>
    /// A Text; a "ENG|SWE|FIN|KOR|CHI|FRA" line makes it a MultiLanguageText.
    /// </summary>
    internal static Text Txt(string name, Transform parent, string text = "", bool active = true)
    {
        Text t = Rect(name, parent, active).gameObject.AddComponent<Text>();
        string[] parts = text.Split('|');
        t.text = parts[0];
        if (parts.Length > 1)
        {
            MultiLanguageText mlt = t.gameObject.AddComponent<MultiLanguageText>();
            mlt.traductions = new Traduction[parts.Length];
            for (int i = 0; i < parts.Length; i++)
            {
                mlt.traductions[i] = new Traduction(Langs[i]);
                mlt.traductions[i].text = parts[i];
            }
        }
        return t;
    }

    /// <summary>
    /// An on-screen hint (retry, next, start ...): a UI object with its label at child 0.
    /// </summary>
    internal static GameObject Hint(string name, Transform parent, string label)
    {
        GameObject go = Rect(name, parent).gameObject;
        Txt("Text", go.transform, label);
        return go;
    }

    internal static AudioSource Sound(string name, Transform parent, bool active = true)
    {
        AudioSource a = Add<AudioSource>(name, parent, active);
        a.clip = new AudioClip(name);
        return a;
    }

    internal static AnimationClip Clip(string name, float length, string endEvent = null)
    {
        AnimationClip clip = new AnimationClip { name = name, length = length };
        if (endEvent != null)
        {
            clip.AddEvent(new AnimationEvent { time = length, functionName = endEvent });
        }
        return clip;
    }

    internal static Animation Anim(string name, Transform parent, params AnimationClip[] clips)
    {
        Animation anim = Add<Animation>(name, parent);
        foreach (AnimationClip c in clips)
        {
            anim.AddClip(c, c.name);
        }
        anim.clip = clips[0];
        return anim;
    }

    /// <summary>
    /// The fade-in of a scene reached by a fade to black: ScreenFader ramps the volume back up to
    /// the saved one, and its clip's end destroys it.
    /// </summary>
    internal static void FadeIn()
    {
        Object.Instantiate(Resources.Load("FadeFromBlack", typeof(GameObject))).name = "FadeFromBlack";
    }

    internal static T Trigger<T>(string name, string tag, Vector3 position) where T : Collider
    {
        T c = Add<T>(name, null);
        c.isTrigger = true;
        c.gameObject.tag = tag;
        c.transform.position = position;
        return c;
    }

    /// <summary>
    /// A menu button as MenuInteract takes it: tagged Button, HoverCode, clicking calls each action.
    /// </summary>
    internal static HoverCode Btn(Transform buttons, string name, MenuInteract mi, params UnityAction[] click)
    {
        GameObject go = Rect(name, buttons).gameObject;
        go.tag = "Button";
        HoverCode h = go.AddComponent<HoverCode>();
        h.MI = mi;
        foreach (UnityAction a in click)
        {
            h.UE_Click.AddPersistentListener(a);
        }
        return h;
    }
}
