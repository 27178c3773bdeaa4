/*
 * Same two-lap race logic as the other race mission, but success saves the mission3_5 flag. Player
 * laps count only when a Finish trigger follows a Respawn trigger. Failure comes from the
 * opponent's second lap or from armor at 0 or below, and the ending flag makes the first outcome
 * final.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mission15 : MonoBehaviour
{
    //check player next checkpoint
    public bool Check, Final;
    public Text endText, lap;
    public int lapCount;
    public GameObject missionUI, enemy;
    public int enemyCount;
    bool ending;
    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1f;
        AudioListener.volume = 1f;
        enemyCount = enemy.GetComponent<enemyLap>().lapCount;
    }

    void Update()
    {
        // The opponent's component is looked up every frame. Its second lap fails the mission only
        // while ending is still false.
        if (enemy.GetComponent<enemyLap>().lapCount == 2 && !ending)
        {
            GameOver();
        }
        if (GlobalVar.Armor <= 0) 
        {
            if(!ending) GameOver();
        }
        lap.text = "" + lapCount + "/2";
    }
    public void GameOver()
    {
        ending = true;
        missionUI.SetActive(true);
        endText.text = "MISSION FAILED";
    }
    IEnumerator Finish()
    {
        yield return new WaitForSeconds(2);
        missionUI.SetActive(true);
        endText.text = "MISSION COMPLETED";
        PlayerPrefs.SetFloat("armor", GlobalVar.Armor);
        PlayerPrefs.SetFloat("nitro", GlobalVar.Nitro);
        PlayerPrefs.SetInt("mission3_5", 1);
    }

    void OnTriggerEnter(Collider myTrigger)
    {

        if (myTrigger.gameObject.tag == "Respawn")
        {
            Check = true;
        }
        // Check is cleared once a lap is counted, so touching Finish again without passing Respawn
        // adds nothing. For example, Respawn, Finish, Finish gives one lap.
        if(myTrigger.gameObject.tag == "Finish")
        {
            if(Check == true)
            {
                Check = false;
                lapCount++;
            }
            if (lapCount == 2 && !ending)
            {
                // Ending is set now rather than when the coroutine resumes, which blocks GameOver
                // during the two-second delay.
                ending = true;
                StartCoroutine("Finish");
            }
        }
        
    }
}
