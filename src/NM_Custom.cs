/*
 * Matchmaking through Photon: Start connects to the master server with automatic lobby joining
 * off, and JoinOrCreate leads to a random room or a new two-player room. Each room member carries
 * "spawn" and "car" custom properties, with spawn set to the player's index in the player list.
 * Once in a room, StartGame shows the player count on the lamps for ten seconds, closes the room,
 * runs a lamp countdown and sends an RPC telling every client to load the race scene.
 */
using UnityEngine;
using ExitGames.Client.Photon;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class NM_Custom : Photon.PunBehaviour
{
	public GameObject lampa_1;
	public GameObject lampa_2;
	public GameObject lampa_3;
	public GameObject lampa_4;
	public GameObject[] search_panel;
	public GameObject connect_panel;
    
    public int playerCount;
    /// <summary>
    /// True only during the first ten seconds of StartGame; while set, Update mirrors the player
    /// count on the lamps.
    /// </summary>
    private bool connect;

    void Awake()
    {
        // With auto-join off, the lobby is entered only through JoinOrCreate, so connecting alone
        // does not start matchmaking.
        PhotonNetwork.autoJoinLobby = false;
    }

    // Use this for initialization
    void Start()
    {

        PhotonNetwork.player.name = UnityEngine.Social.localUser.userName;

        connect = false;
        lampa_1.SetActive(false);
        lampa_2.SetActive(false);
        lampa_3.SetActive(false);
        lampa_4.SetActive(false);
        for (int i = 0; i < search_panel.Length; i++)
        {
            search_panel[i].SetActive(false);
        }

        // Shown after the panels are hidden, so the connecting indicator stays up until
        // OnConnectedToMaster.
        if (!PhotonNetwork.connected)
        {
            search_panel[4].SetActive(true);
            connect_panel.SetActive(true);
        }
        // The "0.1" string is the game version; Photon only matches clients that connect with the
        // same version string.
        PhotonNetwork.ConnectUsingSettings("0.1");
    }

    void Update()
    {
        if (connect)
        {
            // One lamp per player, e.g. two players light lamps 1 and 2; counts outside 1–4 leave
            // the lamps as they were.
            switch (PhotonNetwork.playerList.Length)
            {
                case 1:
                    {
                        lampa_1.SetActive(true);
                        lampa_2.SetActive(false);
                        lampa_3.SetActive(false);
                        lampa_4.SetActive(false);
                    }
                    break;
                case 2:
                    {
                        lampa_1.SetActive(true);
                        lampa_2.SetActive(true);
                        lampa_3.SetActive(false);
                        lampa_4.SetActive(false);
                    }
                    break;
                case 3:
                    {
                        lampa_1.SetActive(true);
                        lampa_2.SetActive(true);
                        lampa_3.SetActive(true);
                        lampa_4.SetActive(false);
                    }
                    break;
                case 4:
                    {
                        lampa_1.SetActive(true);
                        lampa_2.SetActive(true);
                        lampa_3.SetActive(true);
                        lampa_4.SetActive(true);
                    }
                    break;
            }
        }
    }

	public void JoinOrCreate()
	{
		// Find match: joining the lobby leads on to JoinRandomRoom, or CreateRoom when none has space.
		PhotonNetwork.JoinLobby();
	}
    public override void OnJoinedLobby()
    {
        Debug.Log("JoinRandom");
        PhotonNetwork.JoinRandomRoom();
    }
	
    public override void OnConnectedToMaster()
	{ 
		connect_panel.SetActive(false);
		search_panel[4].SetActive(false);
	}
	public void OnPhotonRandomJoinFailed()
	{
		Debug.Log("Can't join random room!");
		// Used when no random room could be joined: visible so other players' random joins can
		// find it, and capped at two players.
		RoomOptions ro = new RoomOptions() { isVisible = true, maxPlayers = 2 };
		PhotonNetwork.CreateRoom(null, ro, TypedLobby.Default);
	}

    public override void OnPhotonPlayerConnected(PhotonPlayer newPlayer)
    {
        if (PhotonNetwork.isMasterClient)
        {
            // The new player is last in the list, so with the master plus one joiner the length is
            // 2 and spawn becomes 1; car starts at 0.
            SetCustomProperties(newPlayer, 0, PhotonNetwork.playerList.Length - 1);
        }
    }

    public override void OnPhotonPlayerDisconnected(PhotonPlayer disconnetedPlayer)
    {
        if (PhotonNetwork.isMasterClient)
        {
            // Renumbers spawns 0, 1, ... in player-list order after someone leaves, keeping each
            // player's stored car value.
            int i = 0;
            foreach (var p in PhotonNetwork.playerList)
            {
                SetCustomProperties(p, (int)p.customProperties["car"], i++);
            }
        }
    }

    public override void OnCreatedRoom()
    {
        SetCustomProperties(PhotonNetwork.player, 0, PhotonNetwork.playerList.Length - 1);
    }
    public override void OnJoinedRoom()
    {
        // The local player takes the last index, as in OnPhotonPlayerConnected; every client that
        // joins starts its own StartGame.
        SetCustomProperties(PhotonNetwork.player,0, PhotonNetwork.playerList.Length - 1);
		StartCoroutine("StartGame");
        
    }

    private void SetCustomProperties(PhotonPlayer player, int car, int position)
    {
        ExitGames.Client.Photon.Hashtable prop = new ExitGames.Client.Photon.Hashtable()
        {
            {"spawn",position},{"car",car}
            
        };
        player.SetCustomProperties(prop);
    }

    IEnumerator StartGame()
	{
        connect = true;
		
		for (int i = 0; i < search_panel.Length;i++ )
		{
			search_panel[i].SetActive(true);
		}
        yield return new WaitForSeconds(10);
        connect = false;
        // Closing the room stops further players from joining once the ten-second gathering window
        // ends.
        PhotonNetwork.room.open = false;
		// Countdown: lamps turn on at 0, 1, 1.2 and 2 seconds, and the race load is sent one
		// second after the last.
		lampa_1.SetActive(true);
		yield return new WaitForSeconds(1);
		lampa_2.SetActive(true);
		yield return new WaitForSeconds(0.2f);
		lampa_3.SetActive(true);
		yield return new WaitForSeconds(0.8f);
		lampa_4.SetActive(true);
		yield return new WaitForSeconds(1);
		

        // PhotonTargets.All also runs LoadRace on the sending client.
        photonView.RPC("LoadRace", PhotonTargets.All);
	}
	
	[PunRPC]
    public void LoadRace()
    {
        PhotonNetwork.room.open = false;
        PhotonNetwork.LoadLevel(3); 
    }

}
