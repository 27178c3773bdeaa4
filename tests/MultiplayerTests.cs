/*
 * Tests the networked game through the Photon API. The lobby connects and matches players into
 * two-seat rooms with spawn numbers and a countdown, and the race spawns the local car. Weapons,
 * projectiles, damage, pose sync and the HUD are covered too. rival is the second player that
 * ownership is measured against: InstantiateFor(rival, ...) makes objects it owns, while
 * Instantiate makes ones the local player owns. The tests drive the network by hand with OpenRoom,
 * OtherJoins, OtherLeaves, Receive and Trigger, then read room flags, custom properties, active
 * flags and sent messages.
 */
using System;
using System.Linq;
using ExitGames.Client.Photon;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

public class MultiplayerTests : World
{
    readonly PhotonPlayer rival = new PhotonPlayer("rival");

    static NM_Custom Lobby()
    {
        GameObject o = Obj("NetworkManager");
        o.AddComponent<PhotonView>();
        NM_Custom lobby = Wire(o.AddComponent<NM_Custom>());
        // These are the five search panels, all shown once the player is in a room.
        lobby.search_panel = Enumerable.Range(0, 5).Select(i => Obj("search" + i)).ToArray();
        return lobby;
    }

    /// <summary>
    /// Reads a custom property of the local player, such as its spawn slot or car.
    /// </summary>
    static object Property(string key) { return PhotonNetwork.player.customProperties[key]; }

    static bool[] Lamps(NM_Custom l)
    {
        return new[] { l.lampa_1.activeSelf, l.lampa_2.activeSelf, l.lampa_3.activeSelf, l.lampa_4.activeSelf };
    }

    /// <summary>
    /// Registers a prefab with the given tag and projectile component. It then instantiates it for
    /// the local player, or for owner when one is given.
    /// </summary>
    static GameObject Shot(string prefab, Type type, string tag, PhotonPlayer owner = null)
    {
        GameObject p = Engine.Prefab(prefab);
        p.tag = tag;
        Add(p, type);
        return owner == null ? PhotonNetwork.Instantiate(prefab, Vector3.zero, Quaternion.identity, 0)
            : PhotonNetwork.InstantiateFor(owner, prefab, Vector3.zero, Quaternion.identity);
    }

    [Fact]
    public void The_lobby_names_the_player_and_connects()
    {
        NM_Custom lobby = Lobby();
        // The first frame sets the Photon name to the local user's name and shows the connect
        // panel. The connection completes by the second frame, which hides the panel.
        Engine.Frame();
        Assert.Equal(Social.localUser.userName, PhotonNetwork.player.name);
        Assert.True(lobby.connect_panel.activeSelf);
        Engine.Frame();
        Assert.True(PhotonNetwork.connected);
        Assert.False(lobby.connect_panel.activeSelf);
    }

