/*
 * Runs a two-lap race against one opponent, whose lap count is read from its enemyLap component
 * every frame. If the player finishes two laps first, the result panel appears after two seconds
 * and armor, nitro and the mission3_4 flag are saved. If the opponent reaches two laps first, or
 * armor drops to 0 or below, MISSION FAILED is shown instead. The ending flag keeps whichever
 * outcome happens first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class mission14 : MonoBehaviour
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
        // The opponent's lap count is re-read every frame, so reaching 2 fails the mission only
        // while no outcome is set yet.
        if (enemy.GetComponent<enemyLap>().lapCount == 2 && !ending)
        {
            GameOver();
        }
        if (GlobalVar.Armor <= 0)
        {
            if (!ending) GameOver();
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
        PlayerPrefs.SetInt("mission3_4", 1);
    }

    void OnTriggerEnter(Collider myTrigger)
    {

        if (myTrigger.gameObject.tag == "Respawn")
        {
            Check = true;
        }
        if (myTrigger.gameObject.tag == "Finish")
        {
            if (Check == true)
            {
                Check = false;
                lapCount++;
            }
            // Checked on every Finish entry. Setting ending before the coroutine's two-second wait
            // stops a late opponent lap or armor loss from overwriting the win.
            if (lapCount == 2 && !ending)
            {
                ending = true;
                // The coroutine is started by name, so this string must match the Finish method
                // exactly.
                StartCoroutine("Finish");
            }
        }

    }
}
