using UnityEngine;

public class RocketMP : Photon.PunBehaviour {
	
	public bool local;
	public float speed = 10f;
	public float timeout = 3f;
	public float impact=10000;

	void FixedUpdate () {
		transform.Translate (Vector3.forward * speed * Time.deltaTime,Space.Self);
		
		// Remote copies only move; the owner alone times out and triggers destruction.
		if (local == false) 
			return;
		
		if (timeout <= 0) {
			Hit();
			// Disabled so further fixed steps before the destroy do not hit again.
			enabled = false;
		}
		
		timeout -= Time.deltaTime;
	}
	
	public void Hit(){
		// Other clients are told first, then this copy is destroyed.
		photonView.RPC ("WasHit", PhotonTargets.Others);
		WasHit ();
	}
	
	[PunRPC]
	public void WasHit(){
		// The owner's network destroy also takes the rocket out of the room's buffer, so players who
		// join later do not create it.
		if (local)
			PhotonNetwork.Destroy (gameObject);
		else
			Destroy (gameObject);
		Instantiate(Resources.Load("Explosion"),transform.position, transform.rotation);
	}
}
