/*
 * Drives a settings menu: most options are saved in PlayerPrefs under an Options_ key and applied
 * to the audio mixer, QualitySettings, Screen or the post-processing profile. Start reads each
 * saved value, with defaults, and passes it to the matching Set method, which updates the button,
 * applies the setting and writes the value back. The parameterless toggle methods and the stepper
 * methods taking a direction read the current value and call the same Set methods. Every on/off
 * button shows child 0 for 0 and child 1 for 1.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using UnityEngine.PostProcessing;
using UnityEngine.Rendering;
 
public class Options : MonoBehaviour
{
    /// <summary>
    /// Must expose the MasterVol and MusicVol parameters, which are set here in decibels.
    /// </summary>
    public AudioMixer mixerMaster;
    public GameObject btnLeaderboards;
    public GameObject btnVolume;
    public GameObject btnDisplayCtrl;
    public GameObject btnVibration;
    public GameObject btnInvertCtrl;
    public GameObject btnMusic;
    public GameObject btnQuality;
    public GameObject btnResolution;
    public GameObject btnFullscreen;
    public GameObject btnVsync;
    public GameObject btnBloom;
    public GameObject btnDOF;
    public GameObject btnReflections;
    /// <summary>
    /// Toggles change this profile's effect flags directly, so the change reaches whatever uses
    /// this profile.
    /// </summary>
    public PostProcessingProfile ppp;
    
    /// <summary>
    /// Start calls every Set method, so mixerMaster, ppp and each btn field those methods use must
    /// be assigned, or Start stops at the first missing one.
    /// </summary>
    void Start ()
	{
        // Defaults when nothing is saved: leaderboards, vibration, music, fullscreen, vsync and
        // the three effects on, inverted controls off, volume 7 of 10.
        SetLeaderboards(PlayerPrefs.GetInt("Options_Leaderboards",1));
        SetVibration(PlayerPrefs.GetInt("Options_Vibration",1));
        SetInvertCtrl(PlayerPrefs.GetInt("Options_Inv",0));
        SetVolume(PlayerPrefs.GetInt("Options_Volume",7));
        SetMusic(PlayerPrefs.GetInt("Options_Music",1));
        // Quality is not kept in PlayerPrefs; the current QualitySettings level is re-applied so
        // its label is filled in.
        SetQuality(QualitySettings.GetQualityLevel());
        // The default is the last entry in Screen.resolutions, as is a saved entry past the end of
        // this display's list.
        SetResolution(Mathf.Clamp(PlayerPrefs.GetInt("Options_Resolution",Screen.resolutions.Length - 1), 0, Screen.resolutions.Length - 1));
        // SetResolution above picked windowed or fullscreen from the saved flag, which reads 0
        // when never saved; this call then applies the flag itself, defaulting to fullscreen.
        SetFullscreen(PlayerPrefs.GetInt("Options_Fullscreen",1));
        SetVsync(PlayerPrefs.GetInt("Options_Vsync",1));
        SetBloom(PlayerPrefs.GetInt("Options_Post_Bloom",1));
        SetDOF(PlayerPrefs.GetInt("Options_Post_DOF",1));
        SetReflections(PlayerPrefs.GetInt("Options_Post_Reflections",1));
    }

    /// <summary>
    /// Flips the saved flag; a missing key reads as 0 and so turns the option on.
    /// </summary>
    public void Leaderboards()
    {
        if(PlayerPrefs.GetInt("Options_Leaderboards") == 1)
        {
            SetLeaderboards(0);
        }
        else
        {
            SetLeaderboards(1);
        }
    }

    /// <summary>
    /// Only the button and the saved flag change here; any value other than 1 counts as off.
    /// </summary>
    public void SetLeaderboards(int i)
    {
        if(i == 1)
        {
            btnLeaderboards.transform.GetChild(0).gameObject.SetActive(false);
            btnLeaderboards.transform.GetChild(1).gameObject.SetActive(true);
        }
        else
        {
            btnLeaderboards.transform.GetChild(0).gameObject.SetActive(true);
            btnLeaderboards.transform.GetChild(1).gameObject.SetActive(false);
        }

        PlayerPrefs.SetInt("Options_Leaderboards",i);
    }

    public void Vibration()
    {
        if(PlayerPrefs.GetInt("Options_Vibration") == 1)
        {
            SetVibration(0);
        }
        else
        {
            SetVibration(1);
        }
    }

    public void SetVibration(int i)
    {
        btnVibration.transform.GetChild(0).gameObject.SetActive(false);
        btnVibration.transform.GetChild(1).gameObject.SetActive(false);

        // i doubles as the child index, so only 0 and 1 are valid; with both children hidden
        // first, exactly one ends up shown.
        btnVibration.transform.GetChild(i).gameObject.SetActive(true);

        PlayerPrefs.SetInt("Options_Vibration",i);
    }

    public void InvertCtrl()
    {
        if(PlayerPrefs.GetInt("Options_Inv") == 1)
        {
            SetInvertCtrl(0);
        }
        else
        {
            SetInvertCtrl(1);
        }
    }

    public void SetInvertCtrl(int i)
    {
        btnInvertCtrl.transform.GetChild(0).gameObject.SetActive(false);
        btnInvertCtrl.transform.GetChild(1).gameObject.SetActive(false);

        // Same scheme as SetVibration: i picks the visible child, so it must be 0 or 1.
        btnInvertCtrl.transform.GetChild(i).gameObject.SetActive(true);

        PlayerPrefs.SetInt("Options_Inv",i);
    }

    /// <summary>
    /// Any i other than 0 steps up; the level stays within 0 to 10 because each step is refused at
    /// the matching end, and the read uses no default, so it relies on Start having stored a level.
    /// </summary>
    public void Volume(int i)
    {
        if(i == 0)
        {
            if(PlayerPrefs.GetInt("Options_Volume") != 0)
            {
                SetVolume(PlayerPrefs.GetInt("Options_Volume") - 1);
            }
        }
        else
        {
            if(PlayerPrefs.GetInt("Options_Volume") != 10)
            {
                SetVolume(PlayerPrefs.GetInt("Options_Volume") + 1);
            }
        }
    }

    /// <summary>
    /// The level is not clamped here, so callers keep it within 0 to 10.
    /// </summary>
    public void SetVolume(int i)
    {
        PlayerPrefs.SetInt("Options_Volume",i);

        // Level 0 is set straight to -80 dB, the lowest mixer level, because Log10 of 0 is
        // negative infinity.
        if(PlayerPrefs.GetInt("Options_Volume") == 0)
        {
            btnVolume.transform.GetChild(0).GetComponent<Text>().text = "0";
            mixerMaster.SetFloat("MasterVol",-80);
        }
        else if(PlayerPrefs.GetInt("Options_Volume") == 10)
        {
            btnVolume.transform.GetChild(0).GetComponent<Text>().text = "10";
            // 20 * log10(10 * 0.1) = 0 dB, full volume.
            mixerMaster.SetFloat("MasterVol",Mathf.Log10(PlayerPrefs.GetInt("Options_Volume") * 0.1f) * 20);
        }
        else
        {
            btnVolume.transform.GetChild(0).GetComponent<Text>().text = i + "";
            // Each level i maps to 20 * log10(i / 10) dB: 7 gives about -3.1 dB, 1 gives -20 dB,
            // so each step down cuts more decibels than the one above it.
            mixerMaster.SetFloat("MasterVol",Mathf.Log10(PlayerPrefs.GetInt("Options_Volume") * 0.1f) * 20);
        }
    }

    public void Music()
    {
        if(PlayerPrefs.GetInt("Options_Music") == 1)
        {
            SetMusic(0);
        }
        else
        {
            SetMusic(1);
        }
    }

    /// <summary>
    /// Music is muted by dropping MusicVol to -80 dB and restored at 0 dB, apart from the master
    /// level set by SetVolume.
    /// </summary>
    public void SetMusic(int i)
    {
        if(i == 1)
        {
            btnMusic.transform.GetChild(0).gameObject.SetActive(false);
            btnMusic.transform.GetChild(1).gameObject.SetActive(true);
            mixerMaster.SetFloat("MusicVol",0);
        }
        else
        {
            btnMusic.transform.GetChild(0).gameObject.SetActive(true);
            btnMusic.transform.GetChild(1).gameObject.SetActive(false);
            mixerMaster.SetFloat("MusicVol",-80);
        }

        PlayerPrefs.SetInt("Options_Music",i);
    }

    /// <summary>
    /// Steps the QualitySettings level down for 0 and up otherwise, held between 0 and 3 to match
    /// the four labels in SetQuality.
    /// </summary>
    public void Quality(int i)
    {
        if(i == 0)
        {
            // Reads the live level rather than a saved one, so a change made elsewhere through
            // QualitySettings is picked up.
            if(QualitySettings.GetQualityLevel() != 0)
            {
                SetQuality(QualitySettings.GetQualityLevel() - 1);
            }
        }
        else
        {
            if(QualitySettings.GetQualityLevel() != 3)
            {
                SetQuality(QualitySettings.GetQualityLevel() + 1);
            }
        }
    }

    /// <summary>
    /// The label comes from the level actually in effect after setting it, in the current language;
    /// for a language not listed, or a level above 3, the label text is left as it was.
    /// </summary>
    public void SetQuality(int i)
    {
        QualitySettings.SetQualityLevel(i);

        // The language is read at call time, so this label follows a language change only when
        // SetQuality runs again.
        if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.English)
        {
            if(QualitySettings.GetQualityLevel() == 0)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "Low";
            }
            else if(QualitySettings.GetQualityLevel() == 1)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "Medium";
            }
            else if(QualitySettings.GetQualityLevel() == 2)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "High";
            }
            else if(QualitySettings.GetQualityLevel() == 3)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "Ultra";
            }
        }
        else if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Swedish)
        {
            if(QualitySettings.GetQualityLevel() == 0)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "Låg";
            }
            else if(QualitySettings.GetQualityLevel() == 1)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "Medium";
            }
            else if(QualitySettings.GetQualityLevel() == 2)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "Hög";
            }
            else if(QualitySettings.GetQualityLevel() == 3)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "Ultra";
            }
        }
        else if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Finnish)
        {
            if(QualitySettings.GetQualityLevel() == 0)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "Heikko";
            }
            else if(QualitySettings.GetQualityLevel() == 1)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "Hyvä";
            }
            else if(QualitySettings.GetQualityLevel() == 2)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "Parempi";
            }
            else if(QualitySettings.GetQualityLevel() == 3)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "Paras";
            }
        }
        else if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.Korean)
        {
            if(QualitySettings.GetQualityLevel() == 0)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "낮음";
            }
            else if(QualitySettings.GetQualityLevel() == 1)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "중간";
            }
            else if(QualitySettings.GetQualityLevel() == 2)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "높음";
            }
            else if(QualitySettings.GetQualityLevel() == 3)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "울트라";
            }
        }
        else if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.ChineseSimplified)
        {
            if(QualitySettings.GetQualityLevel() == 0)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "低";
            }
            else if(QualitySettings.GetQualityLevel() == 1)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "中";
            }
            else if(QualitySettings.GetQualityLevel() == 2)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "高";
            }
            else if(QualitySettings.GetQualityLevel() == 3)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "极高";
            }
        }
        else if(MultiLanguageManager.GetCurrentLanguage() == SystemLanguage.French)
        {
            if(QualitySettings.GetQualityLevel() == 0)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "Basse";
            }
            else if(QualitySettings.GetQualityLevel() == 1)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "Moyenne";
            }
            else if(QualitySettings.GetQualityLevel() == 2)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "Haute";
            }
            else if(QualitySettings.GetQualityLevel() == 3)
            {
                btnQuality.transform.GetChild(0).GetComponent<Text>().text = "Ultra";
            }
        }
    }

    /// <summary>
    /// Steps through Screen.resolutions by index, stopping at 0 and at the last entry.
    /// </summary>
    public void Resolution(int i)
    {
        if(i == 0)
        {
            if(PlayerPrefs.GetInt("Options_Resolution") != 0)
            {
                SetResolution(PlayerPrefs.GetInt("Options_Resolution") - 1);
            }
        }
        else
        {
            if(PlayerPrefs.GetInt("Options_Resolution") != Screen.resolutions.Length - 1)
            {
                SetResolution(PlayerPrefs.GetInt("Options_Resolution") + 1);
            }
        }
    }

    /// <summary>
    /// i indexes Screen.resolutions and must lie within it; the label shows that entry's default
    /// text form and the size is applied with the saved fullscreen flag.
    /// </summary>
    public void SetResolution(int i)
    {
        PlayerPrefs.SetInt("Options_Resolution",i);

        // Screen.resolutions lists the display's supported modes, so the same saved index can mean
        // a different size on another display.
        btnResolution.transform.GetChild(0).GetComponent<Text>().text = Screen.resolutions[i] + "";

        // Reading the saved flag keeps the current window mode when only the size changes.
        if(PlayerPrefs.GetInt("Options_Fullscreen") == 1)
        {
            Screen.SetResolution(Screen.resolutions[i].width,Screen.resolutions[i].height,true);
        }
        else
        {
            Screen.SetResolution(Screen.resolutions[i].width,Screen.resolutions[i].height,false);
        }
    }

    public void Fullscreen()
    {
        if(PlayerPrefs.GetInt("Options_Fullscreen") == 1)
        {
            SetFullscreen(0);
        }
        else
        {
            SetFullscreen(1);
        }
    }

    /// <summary>
    /// Screen.fullScreen is set directly, so the mode changes without touching Options_Resolution.
    /// </summary>
    public void SetFullscreen(int i)
    {
        if(i == 1)
        {
            btnFullscreen.transform.GetChild(0).gameObject.SetActive(false);
            btnFullscreen.transform.GetChild(1).gameObject.SetActive(true);
            Screen.fullScreen = true;
        }
        else
        {
            btnFullscreen.transform.GetChild(0).gameObject.SetActive(true);
            btnFullscreen.transform.GetChild(1).gameObject.SetActive(false);
            Screen.fullScreen = false;
        }

        PlayerPrefs.SetInt("Options_Fullscreen",i);
    }

    public void Vsync()
    {
        if(PlayerPrefs.GetInt("Options_Vsync") == 1)
        {
            SetVsync(0);
        }
        else
        {
            SetVsync(1);
        }
    }

    /// <summary>
    /// vSyncCount 1 waits for every vertical blank; 0 turns the wait off.
    /// </summary>
    public void SetVsync(int i)
    {
        if(i == 1)
        {
            btnVsync.transform.GetChild(0).gameObject.SetActive(false);
            btnVsync.transform.GetChild(1).gameObject.SetActive(true);
            QualitySettings.vSyncCount = 1;
        }
        else
        {
            btnVsync.transform.GetChild(0).gameObject.SetActive(true);
            btnVsync.transform.GetChild(1).gameObject.SetActive(false);
            QualitySettings.vSyncCount = 0;
        }

        PlayerPrefs.SetInt("Options_Vsync",i);
    }

    public void Bloom()
    {
        if(PlayerPrefs.GetInt("Options_Post_Bloom") == 1)
        {
            SetBloom(0);
        }
        else
        {
            SetBloom(1);
        }
    }

    /// <summary>
    /// Bloom, DOF and Reflections each change only the enabled flag of one effect on ppp, leaving
    /// its other settings as they are.
    /// </summary>
    public void SetBloom(int i)
    {
        if(i == 1)
        {
            btnBloom.transform.GetChild(0).gameObject.SetActive(false);
            btnBloom.transform.GetChild(1).gameObject.SetActive(true);
            ppp.bloom.enabled = true;
        }
        else
        {
            btnBloom.transform.GetChild(0).gameObject.SetActive(true);
            btnBloom.transform.GetChild(1).gameObject.SetActive(false);
            ppp.bloom.enabled = false;
        }

        PlayerPrefs.SetInt("Options_Post_Bloom",i);
    }

    public void DOF()
    {
        if(PlayerPrefs.GetInt("Options_Post_DOF") == 1)
        {
            SetDOF(0);
        }
        else
        {
            SetDOF(1);
        }
    }

    public void SetDOF(int i)
    {
        if(i == 1)
        {
            btnDOF.transform.GetChild(0).gameObject.SetActive(false);
            btnDOF.transform.GetChild(1).gameObject.SetActive(true);
            ppp.depthOfField.enabled = true;
        }
        else
        {
            btnDOF.transform.GetChild(0).gameObject.SetActive(true);
            btnDOF.transform.GetChild(1).gameObject.SetActive(false);
            ppp.depthOfField.enabled = false;
        }

        PlayerPrefs.SetInt("Options_Post_DOF",i);
    }

    public void Reflections()
    {
        if(PlayerPrefs.GetInt("Options_Post_Reflections") == 1)
        {
            SetReflections(0);
        }
        else
        {
            SetReflections(1);
        }
    }

    public void SetReflections(int i)
    {
        if(i == 1)
        {
            btnReflections.transform.GetChild(0).gameObject.SetActive(false);
            btnReflections.transform.GetChild(1).gameObject.SetActive(true);
            ppp.screenSpaceReflection.enabled = true;
        }
        else
        {
            btnReflections.transform.GetChild(0).gameObject.SetActive(true);
            btnReflections.transform.GetChild(1).gameObject.SetActive(false);
            ppp.screenSpaceReflection.enabled = false;
        }

        // Saved last, after the effect is switched, as in every Set method here except SetVolume
        // and SetResolution, which save first, and SetQuality, which saves nothing.
        PlayerPrefs.SetInt("Options_Post_Reflections",i);
    }
}
