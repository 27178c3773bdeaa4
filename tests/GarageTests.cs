/*
 * Tests the multiplayer garage: browsing and buying cars, customising, choosing a weapon, buying
 * cars and items through one shared buy panel, and choosing body kits and sets. Components talk to
 * each other through PlayerPrefs keys and GlobalVar.MoneyMP, so the tests seed keys before the
 * first frame and read them back after clicks and button invokes. BuyPanel, Garage and Shown build
 * and read the scene. BuyPanel makes a Button panel with its price Text as a child, Garage makes a
 * wired car_garage with two-object weapon groups, and Shown lists the car and set objects that are
 * currently active.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GarageTests : World
{
    /// <summary>A buy panel: a Button with its price label as a child, shared by whoever sells.</summary>
    static GameObject BuyPanel()
    {
        GameObject panel = Obj("buyUI");
        panel.AddComponent<Button>();
        // Price finds this label with GetComponentInChildren, so the Text must sit under the
        // panel.
        Add<Text>("coins").transform.parent = panel.transform;
        return panel;
    }

    static string Price(GameObject panel)
    {
        return ((Text)panel.GetComponentInChildren(typeof(Text))).text;
    }

    static car_garage Garage()
    {
        // The buy panel is assigned before Wire so that it keeps its Button and price child
        // instead of getting an empty object. customObject gets its Button only after Wire has
        // created it.
        car_garage g = Add<car_garage>("turntable");
        g.buyUI = BuyPanel();
        Wire(g);
        g.customObject.AddComponent<Button>();
        g.shotgun = new[] { Obj("shotgun1"), Obj("shotgun2") };
        g.rocket = new[] { Obj("rocket1"), Obj("rocket2") };
        g.plasma = new[] { Obj("plasma1"), Obj("plasma2") };
        return g;
    }

    static GameObject[] Shown(car_garage g)
    {
        // Lists the active car and set objects in a fixed order, so the tests can compare whole
        // arrays.
        return new[] { g.mustang, g.bmw, g.truck, g.buggy, g.mustangSet, g.bmwSet, g.truckSet, g.buggySet }.Where(o => o.activeSelf).ToArray();
    }

    [Fact]
    public void First_multiplayer_run_seeds_the_garage_and_a_second_run_keeps_it()
    {
        car_garage g = Garage();
        // On a fresh world the first frame seeds the keys. Only Mustang is owned, every set key is
        // 1, money and weapon are 0 and firstRunMP is 1. armorMP and nitro become 100, and the
        // nickname comes from the local user.
        Engine.Frame();
        string[] ints = { "Mustang", "BMW", "Truck", "Buggy", "setBMW", "setBuggy", "setTruck", "setMustang", "money", "weapon", "firstRunMP" };
        Assert.Equal(new[] { 1, 0, 0, 0, 1, 1, 1, 1, 0, 0, 1 }, ints.Select(PlayerPrefs.GetInt));
        Assert.Equal(new[] { 100f, 100f }, new[] { PlayerPrefs.GetFloat("armorMP"), PlayerPrefs.GetFloat("nitro") });
        Assert.Equal(Social.localUser.userName, g.nick.text);
        PlayerPrefs.SetInt("BMW", 1);
        PlayerPrefs.SetInt("money", 300);

        // Reset reuses the prefs file without deleting it, unlike Fresh. The second garage
        // therefore skips seeding, keeps BMW at 1 and loads the 300 coins into GlobalVar.MoneyMP.
        Engine.Reset(prefs);
        g = Garage();
        Engine.Frame();
        Assert.Equal(new[] { 1, 300 }, new[] { PlayerPrefs.GetInt("BMW"), GlobalVar.MoneyMP });
    }

    [Fact]
    public void Browsing_stays_within_the_four_cars_and_offers_the_unowned_ones()
    {
        car_garage g = Garage();
        Engine.Frame();
        // The view starts on the owned Mustang, so customising is allowed and the buy panel is
        // hidden. PrevCar at the first car stays there.
        Assert.Equal(new[] { g.mustang, g.mustangSet }, Shown(g));
        Assert.True(g.customObject.GetComponent<Button>().enabled);
        Assert.False(g.buyUI.activeSelf);
        g.PrevCar();
        Engine.Frame();
        Assert.Equal(new[] { g.mustang, g.mustangSet }, Shown(g));

        g.NextCar();
        Engine.Frame();
        // BMW is not owned, so the panel offers it for 5000 and customising is disabled.
        Assert.Equal(new[] { g.bmw, g.bmwSet }, Shown(g));
        Assert.True(g.buyUI.activeSelf);
        Assert.Equal("5000 ARM\nBUY", Price(g.buyUI));
        Assert.False(g.customObject.GetComponent<Button>().enabled);
        Assert.Equal(1, PlayerPrefs.GetInt("Car"));
        // Four more NextCar calls from BMW would run past the end, but the view stops at the
        // buggy, the last of the four cars.
        for (int i = 0; i < 4; i++)
            g.NextCar();
        Engine.Frame();
        Assert.Equal(new[] { g.buggy, g.buggySet }, Shown(g));

        // This fresh world has firstRunMP already set, so seeding is skipped. The saved Car 3 and
        // the owned Truck show the truck at start.
        Fresh();
        PlayerPrefs.SetInt("firstRunMP", 1);
        PlayerPrefs.SetInt("Truck", 1);
        PlayerPrefs.SetInt("Car", 3);
        g = Garage();
        Engine.Frame();
        Assert.Equal(new[] { g.truck, g.truckSet }, Shown(g));
    }

    [Fact]
    public void Buying_a_car_needs_5000_coins()
    {
        car_garage g = Garage();
        Engine.Frame();
        // With 7000 coins the BMW is bought, 7000 − 5000 leaves 2000 in the money pref, and the
        // yes-buy clip plays.
        GlobalVar.MoneyMP = 7000;
        g.NextCar();
        Engine.Frame();
        g.buyUI.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { 1, 2000 }, new[] { PlayerPrefs.GetInt("BMW"), PlayerPrefs.GetInt("money") });
        Assert.Equal(new[] { g.yBuy }, g.audioCam.oneShots);
        Engine.Frame();
        Assert.Equal(2, PlayerPrefs.GetInt("Car"));
        Assert.False(g.buyUI.activeSelf);

        // The truck also costs 5000 but only 2000 remain. Truck stays 0, money is unchanged, the
        // no-buy clip is the latest one-shot and notBuy plays.
        g.NextCar();
        Engine.Frame();
        g.buyUI.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { 0, 2000 }, new[] { PlayerPrefs.GetInt("Truck"), GlobalVar.MoneyMP });
        Assert.Equal(g.nBuy, g.audioCam.oneShots.Last());
        Assert.Equal(new[] { "notBuy" }, g.animBuy.played);
    }

    [Fact]
    public void Customising_toggles_the_view_and_weapons_show_one_group()
    {
        car_garage g = Garage();
        Engine.Frame();
        // The first Custom hides both arrows and the second shows them again. The two calls play
        // Customization, then CustomizationReverse.
        g.Custom();
        Assert.False(g.left.activeSelf || g.right.activeSelf);
        g.Custom();
        Assert.Equal(new[] { "Customization", "CustomizationReverse" }, g.customiz.played);
        Assert.True(g.left.activeSelf && g.right.activeSelf);
        Assert.False(g.buyUI.activeSelf);

        // SetWeapon(2) shows the rocket group, hides the shotgun and plasma ones and saves 2 under
        // weapon. SetWeapon(0) hides the rockets again and saves 0.
        g.SetWeapon(2);
        Assert.Equal(new[] { false, true, false }, new[] { g.shotgun[0].activeSelf, g.rocket[1].activeSelf, g.plasma[0].activeSelf });
        Assert.Equal(2, PlayerPrefs.GetInt("weapon"));
        g.SetWeapon(0);
        Assert.False(g.rocket[0].activeSelf || g.rocket[1].activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("weapon"));
    }

    [Fact]
    public void A_clicked_item_binds_the_shared_buy_panel_to_itself()
    {
        GameObject panel = BuyPanel();
        // Both sellers share one panel. Whichever was clicked last decides the price label and
        // what the panel's Button buys.
        item kit = Wire(Obj("kit").AddComponent<item>());
        kit.gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
        kit.buyUI = panel;
        kit.itemName = "bSet2";
        kit.price = 1500;
        itemCar car = Wire(Obj("car").AddComponent<itemCar>());
        car.gameObject.AddComponent<UnityEngine.EventSystems.EventTrigger>();
        car.buyUI = panel;
        car.carName = "BMW";
        car.price = 5000;
        Engine.Frame();
        // 6200 coins are enough for the car at 5000, which leaves 1200, too little for the 1500
        // kit.
        GlobalVar.MoneyMP = 6200;

        Engine.Click(kit.gameObject);
        Assert.True(panel.activeSelf);
        Assert.Equal("1500 ARM\nBUY", Price(panel));
        // Clicking the car rebinds the panel, so the invoke buys BMW rather than the kit and hides
        // the panel.
        Engine.Click(car.gameObject);
        panel.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { 1, 0, 1200 }, new[] { PlayerPrefs.GetInt("BMW"), PlayerPrefs.GetInt("bSet2"), PlayerPrefs.GetInt("money") });
        Assert.False(panel.activeSelf);

        Engine.Click(kit.gameObject);
        // With 1200 coins the kit purchase fails and plays the kit's no-buy clip and notBuy. The
        // panel stays bound to the kit, so after money rises to 4000 the same invoke buys it and
        // leaves 2500.
        panel.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(0, PlayerPrefs.GetInt("bSet2"));
        Assert.Equal(new[] { kit.nBuy }, kit.audioCam.oneShots);
        Assert.Equal(new[] { "notBuy" }, kit.animBuy.played);
        GlobalVar.MoneyMP = 4000;
        panel.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { 1, 2500 }, new[] { PlayerPrefs.GetInt("bSet2"), PlayerPrefs.GetInt("money") });
        // Clicking an item while the panel is already showing hides the panel.
        panel.SetActive(true);
        Engine.Click(kit.gameObject);
        Assert.False(panel.activeSelf);
    }

    [Theory]
    [InlineData(typeof(setBMW), "setBMW", "bSet")]
    [InlineData(typeof(setBuggy), "setBuggy", "bugSet")]
    [InlineData(typeof(setMustang), "setMustang", "mSet")]
    [InlineData(typeof(setTruck), "setTruck", "tSet")]
    public void Body_kits_show_the_saved_kit_and_save_only_kit_1_or_a_bought_one(Type type, string key, string bought)
    {
        // Kit 3 is both saved and bought, so Start shows only set3.
        PlayerPrefs.SetInt(key, 3);
        PlayerPrefs.SetInt(bought + "3", 1);
        // Adding by Type lets one theory build each of the four kit components, and dynamic
        // reaches their same-named fields and Set method.
        dynamic kit = Wire(Add(Obj("car"), type));
        Engine.Frame();
        Assert.Equal(new[] { false, false, true, false }, new bool[] { kit.set1.activeSelf, kit.set2.activeSelf, kit.set3.activeSelf, kit.set4.activeSelf });
        // An unbought kit 2 is shown but the saved 3 is kept. Kit 1 is saved without a purchase,
        // and the bought kit 3 is saved again.
        kit.Set(2);
        Assert.Equal(new[] { false, true, false }, new bool[] { kit.set1.activeSelf, kit.set2.activeSelf, kit.set3.activeSelf });
        Assert.Equal(3, PlayerPrefs.GetInt(key));
        kit.Set(1);
        Assert.Equal(1, PlayerPrefs.GetInt(key));
        kit.Set(3);
        Assert.Equal(3, PlayerPrefs.GetInt(key));
    }

    [Fact]
    public void GetSET_shows_the_saved_set_on_start()
    {
        PlayerPrefs.SetInt("setTruck", 2);
        getSET set = Wire(Add<getSET>());
        set.carName = "setTruck";
        // All four looks start hidden, so the one active after the frame is the one chosen from
        // the saved setTruck value of 2.
        foreach (GameObject look in new[] { set.set1, set.set2, set.set3, set.set4 })
            look.SetActive(false);
        Engine.Frame();
        Assert.Equal(2, set.setNumber);
        Assert.Equal(new[] { false, true, false, false }, new[] { set.set1.activeSelf, set.set2.activeSelf, set.set3.activeSelf, set.set4.activeSelf });
    }
}
