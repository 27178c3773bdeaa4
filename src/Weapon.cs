using UnityEngine;

public class Weapon : MonoBehaviour {

	private float timeLeft=0f;
	public float cooldown = 1f;
    public GameObject bullet;
    AudioSource audio1;
    // Use this for initialization
    void Start () 
    {
        audio1 = GetComponent<AudioSource>();
    }
	
	// Update is called once per frame
	void Update () {
		timeLeft -= Time.deltaTime;
	}

	/// <summary>
	/// Fires only after the cooldown has run out; calls during the cooldown are ignored. Needs an
	/// AudioSource.
	/// </summary>
	public void Shoot(){
		if (timeLeft <= 0) {
			timeLeft = cooldown;		
			Instantiate (bullet,transform.position,transform.rotation);
            audio1.Play();
        }	
	}

}
