/*
 * Shows one of four truck objects by number and stores the pick under setTruck, restoring it on
 * Start.
 */
using UnityEngine;

public class setTruck : MonoBehaviour {
	
	public GameObject set1;
	public GameObject set2;
	public GameObject set3;
	public GameObject set4;
	
	// Use this for initialization
	void Start () {
		Set (PlayerPrefs.GetInt ("setTruck"));
	}
	public void Set(int set){
		// Clearing all four first keeps a single active set; values outside 1 to 4, including 0
		// for a missing key, show nothing.
		Reset ();
		switch (set) {
		case 1:
			set1.SetActive (true);
			PlayerPrefs.SetInt ("setTruck", 1);
			break;
		case 2:
			set2.SetActive (true);
			// Shown either way, but remembered only when tSet2 is 1.
			if (PlayerPrefs.GetInt ("tSet2") == 1) {
				PlayerPrefs.SetInt ("setTruck", 2);
			}
			break;
		case 3:
			set3.SetActive (true);
			if (PlayerPrefs.GetInt ("tSet3") == 1) {
				PlayerPrefs.SetInt ("setTruck", 3);
			}
			break;
		case 4:
			set4.SetActive (true);
			if (PlayerPrefs.GetInt ("tSet4") == 1) {
				PlayerPrefs.SetInt ("setTruck", 4);
			}
			break;
		}
	}
	void Reset(){
		set1.SetActive (false);
		set2.SetActive (false);
		set3.SetActive (false);
		set4.SetActive (false);
	}
	
}
