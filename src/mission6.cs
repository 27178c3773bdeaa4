/*
 * Runs a timed stopping mission. Touching the object named Cube in time takes control from the car
 * and holds full brake every physics step. After half a second it shows the completion panel and
 * saves armor, nitro and a completion flag. Running out of time, or armor reaching zero first,
 * fails the mission.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class mission6 : MonoBehaviour {
    public GameObject missionUI;
    float brakeInput = 1f;
    float maximumSpeedInBrakeZone;
    public bool stopping;
    public Text timeLeftText;
    public float timeLeft = 0f;
    bool ending;
    public Text endText;

    // Use this for initialization
    void Start () {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        
    }
	
	// Update is called once per frame
	void Update () {

        // The clock decrements while timeLeft is 0 or more, so it crosses below zero and the check
        // below fails the mission on that frame.
        if (timeLeft >= 0 && !ending)
        {
            timeLeft -= Time.deltaTime;
        }
        timeLeftText.text = "TIME LEFT\n" + (int)timeLeft;

        if (timeLeft <= 0 && !ending)
        {
            GameOver();
        }

        if (GlobalVar.Armor <= 0 && !ending)
        {
            GameOver();
        }
    }

    void FixedUpdate()
    {
        if (stopping)
        {
            gameObject.GetComponent<RCC_CarControllerV3>().brakeInput = brakeInput;
        }
    }

    void OnTriggerEnter(Collider myTrigger)
    {
        if (myTrigger.gameObject.name == "Cube" && !ending)
        {
            gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
            stopping = true;
            // ending is set before the coroutine, so the timer and failure checks stop during the
            // half-second wait.
            ending = true;
            StartCoroutine("Finish");
        }
    }

    IEnumerator Finish()
    {
        yield return new WaitForSeconds(0.5f);
        missionUI.SetActive(true);
        endText.text = "MISSION COMPLETED";
        PlayerPrefs.SetFloat("armor", GlobalVar.Armor);
        PlayerPrefs.SetFloat("nitro", GlobalVar.Nitro);
        PlayerPrefs.SetInt("mission2_1", 1);
    }

    public void GameOver()
    {
        ending = true;
        missionUI.SetActive(true);
        endText.text = "MISSION FAILED";
    }
}
