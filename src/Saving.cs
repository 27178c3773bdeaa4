/*
 * Seeds default save data in PlayerPrefs on the first launch and leaves it untouched afterwards.
 * The firstRun key is the guard: an absent key reads as 0, so the defaults get written, and
 * storing 1 at the end makes every later Awake skip the block.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Saving : MonoBehaviour {
    int firstRun;
	// Use this for initialization
	void Awake ()
    {
        firstRun = PlayerPrefs.GetInt("firstRun");
        Debug.Log(firstRun);
        // Writes twenty mission flags in four groups of five at 0, with mission scripts later
        // setting theirs to 1. Armor and nitro start full at 100 and money at 0.
        if(firstRun == 0)
        {
            PlayerPrefs.SetInt("mission1_1", 0);
            PlayerPrefs.SetInt("mission1_2", 0);
            PlayerPrefs.SetInt("mission1_3", 0);
            PlayerPrefs.SetInt("mission1_4", 0);
            PlayerPrefs.SetInt("mission1_5", 0);
            PlayerPrefs.SetInt("mission2_1", 0);
            PlayerPrefs.SetInt("mission2_2", 0);
            PlayerPrefs.SetInt("mission2_3", 0);
            PlayerPrefs.SetInt("mission2_4", 0);
            PlayerPrefs.SetInt("mission2_5", 0);
            PlayerPrefs.SetInt("mission3_1", 0);
            PlayerPrefs.SetInt("mission3_2", 0);
            PlayerPrefs.SetInt("mission3_3", 0);
            PlayerPrefs.SetInt("mission3_4", 0);
            PlayerPrefs.SetInt("mission3_5", 0);
            PlayerPrefs.SetInt("mission4_1", 0);
            PlayerPrefs.SetInt("mission4_2", 0);
            PlayerPrefs.SetInt("mission4_3", 0);
            PlayerPrefs.SetInt("mission4_4", 0);
            PlayerPrefs.SetInt("mission4_5", 0);
            PlayerPrefs.SetFloat("armor", 100);
            PlayerPrefs.SetFloat("nitro", 100);
            PlayerPrefs.SetInt("money", 0);
            PlayerPrefs.SetInt("firstRun", 1);
        }
        
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
