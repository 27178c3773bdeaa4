/*
 * When a collider tagged PitExit leaves this trigger, the car receives a GameOver message.
 */
using UnityEngine;

public class bochka : MonoBehaviour {
	public GameObject car;
	void OnTriggerExit(Collider myTrigger){
		if (myTrigger.gameObject.tag == "PitExit") {
			car.SendMessage("GameOver");
		}
	}
}
