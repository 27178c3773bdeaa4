/*
 * When the car enters the trigger named "Brake Zone 0", player control is taken away and every
 * physics step holds the brake input at 3. one1 watches stopping to start its finish sequence.
 */
using UnityEngine;

public class one1Player : MonoBehaviour
{
	private float brakeInput = 3f;

	private float maximumSpeedInBrakeZone;

	public bool stopping;

	private void FixedUpdate()
	{
		if (stopping)
		{
			gameObject.GetComponent<RCC_CarControllerV3>().brakeInput = brakeInput;
		}
	}

	private void OnTriggerEnter(Collider myTrigger)
	{
		if (myTrigger.gameObject.name == "Brake Zone 0")
		{
			gameObject.GetComponent<RCC_CarControllerV3>().canControl = false;
			stopping = true;
		}
	}
}