    [Fact]
    public void Find_match_creates_a_two_player_room_counts_down_and_loads_the_race()
    {
        NM_Custom lobby = Lobby();
        // The 0.04 s lets the lobby connect before matching.
        Engine.Run(0.04f);
        // A full one-seat room held by another player cannot be joined. JoinOrCreate therefore
        // makes a new visible, open, two-seat room, with this player as master in spawn 0.
        PhotonNetwork.OpenRoom(new PhotonPlayer("alone"), "0.1", 1);
        lobby.JoinOrCreate();
        Engine.Run(0.06f);
        Room room = PhotonNetwork.room;
        Assert.True(PhotonNetwork.isMasterClient && room.visible && room.open);
        Assert.Equal(2, room.maxPlayers);
        Assert.Equal(0, Property("spawn"));
        Assert.All(lobby.search_panel, p => Assert.True(p.activeSelf));
        Engine.Frame();
        // Lamps light per player. The master alone lights lampa_1, and the joining rival takes
        // spawn 1 and lights lampa_2.
        Assert.Equal(new[] { true, false, false, false }, Lamps(lobby));
        PhotonNetwork.OtherJoins(rival);
        Assert.Equal(1, rival.customProperties["spawn"]);
        Engine.Frame();
        Assert.Equal(new[] { true, true, false, false }, Lamps(lobby));

        // The room stays open through the 9.94 s run and closes on the following frame. lampa_3
        // lights about 1.2 s later and lampa_4 within 0.8 s more, and Race only becomes the active
        // scene after one further second.
        Engine.Run(9.94f);
        Assert.True(room.open);
        Engine.Frame();
        Assert.False(room.open);
        Engine.Run(1.18f);
        Assert.False(lobby.lampa_3.activeSelf);
        Engine.Frame();
        Assert.Equal(new[] { true, true, true, false }, Lamps(lobby));
        Engine.Run(0.8f);
        Assert.True(lobby.lampa_4.activeSelf);
        Assert.Equal("", SceneManager.GetActiveScene().name);
        Engine.Run(1f);
        Assert.Equal("Race", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void A_joining_player_takes_the_next_spawn_and_the_master_renumbers_when_one_leaves()
    {
        // A two-seat room held by rival has a free seat, so JoinOrCreate joins it as a non-master
        // in spawn 1.
        Room room = PhotonNetwork.OpenRoom(rival, "0.1", 2);
        NM_Custom lobby = Lobby();
        Engine.Run(0.04f);
        lobby.JoinOrCreate();
        Engine.Run(0.04f);
        Assert.Same(room, PhotonNetwork.room);
        Assert.False(PhotonNetwork.isMasterClient);
        Assert.Equal(1, Property("spawn"));
        PhotonNetwork.player.SetCustomProperties(new Hashtable { { "car", 2 } });
        // When rival leaves, this player becomes master and renumbers itself to spawn 0, and the
        // car property set earlier stays 2.
        PhotonNetwork.OtherLeaves(rival);
        Assert.True(PhotonNetwork.isMasterClient);
        Assert.Equal(new object[] { 0, 2 }, new[] { Property("spawn"), Property("car") });
    }

    [Fact]
    public void Leaving_the_lobby_goes_back_to_the_menu_and_find_match_opens_it()
    {
        UIcontrol ui = Add<UIcontrol>();
        PhotonNetwork.CreateRoom(null, new RoomOptions { maxPlayers = 2 }, TypedLobby.Default);
        Engine.Frame();
        // backMenu leaves the room at once, and MainMenu loads on the next frame. findMatch then
        // loads Settlement.
        ui.backMenu();
        Assert.Null(PhotonNetwork.room);
        Engine.Frame();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        ui.findMatch();
        Engine.Frame();
        Assert.Equal("Settlement", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void The_race_starts_with_the_local_players_car_at_its_spawn()
    {
        // Only Mustang and BMW are registered, and the BMW carries all three weapon components.
        Engine.Prefab("Mustang");
        Type[] weapons = { typeof(shotgunWeapon), typeof(RocketWeapon), typeof(plasmaWeapon) };
        GameObject bmw = Engine.Prefab("BMW");
        foreach (Type w in weapons) Add(bmw, w);
        PlayerPrefs.SetInt("Car", 2);
        PlayerPrefs.SetInt("weapon", 2);
        PhotonNetwork.player.SetCustomProperties(new Hashtable { { "spawn", 1 } });
        startRace race = Add<startRace>();
        race.cars = new[] { "Mustang", "BMW" };
        race.spawns = new[] { Obj("spawn0").transform, Obj("spawn1").transform };
        race.spawns[1].position = new Vector3(4, 0, 2);
        // Car 2 picks the second entry of cars, BMW. Spawn 1 places it at spawns[1], x = 4, owned
        // by this player, and weapon 2 enables only the second weapon component, the rocket one.
        Engine.Frame();
        GameObject car = GameObject.Find("BMW(Clone)");
        Assert.Equal(4f, car.transform.position.x);
        Assert.True(car.GetComponent<PhotonView>().isMine);
        Assert.Equal(new[] { false, true, false }, weapons.Select(w => ((Behaviour)car.GetComponentInChildren(w)).enabled));
    }

    [Theory]
    [InlineData(typeof(shotgunWeapon), typeof(BulletMP), "BulletMP")]
    [InlineData(typeof(RocketWeapon), typeof(RocketMP), "RocketMP")]
    [InlineData(typeof(plasmaWeapon), typeof(PlasmaMP), "PlasmaMP")]
    public void Weapons_fire_for_their_owner_once_per_cooldown(Type weapon, Type shot, string prefab)
    {
        Add(Engine.Prefab(prefab), shot);
        Add(Engine.Prefab("gun"), weapon);
        // Both the rival's gun and a local one exist. Only the local gun reacts to Fire1, so
        // exactly one projectile appears, owned locally and marked local.
        PhotonNetwork.InstantiateFor(rival, "gun", Vector3.zero, Quaternion.identity);
        PhotonNetwork.Instantiate("gun", Vector3.zero, Quaternion.identity, 0);
        CrossPlatformInputManager.SetButtonDown("Fire1");
        Engine.Frame();
        GameObject first = GameObject.Find(prefab + "(Clone)");
        dynamic projectile = first.GetComponent<Photon.PunBehaviour>();
        Assert.True(projectile.local);
        Assert.True(first.GetComponent<PhotonView>().isMine);
        // After the first shot is renamed no clone is left, so the rival's gun fired nothing.
        first.name = "first";
        Assert.Null(GameObject.Find(prefab + "(Clone)"));
        // No new projectile appears by 4.9 s, and one does by 5.1 s without another SetButtonDown
        // call, so the cooldown is about 5 s.
        Engine.Run(4.9f);
        Assert.Null(GameObject.Find(prefab + "(Clone)"));
        Engine.Run(0.2f);
        Assert.NotNull(GameObject.Find(prefab + "(Clone)"));
    }

    [Theory]
    [InlineData(typeof(BulletMP))]
    [InlineData(typeof(RocketMP))]
    [InlineData(typeof(PlasmaMP))]
    public void The_owners_projectile_flies_times_out_and_tells_the_others(Type type)
    {
        GameObject mine = Shot("shot", type, "Untagged");
        ((dynamic)mine.GetComponent<Photon.PunBehaviour>()).local = true;
        PhotonView view = mine.GetComponent<PhotonView>();
        GameObject theirs = PhotonNetwork.InstantiateFor(rival, "shot", Vector3.zero, Quaternion.identity);
        // Both copies travel 10 units along z in 1 s.
        Engine.Run(1f);
        Assert.Equal(10f, mine.transform.position.z, 3);
        Assert.Equal(10f, theirs.transform.position.z, 3);
        // By 3.1 s the owner's projectile has timed out. It is inactive, has sent WasHit to the
        // others and has left an explosion, while the rival's copy stays active.
        Engine.Run(2.1f);
        Assert.False(mine.activeInHierarchy);
        Assert.True(theirs.activeInHierarchy);
        Assert.Equal(new[] { "WasHit" }, view.sentToOthers);
        Assert.Equal(new[] { theirs }, PhotonNetwork.buffered);
        Assert.NotNull(GameObject.Find("Explosion(Clone)"));
    }

    [Fact]
    public void Only_the_owners_car_takes_others_shots_and_collisions_cost_armorMP()
    {
        GameObject prefab = Engine.Prefab("car");
        prefab.AddComponent<RCC_CarControllerV3>();
        prefab.AddComponent<AudioSource>();
        prefab.AddComponent<Rigidbody>();
        prefab.AddComponent<DamageMP>();
        GameObject car = PhotonNetwork.Instantiate("car", Vector3.zero, Quaternion.identity, 0);
        GameObject copy = PhotonNetwork.InstantiateFor(rival, "car", Vector3.zero, Quaternion.identity);
        // These values are read back later through the armorMP and nitroMP prefs.
        GlobalVar.ArmorMP = 16f;
        GlobalVar.NitroMP = 40f;
        Engine.Frame();
        GameObject own = Shot("BulletMP", typeof(BulletMP), "Bullet");
        GameObject bullet = Shot("BulletMP", typeof(BulletMP), "Bullet", rival);
        GameObject rocket = Shot("RocketMP", typeof(RocketMP), "Rocket", rival);
        // Hits on the rival's copy, and the player's own bullet, are both ignored, so both bullets
        // stay active.
        Engine.Trigger(copy, bullet, "Enter");
        Engine.Trigger(car, own, "Enter");
        Engine.Frame();
        Assert.True(own.activeInHierarchy && bullet.activeInHierarchy);
        // The rival's bullet and rocket that hit the owned car are removed, and the rocket raises
        // its upward velocity to 10000.
        Engine.Trigger(car, bullet, "Enter");
        Engine.Trigger(car, rocket, "Enter");
        Engine.Frame();
        Assert.False(bullet.activeInHierarchy || rocket.activeInHierarchy);
        Assert.Equal(10000f, car.GetComponent<Rigidbody>().velocity.y);

        // The copy's wall collision is ignored. The enemy and other-car collisions on the owned
        // car take armor from 16 to 2, 14 in all, and control stays on.
        Engine.Collide(copy, Obj("wall", "Wall"));
        Engine.Collide(car, Obj("enemy", "Enemy"));
        Engine.Collide(car, Obj("other car", "Player"));
        Assert.Equal(2f, GlobalVar.ArmorMP);
        Assert.True(car.GetComponent<RCC_CarControllerV3>().canControl);
        // The wall then ends control and saves armorMP as 0 and nitroMP as the current 40. A later
        // NitroMP of 5 is not written, so the pref keeps 40.
        Engine.Collide(car, Obj("wall", "Wall"));
        Engine.Frame();
        Assert.False(car.GetComponent<RCC_CarControllerV3>().canControl);
        Assert.Equal(new[] { 0f, 40f }, new[] { PlayerPrefs.GetFloat("armorMP"), PlayerPrefs.GetFloat("nitroMP") });
        GlobalVar.NitroMP = 5f;
        Engine.Frame();
        Assert.Equal(40f, PlayerPrefs.GetFloat("nitroMP"));
    }

    [Fact]
    public void A_multiplayer_enemy_takes_damage_per_hit_and_loses_control_at_zero()
    {
        GameObject enemy = Obj("enemy");
        RCC_CarControllerV3 control = enemy.AddComponent<RCC_CarControllerV3>();
        enemyMP hp = enemy.AddComponent<enemyMP>();
        Engine.Frame();
        // The tags are used exactly as written, including PlazmaMP. The three hits leave 55 armor,
        // and the enemy, player and wall collisions take 16 more, down to 39.
        Engine.Trigger(enemy, Shot("b", typeof(BulletMP), "BulletMP"), "Enter");
        Engine.Trigger(enemy, Shot("r", typeof(RocketMP), "RocketMP"), "Enter");
        Engine.Trigger(enemy, Shot("p", typeof(PlasmaMP), "PlazmaMP"), "Enter");
        Assert.Equal(55f, hp.enemyArmor);
        foreach (string tag in new[] { "Enemy", "Player", "Wall" })
            Engine.Collide(enemy, Obj(tag, tag));
        Assert.Equal(39f, hp.enemyArmor);
        // Setting armor to 0 directly is enough for control to be lost on the next frame.
        hp.enemyArmor = 0f;
        Engine.Frame();
        Assert.False(control.canControl);
    }

    [Fact]
    public void The_owner_sends_its_pose_and_a_remote_copy_eases_toward_the_one_received()
    {
        Add(Engine.Prefab("car"), typeof(sync));
        GameObject car = PhotonNetwork.Instantiate("car", new Vector3(1, 2, 3), Quaternion.identity, 0);
        GameObject copy = PhotonNetwork.InstantiateFor(rival, "car", Vector3.zero, Quaternion.identity);
        // The copy receives a target pose at x = 10 before the frame.
        copy.GetComponent<PhotonView>().Receive(new PhotonStream(false, new Vector3(10, 0, 0), Quaternion.identity));
        Engine.Frame();
        // The owner writes its position, then its rotation. The copy writes nothing and moves from
        // 0 only to x = 1 in one frame, easing toward 10 rather than jumping.
        Assert.Equal(new object[] { new Vector3(1, 2, 3), Quaternion.identity }, car.GetComponent<PhotonView>().written.sent);
        Assert.Null(copy.GetComponent<PhotonView>().written);
        Assert.Equal(1f, copy.transform.position.x, 3);
    }

    [Fact]
    public void The_multiplayer_hud_loads_armorMP_and_nitro_and_follows_them()
    {
        // The HP slider loads from armorMP but the nitro slider loads from nitro, not nitroMP.
        // Afterwards, HP follows GlobalVar.ArmorMP.
        PlayerPrefs.SetFloat("armorMP", 70f);
        PlayerPrefs.SetFloat("nitro", 20f);
        SaveLoadMP hud = Wire(Add<SaveLoadMP>());
        Engine.Frame();
        Assert.Equal(new[] { 70f, 20f }, new[] { hud.HPSlider.value, hud.NitroSlider.value });
        GlobalVar.ArmorMP = 12f;
        Engine.Frame();
        Assert.Equal(12f, hud.HPSlider.value);
    }
}
