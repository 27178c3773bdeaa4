/*
 * Runs a two-lap race. A Respawn-tagged trigger arms the lap check, and the Finish-tagged trigger
 * counts a lap only when armed. Two laps complete the mission after two seconds and save armor,
 * nitro and a completion flag. An enemy's second lap or zero armor first fails it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class mission4 : MonoBehaviour {
    public bool Check;
    public bool Final;
    public Text endText;
    public Text lap;
    public int lapCount;
    public GameObject missionUI;
    public GameObject enemy;
    public int enemyCount;
    bool ending;
    // Use this for initialization
    void Start () {
        // Time scale and global volume persist across scenes, so they are reset to 1 when the
        // mission starts.
        Time.timeScale = 1;
        AudioListener.volume = 1;
        enemyCount = enemy.GetComponent<enemyLap>().lapCount;
    }
	
	// Update is called once per frame
	void Update () {

        // The enemy's lapCount is polled each frame and compared with exactly 2.
        if(enemy.GetComponent<enemyLap>().lapCount == 2 && !ending)
        {
            GameOver();
        }

        if (GlobalVar.Armor <= 0 && !ending)
        {
            GameOver();
        }

        lap.text = "" + lapCount + "/2";

    }

    public void GameOver()
    {
        ending = true;
        missionUI.SetActive(true);
        endText.text = "MISSION FAILED";
    }

    IEnumerator Finish () {
        yield return new WaitForSeconds(2f);
        missionUI.SetActive(true);
        endText.text = "MISSION COMPLETED";
        PlayerPrefs.SetFloat("armor", GlobalVar.Armor);
        PlayerPrefs.SetFloat("nitro", GlobalVar.Nitro);
        PlayerPrefs.SetInt("mission1_4", 1);
    }

    void OnTriggerEnter(Collider myTrigger)
    {
		if(myTrigger.gameObject.tag == "Respawn")
			{
				Check = true;
			}
		if(myTrigger.gameObject.tag == "Finish")
			{
				if(Check)
				{
					// Example: Respawn then Finish gives 1 and disarms the check, so a second
					// Finish crossing without Respawn still leaves 1.
					lapCount++;
					Check = false;
				}
				if(lapCount == 2 && !ending)
				{
					ending = true;
                    StartCoroutine("Finish");
                }
			}
                    
    }
}
