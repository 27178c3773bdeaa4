// Stand-in for Photon PUN: the game server is not rebuilt. One local client in this process; rooms and other players
// live in-process too, and calls from the host stand for what other players do. Replies come on the next frame.
using System;
using System.Collections.Generic;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace ExitGames.Client.Photon
{
    /// <summary>A missing key reads as null.</summary>
    public class Hashtable : Dictionary<object, object>
    {
        public new object this[object key]
        {
            get { object value; return TryGetValue(key, out value) ? value : null; }
            set { base[key] = value; }
        }
    }
}

namespace Photon
{
    public class MonoBehaviour : UnityEngine.MonoBehaviour
    {
        public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
    }

    public class PunBehaviour : MonoBehaviour
    {
        public virtual void OnConnectedToMaster() { }
        public virtual void OnJoinedLobby() { }
        public virtual void OnCreatedRoom() { }
        public virtual void OnJoinedRoom() { }
        public virtual void OnPhotonPlayerConnected(PhotonPlayer newPlayer) { }
        public virtual void OnPhotonPlayerDisconnected(PhotonPlayer otherPlayer) { }
    }
}

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public enum PhotonTargets { All, Others }

public class PhotonPlayer
{
    public string name;
    public readonly Hashtable customProperties = new Hashtable();

    public PhotonPlayer(string name) { this.name = name; }

    /// <summary>Merged into the player's properties, which the whole room sees.</summary>
    public void SetCustomProperties(Hashtable propertiesToSet)
    {
        foreach (KeyValuePair<object, object> p in propertiesToSet)
            customProperties[p.Key] = p.Value;
    }
}

public class RoomOptions
{
    public bool isVisible = true;
    public byte maxPlayers;
}

public class TypedLobby
{
    public static readonly TypedLobby Default = new TypedLobby();
}

public class Room
{
    public string name;
    public bool open = true;
    public bool visible;
    public int maxPlayers;
    internal string version;
    internal PhotonPlayer master;
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
}

public class PhotonMessageInfo { }

public class PhotonStream
{
    readonly Queue<object> received;

    /// <summary>What a writing stream was sent, in order.</summary>
    public readonly List<object> sent = new List<object>();
    public bool isWriting { get; }

    /// <summary>A writing stream with no values, or a reading one built from the values received.</summary>
    public PhotonStream(bool write, params object[] values)
    {
        isWriting = write;
        received = new Queue<object>(values);
    }

    public void SendNext(object obj) { sent.Add(obj); }

    public object ReceiveNext() { return received.Dequeue(); }
}

public class PhotonView : UnityEngine.Component
{
    /// <summary>The RPCs sent to the other players, whose copies do not live in this process.</summary>
    public readonly List<string> sentToOthers = new List<string>();

    /// <summary>What the owner's components wrote in the last frame.</summary>
    public PhotonStream written;

    public PhotonPlayer owner { get; internal set; }
    public bool isMine { get { return owner == PhotonNetwork.player; } }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        if (target == PhotonTargets.All)
            Engine.Send(gameObject, methodName, parameters);
        else
            sentToOthers.Add(methodName);
    }

    internal void Serialize(PhotonStream stream) { Engine.Send(gameObject, "OnPhotonSerializeView", stream, new PhotonMessageInfo()); }

    /// <summary>Feeds this copy what its owner sent.</summary>
    public void Receive(PhotonStream stream) { Serialize(stream); }
}

public static class PhotonNetwork
{
    static readonly List<Room> rooms = new List<Room>();
    static string version;

    /// <summary>The network-instantiated objects that the server replays to players who join later.</summary>
    public static readonly List<GameObject> buffered = new List<GameObject>();

    public static bool autoJoinLobby = true;
    public static PhotonPlayer player { get; private set; } = new PhotonPlayer("");
    public static bool connected { get; private set; }
    public static Room room { get; private set; }

    /// <summary>The room's players in join order; outside a room, the local player alone.</summary>
    public static PhotonPlayer[] playerList { get { return room != null ? room.players.ToArray() : new[] { player }; } }

    public static bool isMasterClient { get { return room != null && room.master == player; } }

