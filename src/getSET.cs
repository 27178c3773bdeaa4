using UnityEngine;

/// <summary>
/// Shows the set number saved under carName on start. Set only turns the chosen object on and
/// never hides the others.
/// </summary>
public class getSET : MonoBehaviour
{
	public string carName;
	public int setNumber;
	public GameObject set1;
	public GameObject set2;
	public GameObject set3;
	public GameObject set4;

	private void Start()
	{
		setNumber = PlayerPrefs.GetInt(carName);
		Set(setNumber);
	}

	public void Set(int set)
	{
		// Values outside 1..4 change nothing.
		switch (set)
		{
		case 1:
			set1.SetActive(true);
			break;
		case 2:
			set2.SetActive(true);
			break;
		case 3:
			set3.SetActive(true);
			break;
		case 4:
			set4.SetActive(true);
			break;
		}
	}
}
