/*
 * Pause mutes all audio, stops scaled time and shows the menu; Continue restores volume, time and
 * hides it.
 */
using UnityEngine;
public class pause : MonoBehaviour {
	public GameObject menu;
	void Start () {
		menu.SetActive(false);
	}
	public void Pause () 
	{
		
		AudioListener.volume= 0;
		Time.timeScale = 0;
		menu.SetActive(true);
	}

	public void Continue ()
	{
		AudioListener.volume = 1;
		Time.timeScale = 1.0f;
		menu.SetActive(false);
	}
}
