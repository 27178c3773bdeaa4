/*
 * Shows one of four visual sets on the BMW and remembers the choice under "setBMW". Start restores
 * the saved set. Set hides all four first, then shows the chosen one.
 */
using UnityEngine;

public class setBMW : MonoBehaviour
{
	public GameObject set1;
	public GameObject set2;
	public GameObject set3;
	public GameObject set4;

	private void Start()
	{
		Set(PlayerPrefs.GetInt("setBMW"));
	}

	public void Set(int set)
	{
		Reset();
		switch (set)
		{
		case 1:
			set1.SetActive(true);
			PlayerPrefs.SetInt("setBMW", 1);
			break;
		case 2:
			set2.SetActive(true);
			// Sets 2 to 4 are shown either way but saved only if their "bSet" flag is 1, so an
			// unowned set is just a preview and the saved set returns on the next start.
			if (PlayerPrefs.GetInt("bSet2") == 1)
			{
				PlayerPrefs.SetInt("setBMW", 2);
			}
			break;
		case 3:
			set3.SetActive(true);
			if (PlayerPrefs.GetInt("bSet3") == 1)
			{
				PlayerPrefs.SetInt("setBMW", 3);
			}
			break;
		case 4:
			set4.SetActive(true);
			if (PlayerPrefs.GetInt("bSet4") == 1)
			{
				PlayerPrefs.SetInt("setBMW", 4);
			}
			break;
		}
	}

	private void Reset()
	{
		set1.SetActive(false);
		set2.SetActive(false);
		set3.SetActive(false);
		set4.SetActive(false);
	}
}
