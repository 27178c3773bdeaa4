/*
 * Keeps its object alive across scene loads and stops its AudioSource whenever the active scene is
 * named 1-1.
 */
using UnityEngine;

public class audioManager : MonoBehaviour {

    public  AudioClip main,racing;
	private static bool ok=true;
	private AudioSource audioS;
	private UnityEngine.SceneManagement.Scene scene;



	// Use this for initialization
	void Awake () 
	{
		audioS = GetComponent<AudioSource>();

		DontDestroyOnLoad (gameObject);
	}
	
	// Update is called once per frame
	void Update () {

 
        // Because of the isPlaying check, Stop runs once per playback rather than every frame
        // while 1-1 is active.
        if (audioS.isPlaying)
        {
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "1-1")
            {
                audioS.Stop();
            }
        }

       
	}
	
}
