/*
 * Shows one of four assigned objects picked by number and saves the pick in PlayerPrefs,
 * reapplying the saved pick on Start.
 */
using UnityEngine;

public class setMustang : MonoBehaviour {

	public GameObject set1;
	public GameObject set2;
	public GameObject set3;
	public GameObject set4;

	// Use this for initialization
	void Start () {
		Set (PlayerPrefs.GetInt ("setMustang"));
	}
	public void Set(int set){
		// Hiding all four first leaves at most one active; a number outside 1 to 4, such as the 0
		// read for an unsaved key, shows none.
		Reset ();
		switch (set) {
		case 1:
			set1.SetActive (true);
			PlayerPrefs.SetInt ("setMustang", 1);
			break;
		case 2:
			set2.SetActive (true);
			// Set 2 is shown regardless, but saved only when the mSet2 flag is 1.
			if (PlayerPrefs.GetInt ("mSet2") == 1) {
				PlayerPrefs.SetInt ("setMustang", 2);
			}
			break;
		case 3:
			set3.SetActive (true);
			if (PlayerPrefs.GetInt ("mSet3") == 1) {
				PlayerPrefs.SetInt ("setMustang", 3);
			}
			break;
		case 4:
			set4.SetActive (true);
			if (PlayerPrefs.GetInt ("mSet4") == 1) {
				PlayerPrefs.SetInt ("setMustang", 4);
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
