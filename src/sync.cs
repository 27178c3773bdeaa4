/*
 * Syncs a networked object's pose through Photon: the owner streams position and rotation, and
 * other clients ease toward the last received values.
 */
using UnityEngine;

public class sync : Photon.MonoBehaviour
{

	private Vector3 correctPlayerPos;
	private Quaternion correctPlayerRot;

	void Update()
	{
		if (!photonView.isMine) {
			transform.position = Vector3.Lerp(transform.position, correctPlayerPos, Time.deltaTime * 5);
			transform.rotation = Quaternion.Lerp(transform.rotation, correctPlayerRot, Time.deltaTime * 5);
		}
	}

	void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
		if (stream.isWriting) {
			stream.SendNext(transform.position);
			stream.SendNext(transform.rotation);
		} else {
			// Reads must follow the write order: position first, then rotation.
			correctPlayerPos = (Vector3)stream.ReceiveNext();
			correctPlayerRot = (Quaternion)stream.ReceiveNext();
		}
	}
}
