/*
 * Moves a rocket forward each physics step and destroys it after timeout seconds. Only Hit also
 * spawns the Explosion prefab where the rocket was.
 */
using UnityEngine;

public class Rocket : MonoBehaviour {
	
	public float speed = 10f;
	public float timeout = 3f;
	public float impact=5000;
	
	void FixedUpdate () {
		transform.Translate (Vector3.forward * speed * Time.deltaTime,Space.Self);
		
		if (timeout <= 0) {
			Destroy(gameObject);
		}
		
		timeout -= Time.deltaTime;
	}
	
		public void Hit(){
		Destroy(gameObject);
		Instantiate(Resources.Load("Explosion"),transform.position,transform.rotation);
	}
	
}
