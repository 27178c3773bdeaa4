/*
 * Main menu: Awake picks the localization language from the device's system language, Start fills
 * the three button labels and activates Google Play Games sign-in, and the button handlers play
 * the menu animation before loading the garage or map scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using SmartLocalization;

public class MainMenu : MonoBehaviour
{
    public Animation MM_anim;

    public Text campaignT;
    public Text multiplayerT;
    public Text exitT;

    public string campainKey;
    public string multiplayerKey;
    public string exitKey;

    /// <summary>
    /// Runs before Start, so the labels read in Start already use the chosen language; any system
    /// language other than Russian gets en-US.
    /// </summary>
    void Awake()
    {
        if (Application.systemLanguage.ToString() == "Russian")
        {
            LanguageManager.Instance.ChangeLanguage("ru-RU");
        }
        else
            LanguageManager.Instance.ChangeLanguage("en-US");
    }

    // Use this for initialization
    void Start()
    {
        campaignT.text = LanguageManager.Instance.GetTextValue(campainKey);
        multiplayerT.text = LanguageManager.Instance.GetTextValue(multiplayerKey);
        exitT.text = LanguageManager.Instance.GetTextValue(exitKey);

        // Time scale and listener volume are global and persist across scene loads, so they are
        // reset to 1 here.
        Time.timeScale = 1;
        AudioListener.volume = 1;
        GooglePlayGames.PlayGamesPlatform.Activate();
        GooglePlayGames.PlayGamesPlatform.DebugLogEnabled = true;

        Social.localUser.Authenticate(authenticated =>
            {
            });
    }

    public void startMP()
    {
        // Started by name, so the string must match the coroutine method exactly.
        StartCoroutine("StartMP");
    }
    public void startSP()
    {
        StartCoroutine("StartCampaign");
    }
    public void AppQuit()
    {
        Application.Quit();
    }
    IEnumerator StartMP()
    {
        MM_anim.Play();
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("garage");
    }
    IEnumerator StartCampaign()
    {
        MM_anim.Play();
        yield return new WaitForSeconds(2);
        SceneManager.LoadScene("map");
    }
}
