/*
 * Spawns a networked BulletMP from this transform on the owner's client whenever Fire1 is held and
 * the cooldown has passed. The spawned bullet is set local so this client handles its expiry and
 * destroy.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
public class shotgunWeapon : Photon.PunBehaviour {
    private float timeLeft = 0f;
	public float cooldown = 5f;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (photonView.owner != PhotonNetwork.player)
            return;
        timeLeft -= Time.deltaTime;
        if (timeLeft <= 0 && CrossPlatformInputManager.GetButton("Fire1"))
        {
            // With the default cooldown of 5, holding Fire1 gives one shot every 5 seconds.
            timeLeft = cooldown;
            GameObject pref = PhotonNetwork.Instantiate("BulletMP", transform.position, transform.rotation, 0);
            pref.GetComponent<BulletMP>().local = true;
        }
    }
}
