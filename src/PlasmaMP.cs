using UnityEngine;


public class PlasmaMP : Photon.PunBehaviour {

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
		Destroy (gameObject);
		Instantiate(Resources.Load("Explosion"),transform.position, transform.rotation);
	}
}
