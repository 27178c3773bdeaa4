/*
 * Runs the campaign's game scripts on the stub engine and judges them by what a player would see:
 * scenes loaded, objects shown or hidden, the result text and the PlayerPrefs keys that mark a
 * mission as done. Each test builds its objects with World's helpers and moves time on with
 * Engine.Frame or Engine.Run. Engine.Trigger and Engine.Collide are called directly in place of
 * physics contacts. Mission and One1 attach a mission script, wire it and hide its result screen,
 * so a test can catch the moment that screen appears. GlobalVar.Armor is static and read by every
 * mission; tests set it to 0 after building one to force a failure, and call Fresh between phases,
 * after which the checked keys read 0 again.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CampaignTests : World
{
    /// <summary>
    /// The contact takes effect at once, with no frame needed, as the checks straight after Enter
    /// show.
    /// </summary>
    static void Enter(GameObject car, string name, string tag = "Untagged")
    {
        Engine.Trigger(car, Obj(name, tag), "Enter");
    }

    /// <summary>A mission script on the player's car, wired as its scene holds it, with its result screen hidden.</summary>
    static dynamic Mission(Type type, float timeLeft = 30f)
    {
        // Armor is static and tests drop it to 0 to force failures, so each new mission starts
        // from 100 and does not fail on its first frame.
        GlobalVar.Armor = 100f;
        GameObject car = Obj("car", "Player");
        car.AddComponent<RCC_CarControllerV3>();
        car.AddComponent<AudioSource>();
        // dynamic lets the tests reach each mission's own fields (timeLeft, enemy, lapCount,
        // endText) although the mission types share no base type for them.
        dynamic m = Wire(Add(car, type));
        // Hidden here so a test can tell the result screen appearing apart from its state at
        // start.
        m.missionUI.SetActive(false);
        // Setting a field the type lacks through dynamic throws a RuntimeBinderException, so
        // timeLeft and enemy are touched only on missions that declare them.
        if (type.GetField("timeLeft") != null)
            m.timeLeft = timeLeft;
        if (type.GetField("enemy") != null)
            m.enemy.AddComponent<enemyLap>();
        return m;
    }

    [Fact]
    public void First_run_seeds_the_save_and_a_second_launch_keeps_it()
    {
        // The first frame seeds the save: firstRun 1, the mission keys and money 0, armor and
        // nitro 100.
        Add<Saving>();
        Engine.Frame();
        Assert.Equal(new[] { 1, 0, 0, 0 }, new[] { PlayerPrefs.GetInt("firstRun"), PlayerPrefs.GetInt("mission1_1"), PlayerPrefs.GetInt("mission4_5"), PlayerPrefs.GetInt("money") });
        Assert.Equal(new[] { 100f, 100f }, new[] { PlayerPrefs.GetFloat("armor"), PlayerPrefs.GetFloat("nitro") });
        PlayerPrefs.SetInt("mission1_1", 1);
        PlayerPrefs.SetFloat("armor", 40f);

        // The checks below expect the values written above to survive the relaunch, so Saving must
        // not seed again once firstRun is 1.
        Engine.Reset(prefs);
        Add<Saving>();
        Engine.Frame();
        Assert.Equal(1, PlayerPrefs.GetInt("mission1_1"));
        Assert.Equal(40f, PlayerPrefs.GetFloat("armor"));
    }

    [Fact]
    public void Map_fades_in_and_escape_returns_to_the_main_menu()
    {
        Open("map");
        // Freezing time first shows that the map sets timeScale back to 1 on its first frame while
        // the black background fades to alpha 0.
        Time.timeScale = 0f;
        map m = Wire(Add<map>());
        Engine.Frame();
        Assert.Equal(0f, m.bg_black.alpha);
        Assert.Equal(1f, Time.timeScale);
        // The scene switch to MainMenu happens only on the frame after the key press.
        Engine.Press(KeyCode.Escape);
        Engine.Frame();
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void A_mission_entry_shows_only_while_its_previous_mission_is_completed()
    {
        // With mission1_1 done, the 1_2 entry, whose previous is 1_1, stays shown; the 1_3 entry
        // hides because mission1_2 was never set. The first entry names itself as its previous.
        PlayerPrefs.SetInt("mission1_1", 1);
        mission first = Add<mission>("1_1");
        first.number = "1_1";
        first.prevMission = first.gameObject;
        mission second = Add<mission>("1_2");
        second.number = "1_2";
        second.prevMission = first.gameObject;
        mission third = Add<mission>("1_3");
        third.number = "1_3";
        third.prevMission = second.gameObject;
        Engine.Frame();
        Assert.True(second.gameObject.activeSelf);
        Assert.False(third.gameObject.activeSelf);
    }

    [Fact]
    public void Starting_a_mission_shows_loading_and_loads_its_scene_and_restart_reloads_it()
    {
        Open("map");
        startMission s = Wire(Add<startMission>());
        Engine.Frame();
        Assert.False(s.loading.activeSelf);
        s.setNumber("1-2");
        // startMis shows the loading screen and hides the back and start buttons at once, but the
        // scene changes only on the next frame.
        s.startMis();
        Assert.Equal(new[] { true, false, false }, new[] { s.loading.activeSelf, s.back.activeSelf, s.start.activeSelf });
        Engine.Frame();
        Assert.Equal("1-2", SceneManager.GetActiveScene().name);

        // The counter is hooked up after the first load, so it sees only the reload: Restart must
        // reload the same scene exactly once.
        int loads = 0;
        SceneManager.sceneLoaded += scene => loads++;
        s.Restart();
        Engine.Frame();
        Assert.Equal(1, loads);
        Assert.Equal("1-2", SceneManager.GetActiveScene().name);
    }

    /// <summary>
    /// Mission 1_1 sits on the main camera; the cutscene camera and result screen start hidden so
    /// the test can watch them appear.
    /// </summary>
    one1 One1()
    {
        GameObject cam = Obj("Main Camera", "MainCamera");
        cam.AddComponent<Camera>();
        one1 m = Wire(cam.AddComponent<one1>());
        m.enemy1.AddComponent<RCC_CarControllerV3>();
        m.enemy2.AddComponent<RCC_CarControllerV3>();
        m.player.AddComponent<RCC_CarControllerV3>();
        m.player.AddComponent<one1Player>();
        m.advancedCam.AddComponent<Animation>();
        m.advancedCam.SetActive(false);
        m.missionUI.SetActive(false);
        return m;
    }

    [Fact]
    public void Mission1_1_stops_in_the_brake_zone_plays_the_cutscene_and_completes()
    {
        // Values other than the seeded 100 show that completion saves the current armor and nitro.
        GlobalVar.Armor = 80f;
        GlobalVar.Nitro = 50f;
        one1 m = One1();
        RCC_CarControllerV3 car = m.player.GetComponent<RCC_CarControllerV3>(), enemy = m.enemy1.GetComponent<RCC_CarControllerV3>();
        Engine.Frame();
        Assert.False(enemy.canControl);
        // Entering the zone takes control away at once; the next frame brakes with input 3 and
        // swaps the main camera for the cutscene camera.
        Enter(m.player, "Brake Zone 0");
        Assert.False(car.canControl);
        Engine.Frame();
        Assert.Equal(3f, car.brakeInput);
        Assert.True(m.advancedCam.activeSelf);
        Assert.False(m.GetComponent<Camera>().enabled);
        // Timeline after the brake frame: by 1 s the clip Camera1_1 has played, by 6 s both
        // enemies drive, and the result appears between 9.9 s and 10.1 s.
        Engine.Run(1f);
        Assert.Equal(new[] { "Camera1_1" }, m.advancedCam.GetComponent<Animation>().played);
        Engine.Run(5f);
        Assert.True(enemy.canControl && m.enemy2.GetComponent<RCC_CarControllerV3>().canControl);
        Engine.Run(3.9f);
        Assert.False(m.missionUI.activeSelf);
        Engine.Run(0.2f);
        Assert.Equal("MISSION COMPLETED", m.endText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("mission1_1"));
        Assert.Equal(new[] { 80f, 50f }, new[] { PlayerPrefs.GetFloat("armor"), PlayerPrefs.GetFloat("nitro") });
    }

    [Theory, InlineData(0f), InlineData(80f)]
    public void Mission1_1_fails_at_zero_armor_before_or_during_the_cutscene(float armor)
    {
        // At 0 armor the cutscene never starts, so advancedCam is still hidden 2 s after the zone;
        // at 80 it is running. Either way, armor reaching 0 fails the mission on the next frame.
        GlobalVar.Armor = armor;
        one1 m = One1();
        Engine.Frame();
        Enter(m.player, "Brake Zone 0");
        Engine.Run(2f);
        Assert.Equal(armor > 0f, m.advancedCam.activeSelf);
        GlobalVar.Armor = 0f;
        Engine.Frame();
        Assert.Equal("MISSION FAILED", m.endText.text);
        Assert.True(m.missionUI.activeSelf);
        // 11 s passes the point where the cutscene would complete; the failure must stay and the
        // mission must not be saved.
        Engine.Run(11f);
        Assert.Equal("MISSION FAILED", m.endText.text);
        Assert.Equal(0, PlayerPrefs.GetInt("mission1_1"));
    }

    [Fact]
    public void The_enemy_takes_damage_per_hit_and_loses_control_at_zero()
    {
        Obj("Main Camera", "MainCamera").AddComponent<Camera>();
        GameObject enemy = Obj("enemy", "Enemy");
        RCC_CarControllerV3 car = enemy.AddComponent<RCC_CarControllerV3>();
        enemyHP hp = Wire(enemy.AddComponent<enemyHP>());
        Engine.Frame();
        GameObject bullet = Obj("bullet", "Bullet");
        bullet.AddComponent<Bullet>();
        Engine.Trigger(enemy, bullet, "Enter");
        // The first bullet leaves 90.
        Assert.Equal(90f, hp.enemyArmor);
        GameObject rocket = Obj("rocket", "Rocket");
        rocket.AddComponent<Rocket>();
        Engine.Trigger(enemy, rocket, "Enter");
        GameObject plasma = Obj("plasma", "Plazma");
        plasma.AddComponent<Bullet>();
        Engine.Trigger(enemy, plasma, "Enter");
        // A rocket, a Plazma-tagged shot and a collision with a Player-tagged car take another 42
        // between them: 90 down to 48.
        Engine.Collide(enemy, Obj("player", "Player"));
        Assert.Equal(48f, hp.enemyArmor);
        // The slider catches up with the armor only on the next frame, and each projectile that
        // hit has been deactivated or destroyed.
        Engine.Frame();
        Assert.Equal(48f, hp.sliderHP.value);
        Assert.False(bullet.activeInHierarchy || rocket.activeInHierarchy || plasma.activeInHierarchy);

        // Armor set straight to 0 is acted on at the next frame: the enemy car loses control and
        // destroyEnemy is raised.
        hp.enemyArmor = 0f;
        Engine.Frame();
        Assert.False(car.canControl);
        Assert.True(hp.destroyEnemy);
    }

    [Theory]
    [InlineData(typeof(mission2), "mission1_2")]
    [InlineData(typeof(mission12), "mission3_2")]
    public void Destroying_the_enemy_wins_and_time_out_or_zero_armor_fails(Type type, string key)
    {
        Obj("Main Camera", "MainCamera").AddComponent<Camera>();
        dynamic m = Mission(type);
        m.enemy.AddComponent<RCC_CarControllerV3>();
        enemyHP hp = Wire((enemyHP)m.enemy.AddComponent<enemyHP>());
        Engine.Frame();
        // Killing the enemy completes the mission within 2.1 s and hides the player car.
        hp.enemyArmor = 0f;
        Engine.Run(2.1f);
        Assert.Equal("MISSION COMPLETED", m.endText.text);
        Assert.False(m.player.activeSelf);
        Assert.Equal(1, PlayerPrefs.GetInt(key));

        // With 0.5 s on the clock nothing is shown at 0.4 s, and the failure is up by 0.6 s.
        Fresh();
        Obj("Main Camera", "MainCamera").AddComponent<Camera>();
        m = Mission(type, 0.5f);
        Wire((enemyHP)m.enemy.AddComponent<enemyHP>());
        Engine.Run(0.4f);
        Assert.False(m.missionUI.activeSelf);
        Engine.Run(0.2f);
        Assert.Equal("MISSION FAILED", m.endText.text);

        // There is no Fresh before this phase, so the final key check expects 0 after both the
        // timeout and the zero-armor failure.
        m = Mission(type);
        GlobalVar.Armor = 0f;
        Wire((enemyHP)m.enemy.AddComponent<enemyHP>());
        Engine.Frame();
        Assert.Equal("MISSION FAILED", m.endText.text);
        Assert.Equal(0, PlayerPrefs.GetInt(key));
    }

    [Theory]
    [InlineData(typeof(mission3), "mission1_3", 6f)]
    [InlineData(typeof(mission6), "mission2_1", 0.5f)]
    public void Reaching_the_goal_brakes_and_completes_and_a_late_arrival_stays_failed(Type type, string key, float delay)
    {
        dynamic m = Mission(type);
        if (type == typeof(mission3))
        {
            m.Cam.AddComponent<Camera>();
            m.gate.AddComponent<Animation>();
        }
        Engine.Frame();
        // Reaching the Cube goal takes control away, and the next frame holds brake input 1.
        // Completion follows after delay, checked 0.1 s either side: 6 s for mission3, whose gate
        // plays clip 22, and 0.5 s for mission6.
        Enter(m.gameObject, "Cube");
        Engine.Frame();
        RCC_CarControllerV3 car = m.GetComponent<RCC_CarControllerV3>();
        Assert.False(car.canControl);
        Assert.Equal(1f, car.brakeInput);
        Engine.Run(delay - 0.1f);
        Assert.False(m.missionUI.activeSelf);
        Engine.Run(0.2f);
        Assert.Equal("MISSION COMPLETED", m.endText.text);
        Assert.Equal(1, PlayerPrefs.GetInt(key));
        if (type == typeof(mission3))
        {
            Animation gate = m.gate.GetComponent<Animation>();
            Assert.Equal(new[] { "22" }, gate.played);
        }

        // With 0.2 s on the clock the mission fails by 0.3 s; reaching the goal afterwards and
        // waiting 7 s, past either delay, must leave it failed and unsaved.
        Fresh();
        m = Mission(type, 0.2f);
        Engine.Run(0.3f);
        Assert.Equal("MISSION FAILED", m.endText.text);
        Enter(m.gameObject, "Cube");
        Engine.Run(7f);
        Assert.Equal("MISSION FAILED", m.endText.text);
        Assert.Equal(0, PlayerPrefs.GetInt(key));

        m = Mission(type);
        GlobalVar.Armor = 0f;
        Engine.Frame();
        Assert.Equal("MISSION FAILED", m.endText.text);
    }

    [Theory]
    [InlineData(typeof(mission4), "mission1_4")]
    [InlineData(typeof(mission8), "mission2_3")]
    [InlineData(typeof(mission9), "mission2_4")]
    [InlineData(typeof(mission10), "mission2_5")]
    [InlineData(typeof(mission13), "mission3_3")]
    [InlineData(typeof(mission14), "mission3_4")]
    [InlineData(typeof(mission15), "mission3_5")]
    public void Two_lap_races_count_laps_after_the_checkpoint(Type type, string key)
    {
        dynamic m = Mission(type);
        Engine.Frame();
        // A finish crossed before any checkpoint does not count; a lap is a checkpoint followed by
        // the finish.
        Enter(m.gameObject, "finish", "Finish");
        Assert.Equal(0, m.lapCount);
        Enter(m.gameObject, "checkpoint", "Respawn");
        Enter(m.gameObject, "finish", "Finish");
        Engine.Frame();
        Assert.Equal("1/2", m.lap.text);
        // The second lap ends the race, and the result shows between 1.9 s and 2.1 s later.
        Enter(m.gameObject, "checkpoint", "Respawn");
        Enter(m.gameObject, "finish", "Finish");
        Engine.Run(1.9f);
        Assert.False(m.missionUI.activeSelf);
        Engine.Run(0.2f);
        Assert.Equal("MISSION COMPLETED", m.endText.text);
        Assert.Equal(1, PlayerPrefs.GetInt(key));

        Fresh();
        m = Mission(type);
        Engine.Frame();
        // The leading Finish is ignored here too, so this order gives the enemy exactly 2 laps,
        // and the next frame fails the player's mission.
        foreach (string tag in new[] { "Finish", "Respawn", "Finish", "Respawn", "Finish" })
            Engine.Trigger(m.enemy, Obj("line", tag), "Enter");
        Assert.Equal(2, m.enemy.GetComponent<enemyLap>().lapCount);
        Engine.Frame();
        Assert.Equal("MISSION FAILED", m.endText.text);

        m = Mission(type);
        GlobalVar.Armor = 0f;
        Engine.Frame();
        Assert.Equal("MISSION FAILED", m.endText.text);
        Assert.Equal(0, PlayerPrefs.GetInt(key));
    }

    [Fact]
    public void Four_bombs_held_two_seconds_each_play_the_sequence_and_complete()
    {
        // 100 s keeps the clock from running out while the bombs are planted.
        dynamic m = Mission(typeof(mission5), 100f);
        m.mainCam.AddComponent<Camera>();
        GameObject spot = Obj("mine");
        spot.AddComponent<AudioSource>();
        mine bombSpot = Wire(spot.AddComponent<mine>());
        bombSpot.cam = m.gameObject;
        Engine.Frame();

        GameObject bomb = Obj("bomb", "Enemy");
        Engine.Trigger(spot, bomb, "Enter");
        Assert.True(spot.GetComponent<AudioSource>().isPlaying);
        // 60 frames of holding show the progress panel; leaving then resets the slider to 0 and
        // plants nothing.
        for (int i = 0; i < 60; i++)
        {
            Engine.Trigger(spot, bomb, "Stay");
            Engine.Frame();
        }
        Assert.True(bombSpot.panel.activeSelf);
        Engine.Trigger(spot, bomb, "Exit");
        Engine.Frame();
        Assert.Equal(0f, bombSpot.sliderUi.value);
        Assert.Equal(0, m.mines);

        // Each new bomb is held until it disappears. 100 frames at the 0.02 s frame implied by the
        // checkpoint test is the two seconds of the test name, and the range allows one frame
        // more. The 200 cap ends the loop if a bomb is never taken.
        for (int placed = 1; placed <= 4; placed++)
        {
            bomb = Obj("bomb", "Enemy");
            int frames = 0;
            for (; bomb.activeInHierarchy && frames < 200; frames++)
            {
                Engine.Trigger(spot, bomb, "Stay");
                Engine.Frame();
            }
            Assert.InRange(frames, 100, 101);
            Assert.Equal(placed, m.mines);
        }
        // After the fourth bomb the mission UI gives way to the first explosion; the second
        // explosion and the worm are up by 15.9 s, and the result follows by 16.1 s.
        Assert.False(m.UI1.activeSelf);
        Assert.True(m.bang1.activeSelf);
        Engine.Run(15.9f);
        Assert.False(m.missionUI.activeSelf);
        Assert.True(m.bang2.activeSelf && m.worm.activeSelf);
        Engine.Run(0.2f);
        Assert.Equal("MISSION COMPLETED", m.endText.text);
        Assert.Equal(1, PlayerPrefs.GetInt("mission1_5"));

        Fresh();
        m = Mission(typeof(mission5), 0.2f);
        Engine.Run(0.3f);
        Assert.Equal("MISSION FAILED", m.endText.text);
    }

    [Theory]
    [InlineData(typeof(mission7), 23f, "mission2_2")]
    [InlineData(typeof(mission11), 15f, "mission3_1")]
    public void Checkpoints_add_time_once_and_the_finish_completes_unless_time_ran_out(Type type, float bonus, string key)
    {
        dynamic m = Mission(type, 10f);
        Engine.Frame();
        Enter(m.gameObject, "checkpoint", "Respawn");
        // After one frame and one checkpoint the clock reads 10 − 0.02 + bonus, e.g. 32.98 for
        // mission7's 23 s, compared to three decimals.
        Assert.Equal(10 - 0.02 + bonus, (double)m.timeLeft, 3);
        Engine.Frame();
        // Find returns only active objects, so null shows the checkpoint was deactivated or
        // destroyed and cannot add time twice.
        Assert.Null(GameObject.Find("checkpoint"));
        Enter(m.gameObject, "finish", "Finish");
        Engine.Run(0.6f);
        Assert.Equal("MISSION COMPLETED", m.endText.text);
        Assert.Equal(1, PlayerPrefs.GetInt(key));

        Fresh();
        m = Mission(type, 0.2f);
        Engine.Run(0.3f);
        Assert.Equal("MISSION FAILED", m.endText.text);
        // A finish after the clock ran out must leave the failure in place and the key at 0.
        Enter(m.gameObject, "finish", "Finish");
        Engine.Run(1f);
        Assert.Equal("MISSION FAILED", m.endText.text);
        Assert.Equal(0, PlayerPrefs.GetInt(key));
    }

    [Fact]
    public void Leaving_the_pit_with_the_barrel_fails_the_mission()
    {
        dynamic m = Mission(typeof(mission6));
        bochka barrel = Add<bochka>();
        barrel.car = m.gameObject;
        Engine.Frame();
        // The barrel leaving the PitExit trigger fails mission6 at once, before any frame.
        Engine.Trigger(barrel.gameObject, Obj("pit", "PitExit"), "Exit");
        Assert.Equal("MISSION FAILED", m.endText.text);
    }
}
