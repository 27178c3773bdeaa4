/*
 * Button handlers: load the Settlement scene, or leave the Photon room and load MainMenu.
 */
using UnityEngine;

public class UIcontrol : MonoBehaviour
{

    public void findMatch()
    {

	    Application.LoadLevel("Settlement");
    }


    public void backMenu()
    {
        PhotonNetwork.LeaveRoom();
        PhotonNetwork.LoadLevel("MainMenu");
    }

}
