/*
 * Tests the main menu: labels localised from the LANG environment variable, the campaign and
 * multiplayer buttons loading their scenes about two seconds after a press, quitting, and login.
 * Menu builds a MainMenu with its animation, labels and localisation keys. It then runs one frame
 * so the labels are filled before a test reads them.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MainMenuTests : World
{
    MainMenu Menu()
    {
        GameObject o = Obj("MainMenu");
        MainMenu menu = o.AddComponent<MainMenu>();
        menu.MM_anim = o.AddComponent<Animation>();
        menu.campaignT = Add<Text>();
        menu.multiplayerT = Add<Text>();
        menu.exitT = Add<Text>();
        menu.campainKey = "MainMenu.Campaign";
        menu.multiplayerKey = "MainMenu.Multiplayer";
        menu.exitKey = "MainMenu.Exit";
        Engine.Frame();
        return menu;
    }

    [Fact]
    public void Labels_follow_the_system_language()
    {
        // LANG is process-wide, so the old value is restored in finally even when an assert fails.
        string lang = Environment.GetEnvironmentVariable("LANG");
        try
        {
            Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");
            MainMenu menu = Menu();
            Assert.Equal(new[] { "CAMPAIGN", "MULTIPLAYER", "EXIT" }, new[] { menu.campaignT.text, menu.multiplayerT.text, menu.exitT.text });
            Environment.SetEnvironmentVariable("LANG", "ru_RU.UTF-8");
            menu = Menu();
            Assert.Equal(new[] { "КАМПАНИЯ", "МУЛЬТИПЛЕЕР", "ВЫХОД" }, new[] { menu.campaignT.text, menu.multiplayerT.text, menu.exitT.text });
        }
        finally
        {
            Environment.SetEnvironmentVariable("LANG", lang);
        }
    }

    [Fact]
    public void Campaign_plays_the_animation_and_loads_the_map_after_two_seconds()
    {
        Open("MainMenu");
        MainMenu menu = Menu();
        // The animation plays once at the press. The scene is still MainMenu at 1.9 s and map at
        // 2.1 s, so the load waits about two seconds.
        menu.startSP();
        Assert.Single(menu.MM_anim.played);
        Engine.Run(1.9f);
        Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
        Engine.Run(0.2f);
        Assert.Equal("map", SceneManager.GetActiveScene().name);
    }

    [Fact]
    public void Multiplayer_loads_the_garage_and_exit_quits()
    {
        MainMenu menu = Menu();
        menu.startMP();
        Engine.Run(2.1f);
        Assert.Equal("garage", SceneManager.GetActiveScene().name);
        // Engine.quit stays false through the scene change and is only set by AppQuit.
        Assert.False(Engine.quit);
        menu = Menu();
        menu.AppQuit();
        Assert.True(Engine.quit);
    }

    [Fact]
    public void Login_signs_the_local_player_in()
    {
        Add<login>();
        Assert.False(Social.localUser.authenticated);
        // Authentication happens on the first frame, not when the component is added.
        Engine.Frame();
        Assert.True(Social.localUser.authenticated);
    }
}
