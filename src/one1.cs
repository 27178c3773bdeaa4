using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Mission 1_1. Enemies stay still until the player stops in the brake zone. A cutscene then plays
/// and the mission is marked complete.
/// </summary>
public class one1 : MonoBehaviour
{
	public GameObject enemy1;
	public GameObject enemy2;
	public GameObject truck;
	public GameObject player;
	public GameObject advancedCam;
	public GameObject missionUI;
	public Text endText;

	private bool finish;

	private bool ending;

	private void Start()
	{
		Time.timeScale = 1f;
		AudioListener.volume = 1f;
		// Frozen so the enemies first move during the cutscene.
		enemy1.GetComponent<RCC_CarControllerV3>().canControl = false;
		enemy2.GetComponent<RCC_CarControllerV3>().canControl = false;
	}

	private void Update()
	{
		// Activating advancedCam inside Finish keeps this from starting the coroutine again;
		// ending keeps a failed mission from finishing.
		if (player.GetComponent<one1Player>().stopping && !advancedCam.activeSelf && !ending)
		{
			StartCoroutine("Finish");
		}
		// ending makes the failure screen appear only once.
		if (GlobalVar.Armor <= 0f && !ending)
		{
			GameOver();
		}
	}

	public void GameOver()
	{
		ending = true;
		missionUI.SetActive(true);
		endText.text = "MISSION FAILED";
	}

	/// <summary>
	/// Waits 1 s, starts the camera animation, releases the enemies 5 s later and shows the result
	/// 4 s after that, about 10 s in all, unless the mission failed meanwhile.
	/// </summary>
	private IEnumerator Finish()
	{
		GetComponent<Camera>().enabled = false;
		advancedCam.SetActive(true);
		yield return new WaitForSeconds(1f);
		advancedCam.GetComponent<Animation>().Play("Camera1_1");
		yield return new WaitForSeconds(5f);
		enemy1.GetComponent<RCC_CarControllerV3>().canControl = true;
		enemy2.GetComponent<RCC_CarControllerV3>().canControl = true;
		yield return new WaitForSeconds(4f);
		if (ending)
		{
			yield break;
		}
		missionUI.SetActive(true);
		endText.text = "MISSION COMPLETED";
		PlayerPrefs.SetFloat("armor", GlobalVar.Armor);
		PlayerPrefs.SetFloat("nitro", GlobalVar.Nitro);
		// Read back by the mission object whose number is "1_1".
		PlayerPrefs.SetInt("mission1_1", 1);
	}
}
