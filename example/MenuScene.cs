using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Scene 0, the main menu: the "UI" root that UI_Manager reads by child index, the cars, and the
/// ad controller.
/// </summary>
public static class MenuScene
{
    public static void Build()
    {
        GameObject garage = Node("Garage");
        GameObject[] cars = new GameObject[10];
        for (int i = 0; i < cars.Length; i++)
        {
            cars[i] = Node("Car" + i, garage, i == 0);
        }
        Node("Ads").AddComponent<AdsController>();

        GameObject ui = Node("UI", tag: "UI");
        ui.AddComponent<AudioSource>();
        UI_Manager manager = ui.AddComponent<UI_Manager>();
        Label("StartLoading", ui, "Loading...");
        GameObject mainMenu = Node("MainMenu", ui, false);
        GameObject store = Node("Store", ui, false);
        GameObject carSelection = Node("CarSelection", ui, false);
        GameObject levelSelection = Node("LevelSelection", ui, false);
        GameObject controlSelection = Node("ControlSelection", ui, false);
        GameObject exitMenu = Node("ExitMenu", ui, false);
        GameObject rateUs = Node("RateUs", ui, false);
        GameObject endLoading = Node("EndLoading", ui, false);
        Popup("NoInternet", ui, "No Internet Connection");
        GameObject failed = Popup("PurchaseFailed", ui, "Purchase Failed");
        GameObject success = Popup("Success", ui, "Success");
        success.AddComponent<UnityAdShow>();

        // The single-colour pass gives every button the colour of this first one.
        Clickable("Play", mainMenu, "Play", Shows(mainMenu, false), Shows(carSelection, true)).GetComponent<Image>().color = new Color(1, 0.5f, 0, 1);
        Clickable("Controls", mainMenu, "Controls", Shows(mainMenu, false), Shows(controlSelection, true));
        Clickable("More", mainMenu, "More Games");
        Clickable("RateUs", mainMenu, "Rate Us");
        Clickable("Sound", mainMenu, "Sound On");
        Clickable("Exit", mainMenu, "Exit", Shows(exitMenu, true));
        Clickable("FreeCoins", mainMenu, "Watch Ad For Coins", manager.WatchAd_GetCoins);

        manager.Set("StoreHeading", Label("Heading", store, "Store"))
            .Set("Coins", Label("Coins", store, "0"))
            .Set("Price", Label("Price", store, "0"))
            .Set("DiscriptionText", Label("Discription", store, string.Empty));
        Clickable("CoinOption", store, "Buy With Coins", manager.FinalDiscriptionCoin);
        Clickable("InAppOption", store, "Buy For Rs 100", manager.FinalDiscriptionIAP);
        Clickable("Confirm", store, "Confirm", manager.UnlockViaCoin);
        Clickable("Close", store, "Close", Shows(store, false));

        Clickable("Next", carSelection, ">");
        Clickable("Previous", carSelection, "<");
        Clickable("Select", carSelection, "Select");
        Picture("LockIcon", carSelection, false);
        Label("Info", carSelection, string.Empty);
        Clickable("Back", carSelection, "Back", Shows(carSelection, false), Shows(mainMenu, true));

        // The grid: level buttons "1".."14" at children 0..13, their locked twins at 14..28.
        Label("Title", levelSelection, "Select Level");
        GameObject grid = Node("Grid", Node("Scroll", levelSelection));
        for (int level = 1; level <= 14; level++)
        {
            Clickable(level.ToString(), grid, level.ToString()).SetActive(level <= 8);
        }
        for (int level = 1; level <= 15; level++)
        {
            Picture("Locked" + level, grid, false);
        }
        Clickable("Back", levelSelection, "Back", Shows(levelSelection, false), Shows(carSelection, true));

        Clickable("Buttons", controlSelection, "Buttons");
        Clickable("Joystick", controlSelection, "Joystick");
        Clickable("Tilt", controlSelection, "Tilt");
        Clickable("Back", controlSelection, "Back", Shows(controlSelection, false), Shows(mainMenu, true));

        Label("Question", exitMenu, "Do you want to exit?");
        Clickable("Yes", exitMenu, "Yes");
        Clickable("No", exitMenu, "No", Shows(exitMenu, false));

        Label("Question", rateUs, "Do you like the game? Rate us!");
        Clickable("Rate", rateUs, "Rate");
        Clickable("Later", rateUs, "Later", Shows(rateUs, false), Shows(mainMenu, true));

        Label("Title", endLoading, "Loading");
        Picture("BarBack", endLoading);
        Label("Percent", endLoading, "0%");
        Picture("Bar", endLoading).fillAmount = 0;

        manager.Set("AdsResult", new GameObject[] { null, failed, success })
            .Set("Cars", cars)
            .Set("TotalLevels", 8)
            .Set("LockLevels", true)
            .Set("SingleSprite", Blank())
            .Set("SingleSpriteLevel", Blank())
            .Set("SingleSpriteLockedLevel", Blank());
        manager.SingleSpriteMode = true;
        manager.SingleColorMode = true;
    }

    /// <summary>A result popup: hidden, animated, closed by its OK button.</summary>
    static GameObject Popup(string name, GameObject ui, string message)
    {
        GameObject popup = Node(name, ui, false);
        popup.AddComponent<Animator>();
        Label("Message", popup, message);
        Clickable("OK", popup, "OK", Shows(popup, false));
        return popup;
    }
}
