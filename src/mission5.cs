/*
 * Runs a timed bomb-planting mission. Each Mine call adds one to the count shown as n/4, and
 * reaching four before time runs out starts Win. Win switches to advancedCam, hides UI1 and
 * activates bang1, bang2 and worm at three-second steps. After ten more seconds, 16 seconds in
 * all, it shows the completion panel and saves armor, nitro and a completion flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class mission5 : MonoBehaviour{
    public Text timeLeftText;
    public Text minesText;
    public Text endText;
    public GameObject missionUI;
    public GameObject player;
    public float timeLeft = 0f;
    int timeLeftInt;
    public int mines;
    public GameObject mainCam;
    public GameObject UI1;
    public GameObject advancedCam;
    public GameObject worm;
    public GameObject bang1;
    public GameObject bang2;
    public AudioClip rev;
    public AudioClip boom;

    bool ending;

    // Use this for initialization
    void Start () {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        mines = 0;
    }

    // Update is called once per frame
    void Update()
    {

        if (timeLeft > 0 && !ending)
        {
            timeLeft -= Time.deltaTime;
        }
        timeLeftText.text = "TIME LEFT\n" + (int)timeLeft;
        minesText.text = "BOMBS INSTALLED\n" + mines + "/4";

        // Win sets ending before its first yield, and StartCoroutine runs that part at once. So
        // the sequence starts only once, and a later timeout cannot fail it.
        if (mines == 4 && !ending)
        {
            StartCoroutine("Win");
        }

        if (timeLeft <= 0 && !ending)
        {
            GameOver();
        }
    }

    /// <summary>
    /// This method is public, so it can receive the Mine message that mine sends to its cam object.
    /// </summary>
    public void Mine()
    {
        mines++;
    }

    IEnumerator Win()
    {
        ending = true;
        mainCam.GetComponent<Camera>().enabled = false;
        advancedCam.SetActive(true);
        UI1.SetActive(false);
        bang1.SetActive(true);
        yield return new WaitForSeconds(3f);
        bang2.SetActive(true);
        yield return new WaitForSeconds(3f);
        worm.SetActive(true);
        yield return new WaitForSeconds(10f);
        missionUI.SetActive(true);
        player.SetActive(false);
        UI1.SetActive(true);
        endText.text = "MISSION COMPLETED";
        PlayerPrefs.SetFloat("armor", GlobalVar.Armor);
        PlayerPrefs.SetFloat("nitro", GlobalVar.Nitro);
        PlayerPrefs.SetInt("mission1_5", 1);
    }

    public void GameOver()
    {
        ending = true;
        missionUI.SetActive(true);
        player.SetActive(false);
        endText.text = "MISSION FAILED";
    }
}
