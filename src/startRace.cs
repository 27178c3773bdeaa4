using UnityEngine;

/// <summary>
/// Race start: creates the local player's car over the network, the prefab picked by the "Car" that the
/// garage saved, at the spawn point picked by the player's "spawn" property, and leaves enabled only the
/// weapon that the garage saved as "weapon" (none for 0).
/// </summary>
public class startRace : MonoBehaviour
{
	public string[] cars;
	public Transform[] spawns;

	void Start()
	{
		Transform spawn = spawns[(int)PhotonNetwork.player.customProperties["spawn"]];
		GameObject car = PhotonNetwork.Instantiate(cars[PlayerPrefs.GetInt("Car") - 1], spawn.position, spawn.rotation, 0);
		int weapon = PlayerPrefs.GetInt("weapon");
		car.GetComponent<shotgunWeapon>().enabled = weapon == 1;
		car.GetComponent<RocketWeapon>().enabled = weapon == 2;
		car.GetComponent<plasmaWeapon>().enabled = weapon == 3;
	}
}
