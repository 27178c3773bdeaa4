/*
 * Restores normal time scale and full volume, fades the black cover out over one second, and loads
 * "MainMenu" when Escape is pressed.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class map : MonoBehaviour
{
	public Image bg_black;

	private void Start()
	{
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		bg_black.CrossFadeAlpha(0f, 1f, false);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.Escape))
		{
			SceneManager.LoadScene("MainMenu");
		}
	}
}
