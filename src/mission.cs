/*
 * A mission entry that counts as completed when "mission" plus number is saved as 1. Each frame it
 * is shown only while prevMission's mission component reports completed.
 */
using UnityEngine;

public class mission : MonoBehaviour
{
	public string number;
	public bool completed;
	public GameObject prevMission;

	private void Start()
	{
		if (PlayerPrefs.GetInt("mission" + number) == 1)
		{
			completed = true;
		}
	}

	private void Update()
	{
		if (prevMission.GetComponent<mission>().completed)
		{
			gameObject.SetActive(true);
		}
		else if (!prevMission.GetComponent<mission>().completed)
		{
			gameObject.SetActive(false);
		}
	}
}
