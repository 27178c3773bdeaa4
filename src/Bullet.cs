/*
 * Moves a projectile forward along its own axis each physics step, and destroys it after timeout
 * seconds or on Hit.
 */
using UnityEngine;

public class Bullet : MonoBehaviour {

	public float speed = 10f;
	public float timeout = 3f;
	public float impact=10000;

	void FixedUpdate () {
		transform.Translate (Vector3.forward * speed * Time.deltaTime,Space.Self);

		if (timeout <= 0) {
			Destroy(gameObject);
		}

		timeout -= Time.deltaTime;
	}

	public void Hit(){
		Destroy(gameObject);
	}

}
