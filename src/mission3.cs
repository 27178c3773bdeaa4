/*
 * Runs a timed stopping mission. Driving into the object named Cube takes control from the car,
 * holds full brake and switches from Cam to advancedCam. Finish plays this object's sound and the
 * gate animation. Six seconds later it shows the completion panel and saves armor, nitro and a
 * completion flag. Running out of time or armor first fails the mission.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class mission3 : MonoBehaviour {
    public Text timeLeftText;
    public float timeLeft = 0f;
    float brakeInput = 1f;
    float maximumSpeedInBrakeZone;
    public bool stopping;
    public GameObject advancedCam;
    public GameObject Cam;
    public GameObject missionUI;
    public Text endText;
    public GameObject gate;
    AudioSource audio1;
    bool ending;
	// Use this for initialization
	void Start () {
        Time.timeScale = 1;
        AudioListener.volume = 1;
        audio1 = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {

        if (timeLeft > 0 && !ending)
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
            // The brake is reapplied every physics step while stopping, with brakeInput fixed at
            // 1.
            gameObject.GetComponent<RCC_CarControllerV3>().brakeInput = brakeInput;
        }
    }

    void OnTriggerEnter(Collider myTrigger)
    {
        if (myTrigger.gameObject.name == "Cube" && !ending)
        {
            gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
            stopping = true;
            advancedCam.SetActive(true);
            Cam.GetComponent<Camera>().enabled = false;
            // StartCoroutine runs Finish up to its first yield at once. ending is therefore true
            // before this method returns, and the timer stops during the six-second wait.
            StartCoroutine("Finish");
        }
    }

    public void GameOver()
    {
        ending = true;
        missionUI.SetActive(true);
        endText.text = "MISSION FAILED";
    }

    IEnumerator Finish () {
        ending = true;
        audio1.Play();
        gate.GetComponent<Animation>().Play("22");
        yield return new WaitForSeconds(6f);
        missionUI.SetActive(true);
        endText.text = "MISSION COMPLETED";
        PlayerPrefs.SetFloat("armor", GlobalVar.Armor);
        PlayerPrefs.SetFloat("nitro", GlobalVar.Nitro);
        PlayerPrefs.SetInt("mission1_3", 1);
    }
}
