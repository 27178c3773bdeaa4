/*
 * Empty component; its Start and Update do nothing.
 */
using UnityEngine;

public class rotateCarMission : MonoBehaviour
{
	private void Start()
	{
	}

	private void Update()
	{
	}
}
