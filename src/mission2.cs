/*
 * Fails the mission when the countdown runs out or armor reaches zero. It wins once the enemy's
 * enemyHP component reports destroyEnemy. After a two-second delay the win shows the completion
 * panel, deactivates the player and saves armor, nitro and a completion flag.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class mission2 : MonoBehaviour {
    public Text timeLeftText;
    public Text endText;
    public GameObject missionUI;
    public GameObject enemy;
    public GameObject player;
    public float timeLeft = 0f;
    bool ending;

    // Use this for initialization
    void Start () {
        Time.timeScale = 1;
        AudioListener.volume = 1;
    }
	
	// Update is called once per frame
	void Update () {

        if (timeLeft > 0 && !ending)
        {
            timeLeft -= Time.deltaTime;
        }
        timeLeftText.text = "TIME LEFT\n" + (int)timeLeft;

        // The kill is tested before the timeout, so if both happen in one frame, the win is kept.
        if(enemy.GetComponent<enemyHP>().destroyEnemy && !ending)
        {
            Win();
        }

        if (timeLeft <= 0 && !ending)
        {
            GameOver();
        }

        if( GlobalVar.Armor <= 0 && !ending)
        {
            GameOver();
        }

    }

    public void Win()
    {
        // ending is set before the two-second wait, so Update cannot call GameOver or start a
        // second Finish meanwhile.
        ending = true;
        StartCoroutine("Finish");
    }

    public void GameOver()
    {
        ending = true;
        missionUI.SetActive(true);
        player.SetActive(false);
        endText.text = "MISSION FAILED";
    }

    IEnumerator Finish () {
        yield return new WaitForSeconds(2f);
        missionUI.SetActive(true);
        player.SetActive(false);
        endText.text = "MISSION COMPLETED";
        PlayerPrefs.SetFloat("armor", GlobalVar.Armor);
        PlayerPrefs.SetFloat("nitro", GlobalVar.Nitro);
        PlayerPrefs.SetInt("mission1_2", 1);
    }
}
