using UnityEngine;

/// <summary>
/// Race start: creates the local player's car over the network, the prefab picked by its "car"
/// property at the spawn point picked by its "spawn" property.
/// </summary>
public class startRace : MonoBehaviour
{
	public string[] cars;
	public Transform[] spawns;

	void Start()
	{
		Transform spawn = spawns[(int)PhotonNetwork.player.customProperties["spawn"]];
		PhotonNetwork.Instantiate(cars[(int)PhotonNetwork.player.customProperties["car"]], spawn.position, spawn.rotation, 0);
	}
}