    internal static void Reset()
    {
        rooms.Clear();
        buffered.Clear();
        version = null;
        autoJoinLobby = true;
        player = new PhotonPlayer("");
        connected = false;
        room = null;
    }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        version = gameVersion;
        Engine.NextFrame(() =>
        {
            connected = true;
            Engine.Broadcast("OnConnectedToMaster");
            if (autoJoinLobby)
                Engine.Broadcast("OnJoinedLobby");
        });
        return true;
    }

    public static bool JoinLobby()
    {
        Engine.NextFrame(() => Engine.Broadcast("OnJoinedLobby"));
        return true;
    }

    /// <summary>Joins an open, visible room of the same version with space, else OnPhotonRandomJoinFailed.</summary>
    public static bool JoinRandomRoom()
    {
        Engine.NextFrame(() =>
        {
            Room found = rooms.FirstOrDefault(r => r.open && r.visible && r.version == version && r.players.Count < r.maxPlayers);
            if (found == null)
            {
                Engine.Broadcast("OnPhotonRandomJoinFailed");
                return;
            }
            found.players.Add(player);
            room = found;
            Engine.Broadcast("OnJoinedRoom");
        });
        return true;
    }

    /// <summary>A null name gets a new one; the creator is the master.</summary>
    public static bool CreateRoom(string roomName, RoomOptions roomOptions, TypedLobby typedLobby)
    {
        Engine.NextFrame(() =>
        {
            room = Open(roomName, player, version, roomOptions.maxPlayers, roomOptions.isVisible);
            Engine.Broadcast("OnCreatedRoom");
            Engine.Broadcast("OnJoinedRoom");
        });
        return true;
    }

    static Room Open(string roomName, PhotonPlayer creator, string gameVersion, int maxPlayers, bool visible)
    {
        Room opened = new Room { name = roomName ?? Guid.NewGuid().ToString(), master = creator, version = gameVersion, maxPlayers = maxPlayers, visible = visible };
        opened.players.Add(creator);
        rooms.Add(opened);
        return opened;
    }

    public static bool LeaveRoom()
    {
        if (room != null)
            Leave(room, player);
        room = null;
        return true;
    }

    /// <summary>The master passes to the next player in join order.</summary>
    static void Leave(Room left, PhotonPlayer leaving)
    {
        left.players.Remove(leaving);
        if (left.players.Count == 0)
            rooms.Remove(left);
        else if (left.master == leaving)
            left.master = left.players[0];
    }

    public static void LoadLevel(string levelName) { SceneManager.LoadScene(levelName); }

    public static void LoadLevel(int levelNumber) { Engine.LoadScene(levelNumber); }

    /// <summary>Copies the registered prefab into the scene with a PhotonView owned by the local player.</summary>
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        return InstantiateFor(player, prefabName, position, rotation);
    }

    /// <summary>Views owned here write their components' state every frame.</summary>
    internal static void SendViews()
    {
        foreach (PhotonView view in Engine.objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<PhotonView>()).ToList())
            if (view != null && view.owner != null && view.isMine)
                view.Serialize(view.written = new PhotonStream(true));
    }

    // What other players do, called by the host.

    /// <summary>Another player opens a visible room that JoinRandomRoom can find.</summary>
    public static Room OpenRoom(PhotonPlayer creator, string gameVersion, int maxPlayers)
    {
        return Open(null, creator, gameVersion, maxPlayers, true);
    }

    /// <summary>Another player joins the local client's room.</summary>
    public static void OtherJoins(PhotonPlayer other)
    {
        room.players.Add(other);
        Engine.Broadcast("OnPhotonPlayerConnected", other);
    }

    /// <summary>Another player leaves the local client's room.</summary>
    public static void OtherLeaves(PhotonPlayer other)
    {
        Leave(room, other);
        Engine.Broadcast("OnPhotonPlayerDisconnected", other);
    }

    /// <summary>A copy of the registered prefab owned by the given player.</summary>
    public static GameObject InstantiateFor(PhotonPlayer owner, string prefabName, Vector3 position, Quaternion rotation)
    {
        GameObject created = Engine.Instantiate(Engine.Load(prefabName), position, rotation, copy =>
        {
            PhotonView view = copy.GetComponent<PhotonView>() ?? copy.AddComponent<PhotonView>();
            view.owner = owner;
        });
        buffered.Add(created);
        return created;
    }

    /// <summary>Only the owner or the master may: the object leaves the buffer and is destroyed.</summary>
    public static void Destroy(GameObject targetGo)
    {
        if (!targetGo.GetComponent<PhotonView>().isMine && !isMasterClient)
        {
            Debug.LogError("Failed to network-destroy " + targetGo.name + ": not the owner or the master");
            return;
        }
        buffered.Remove(targetGo);
        UnityEngine.Object.Destroy(targetGo);
    }
}
