/*
 * Runs a two-lap race. A Respawn-tagged trigger arms the lap check, and the Finish-tagged trigger
 * counts a lap only when armed, then disarms it. Reaching two laps first completes the mission
 * after two seconds and saves armor, nitro and a completion flag. Otherwise the enemy's second lap
 * or zero armor fails it.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class mission13 : MonoBehaviour {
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
        // Both settings are global and survive scene loads, so they are restored to 1 at scene
        // start.
        Time.timeScale = 1;
        AudioListener.volume = 1;
        enemyCount = enemy.GetComponent<enemyLap>().lapCount;
    }
	
	// Update is called once per frame
	void Update () {

        // The mission fails only when the enemy's count equals exactly 2, read from enemyLap each
        // frame.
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
        PlayerPrefs.SetInt("mission3_3", 1);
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
					// Disarming means the next lap needs the Respawn trigger again. For example,
					// crossing Finish twice in a row adds only one lap.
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
