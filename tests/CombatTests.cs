/*
 * Drives the single-player combat and HUD components through xUnit facts, each starting from the
 * freshly reset world that World builds, so prefs, GlobalVar and the active scene begin from known
 * values. Objects are assembled in code and their empty fields are filled by Wire. Engine.Frame,
 * Engine.Run, Engine.Trigger, Engine.Collide and Engine.Click then advance time and deliver
 * events, so each component's own setup runs before the calls under test. The assertions read back
 * positions, active flags, audio state and GlobalVar values.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class CombatTests : World
{
    [Fact]
    public void A_weapon_fires_its_bullet_once_per_cooldown()
    {
        GameObject bullet = Engine.Prefab("Bullet");
        bullet.AddComponent<Bullet>();
        Weapon gun = Add<Weapon>();
        gun.gameObject.AddComponent<AudioSource>();
        gun.bullet = bullet;
        gun.transform.position = new Vector3(1, 0, 0);
        // The frame lets the weapon finish its setup before Shoot, and the clone then appears at
        // the gun's x of 1.
        Engine.Frame();
        gun.Shoot();
        GameObject shot = GameObject.Find("Bullet(Clone)");
        Assert.Equal(1f, shot.transform.position.x);
        Assert.True(gun.GetComponent<AudioSource>().isPlaying);
        // Renaming the first clone means later Find calls for the clone name only see newly fired
        // shots.
        shot.name = "first";
        // At 0.9 s after the first shot the gun refuses, and 0.12 s later (1.02 s in all) it fires
        // again, so the cooldown lies between those two times.
        Engine.Run(0.9f);
        gun.Shoot();
        Assert.Null(GameObject.Find("Bullet(Clone)"));
        Engine.Run(0.12f);
        gun.Shoot();
        Assert.NotNull(GameObject.Find("Bullet(Clone)"));
    }

    [Fact]
    public void Bullets_and_rockets_fly_forward_time_out_and_go_on_hit()
    {
        Bullet bullet = Add<Bullet>();
        Rocket rocket = Add<Rocket>();
        rocket.transform.position = new Vector3(5, 0, 0);
        Engine.Run(1f);
        // After 1 s the bullet sits 10 units along z, a forward speed of 10 per second.
        Assert.Equal(10f, bullet.transform.position.z, 3);
        // The bullet is still alive at 2.9 s and gone at 3.1 s, so the lifetime falls between the
        // two, and timing out spawns no explosion.
        Engine.Run(1.9f);
        Assert.True(bullet.gameObject.activeInHierarchy);
        Engine.Run(0.2f);
        Assert.False(bullet.gameObject.activeInHierarchy || rocket.gameObject.activeInHierarchy);
        Assert.Null(GameObject.Find("Explosion(Clone)"));

        bullet = Add<Bullet>();
        rocket = Add<Rocket>();
        rocket.transform.position = new Vector3(5, 0, 0);
        // Hit removes each projectile, and the rocket's hit leaves an explosion at the rocket's
        // own position, x = 5.
        bullet.Hit();
        rocket.Hit();
        GameObject explosion = GameObject.Find("Explosion(Clone)");
        Assert.Equal(5f, explosion.transform.position.x);
        // The removal only shows after a frame, so the active flags are checked after it.
        Engine.Frame();
        Assert.False(bullet.gameObject.activeInHierarchy || rocket.gameObject.activeInHierarchy);
    }

    [Fact]
    public void Damage_removes_projectiles_and_rockets_push_the_body()
    {
        GameObject car = Obj("car");
        car.AddComponent<AudioSource>();
        Rigidbody body = car.AddComponent<Rigidbody>();
        body.mass = 2f;
        car.AddComponent<Damage>();
        // The frame completes Damage's setup before any trigger arrives.
        Engine.Frame();
        GameObject bullet = Obj("bullet", "Bullet");
        bullet.AddComponent<Bullet>();
        Engine.Trigger(car, bullet, "Enter");
        // A bullet entering the trigger leaves the body still. A rocket with mass 2 raises the
        // upward velocity to 2500 and starts the car's audio.
        Assert.Equal(0f, body.velocity.y);
        GameObject rocket = Obj("rocket", "Rocket");
        rocket.AddComponent<Rocket>();
        Engine.Trigger(car, rocket, "Enter");
        Assert.Equal(2500f, body.velocity.y);
        Assert.True(car.GetComponent<AudioSource>().isPlaying);
        Engine.Frame();
        Assert.False(bullet.activeInHierarchy || rocket.activeInHierarchy);
    }

    [Fact]
    public void The_player_loses_armor_on_collisions_and_control_at_zero()
    {
        // Armor starts at 9. One enemy collision brings it to 2, a cost of 7, and control stays
        // on. The wall collision then leaves exactly 0 and switches control off.
        GlobalVar.Armor = 9f;
        GameObject car = Obj("car", "Player");
        RCC_CarControllerV3 control = car.AddComponent<RCC_CarControllerV3>();
        car.AddComponent<playerHP>();
        Engine.Frame();
        Engine.Collide(car, Obj("enemy", "Enemy"));
        Engine.Frame();
        Assert.Equal(2f, GlobalVar.Armor);
        Assert.True(control.canControl);
        Engine.Collide(car, Obj("wall", "Wall"));
        Engine.Frame();
        Assert.Equal(0f, GlobalVar.Armor);
        Assert.False(control.canControl);
    }

    [Fact]
    public void Pause_mutes_and_stops_time_and_continue_restores_them()
    {
        // Wire supplies the menu object that pause shows and hides.
        pause p = Wire(Add<pause>());
        Engine.Frame();
        Assert.False(p.menu.activeSelf);
        p.Pause();
        // Pause sets both the listener volume and the time scale to 0, and Continue puts both back
        // to 1.
        Assert.Equal(new[] { 0f, 0f }, new[] { AudioListener.volume, Time.timeScale });
        Assert.True(p.menu.activeSelf);
        p.Continue();
        Assert.Equal(new[] { 1f, 1f }, new[] { AudioListener.volume, Time.timeScale });
        Assert.False(p.menu.activeSelf);
    }

    [Fact]
    public void The_hud_loads_armor_and_nitro_and_follows_them()
    {
        // The prefs seed the sliders on the first frame. After that, the HUD follows
        // GlobalVar.Armor and the controller's speed each frame.
        PlayerPrefs.SetFloat("armor", 60f);
        PlayerPrefs.SetFloat("nitro", 30f);
        SaveLoad hud = Wire(Add<SaveLoad>());
        UIcontroler ui = Wire(Add<UIcontroler>());
        ui.currentCarController.speed = 87f;
        Engine.Frame();
        Assert.Equal(new[] { 60f, 30f }, new[] { hud.HPSlider.value, hud.NitroSlider.value });
        GlobalVar.Armor = 53f;
        Engine.Frame();
        Assert.Equal(new[] { 53f, 53f, 87f }, new[] { hud.HPSlider.value, ui.playerHP.value, ui.speedMetr.value });
    }

    [Fact]
    public void Bots_get_a_name_from_the_list_and_any_of_the_four_looks()
    {
        List<AISet> bots = new List<AISet>();
        // Each of the 200 bots has all four looks hidden first, so any look active afterwards was
        // chosen by AISet. The large count makes it very likely that set4 turns up at least once.
        for (int i = 0; i < 200; i++)
        {
            AISet bot = Wire(Add<AISet>());
            foreach (GameObject look in new[] { bot.set1, bot.set2, bot.set3, bot.set4 })
                look.SetActive(false);
            bots.Add(bot);
        }
        Engine.Frame();
        // The pattern accepts Racer1 through Racer313 and rejects values such as Racer0 or
        // Racer314.
        Assert.All(bots, b => Assert.Matches("^Racer([1-9]|[1-9][0-9]|[12][0-9][0-9]|30[0-9]|31[0-3])$", b.botName));
        Assert.All(bots, b => Assert.Single(new[] { b.set1, b.set2, b.set3, b.set4 }, s => s.activeSelf));
        Assert.Contains(bots, b => b.set4.activeSelf);
    }

    [Fact]
    public void Music_is_kept_across_scene_loads_and_stops_in_mission_1_1()
    {
        AudioSource music = Add<AudioSource>("music");
        music.gameObject.AddComponent<audioManager>();
        music.Play();
        // Open loads the scene and runs a frame. The music object stays active and playing after
        // map loads, but loading 1-1 stops it.
        Open("map");
        Engine.Frame();
        Assert.True(music.gameObject.activeInHierarchy);
        Assert.True(music.isPlaying);
        Open("1-1");
        Engine.Frame();
        Assert.False(music.isPlaying);
    }

    [Fact]
    public void A_click_plays_the_click_sound()
    {
        event_catcher button = Wire(Add<event_catcher>());
        AudioSource audio = button.gameObject.AddComponent<AudioSource>();
        Engine.Frame();
        Engine.Click(button.gameObject);
        // The click plays the wired impact clip exactly once, as a one-shot.
        Assert.Equal(new[] { button.impact }, audio.oneShots);
    }
}
