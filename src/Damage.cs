/*
 * On trigger contact, sends Hit to projectiles and to objects tagged player or enemy. A rocket
 * also plays the sound and pushes this body upward by the rocket's impact.
 */
using UnityEngine;

public class Damage : MonoBehaviour
{
    AudioSource audio1;
    // Use this for initialization
    void Start () 
    {
        audio1 = GetComponent<AudioSource>();
    }

    void OnTriggerEnter(Collider other) {
		if(other.tag == "Bullet"){
			other.SendMessage("Hit");
		}
		if(other.tag == "Rocket"){
            audio1.Play();
            Rocket rocket = other.GetComponent<Rocket> ();
			// The impulse is applied at the rocket's position, so a hit away from the centre also
			// adds spin.
			GetComponent<Rigidbody> ().AddForceAtPosition (Vector3.up * rocket.impact, other.transform.position, ForceMode.Impulse);
			other.SendMessage("Hit");
		}
        if (other.tag == "Plazma")
        {
            other.SendMessage("Hit");
        }
        if (other.tag == "player" || other.tag == "enemy")
        {     
                 other.SendMessage("Hit");    
        }
    }
}
