/*
 * Runs a timed checkpoint mission. The clock counts down each frame, and running out fails the
 * mission. Each Respawn-tagged trigger adds 15 seconds and is destroyed, so it counts once. The
 * Finish-tagged trigger completes the mission after half a second and saves armor, nitro and a
 * completion flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class mission11 : MonoBehaviour {
    public GameObject missionUI;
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

        if (timeLeft >= 0 && !ending)
        {
            timeLeft -= Time.deltaTime;
        }
        // The cast truncates toward zero, so 14.7 shows 14 and any value above -1 shows 0.
        timeLeftText.text = "TIME LEFT\n" + (int)timeLeft;

        // With timeLeft left at its default of 0, this fails the mission on the first frame.
        if (timeLeft <= 0 && !ending)
        {
            GameOver();
        }
    }

    void OnTriggerEnter(Collider myTrigger)
    {
		if(myTrigger.gameObject.tag == "Respawn")
			{
				timeLeft += 15; 
				Destroy(myTrigger.gameObject);
			}
		// The !ending check stops a finish after a timeout from replacing the failure text.
		if(myTrigger.gameObject.tag == "Finish" && !ending)
			{
				ending = true;
				StartCoroutine("Finish");
				Destroy(myTrigger.gameObject);
			}
                    
    }

    IEnumerator Finish()
    {
        ending = true;
        yield return new WaitForSeconds(0.5f);
        missionUI.SetActive(true);
        endText.text = "MISSION COMPLETED";
        PlayerPrefs.SetFloat("armor", GlobalVar.Armor);
        PlayerPrefs.SetFloat("nitro", GlobalVar.Nitro);
        PlayerPrefs.SetInt("mission3_1", 1);
    }

    public void GameOver()
    {
        ending = true;
        missionUI.SetActive(true);
        endText.text = "MISSION FAILED";
    }
}
