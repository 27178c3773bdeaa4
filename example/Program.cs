// The short host: does the engine's part of starting the game. It builds the first scene (the main menu) as the scene
// would, runs frames, prints what the menu shows and who signed in, taps the button named on the command line
// (campaign, multiplayer or exit), runs on and prints the scene that the game loaded, or that it quit.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

static class Program
{
    static Button campaign, multiplayer, exit;
    static MainMenu menu;

    static int Main(string[] args)
    {
        string tap = args.Length > 0 ? args[0] : "campaign";
        Engine.Reset(null);
        Engine.buildScenes = new[] { "MainMenu", "map", "garage", "Race", "Settlement" };
        SceneManager.sceneLoaded += scene =>
        {
            if (scene.name == "MainMenu")
                BuildMainMenu();
        };
        SceneManager.LoadScene(Engine.buildScenes[0]);
        Engine.Run(0.1f);

        Console.WriteLine("Main menu: " + menu.campaignT.text + " | " + menu.multiplayerT.text + " | " + menu.exitT.text);
        Console.WriteLine("Signed in: " + (Social.localUser.authenticated ? Social.localUser.userName : "nobody"));

        Button button = tap == "campaign" ? campaign : tap == "multiplayer" ? multiplayer : tap == "exit" ? exit : null;
        if (button == null)
        {
            Console.Error.WriteLine("usage: example [campaign|multiplayer|exit]");
            return 2;
        }
        Console.WriteLine("Tapped: " + tap);
        button.onClick.Invoke();
        Engine.Run(3f);
        Console.WriteLine(Engine.quit ? "The game quit." : "Scene loaded: " + SceneManager.GetActiveScene().name);
        return 0;
    }

    static void BuildMainMenu()
    {
        GameObject canvas = new GameObject("MainMenu");
        menu = canvas.AddComponent<MainMenu>();
        menu.MM_anim = canvas.AddComponent<Animation>();
        menu.campainKey = "MainMenu.Campaign";
        menu.multiplayerKey = "MainMenu.Multiplayer";
        menu.exitKey = "MainMenu.Exit";
        campaign = MenuButton(canvas, "Campaign", out menu.campaignT, menu.startSP);
        multiplayer = MenuButton(canvas, "Multiplayer", out menu.multiplayerT, menu.startMP);
        exit = MenuButton(canvas, "Exit", out menu.exitT, menu.AppQuit);
        new GameObject("Saving").AddComponent<Saving>();
    }

    static Button MenuButton(GameObject canvas, string name, out Text label, UnityEngine.Events.UnityAction onClick)
    {
        GameObject button = new GameObject(name);
        button.transform.parent = canvas.transform;
        GameObject text = new GameObject("Text");
        text.transform.parent = button.transform;
        label = text.AddComponent<Text>();
        Button b = button.AddComponent<Button>();
        b.onClick.AddListener(onClick);
        return b;
    }
}
