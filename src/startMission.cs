/*
 * Loads a scene named at runtime through setNumber, or reloads the active scene, showing a loading
 * object while loading.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class startMission : MonoBehaviour {
	
	public string sceneNum;
	public GameObject loading;
	public GameObject back;
	public GameObject start;
	// Use this for initialization
	void Start () {
		if (loading!=null) {
			loading.SetActive (false);
		}
		
	}

	public void setNumber(string sceneNumber){
		sceneNum = sceneNumber;
	}
	public void startMis(){
		// Back and start are hidden only when loading is assigned, so both must be set alongside
		// it.
		if (loading!=null) {
			loading.SetActive (true);
			back.SetActive(false);
			start.SetActive(false);
		}
		
		SceneManager.LoadScene (""+sceneNum);
	}


	public void Restart(){
		SceneManager.LoadScene (SceneManager.GetActiveScene().name);
	}



}
