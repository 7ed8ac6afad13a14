/*
 * Plays the main menu scene, build index 0, through the engine host and checks what is shown and
 * what is stored in PlayerPrefs. Each test starts with Play.Scene, which wipes PlayerPrefs and
 * runs the optional prefs action before the scene loads. It also resets reachability, the quitting
 * flag and the opened URL, then runs 0.1 seconds so the menu is up. Tests press buttons by
 * hierarchy path with Click and read state back through Shown, Text and PlayerPrefs. These are
 * static values shared by every test, so Play.cs turns off xUnit's parallel runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class MenuTests
{
    /// <summary>
    /// Each level N has a button N and a LockedN counterpart, and the tests expect exactly one of
    /// the two to be shown.
    /// </summary>
    const string Grid = "UI/LevelSelection/Scroll/Grid/";

    [Fact]
    public void Start_shows_the_main_menu_with_sound_on_and_locked_levels()
    {
        // The key is set in the prefs action so it is already stored when the scene loads. Scene
        // wipes PlayerPrefs before it runs the action.
        Scene(0, () => PlayerPrefs.SetString("Level3", "unlocked"));
        Assert.True(Shown("UI/MainMenu"));
        Assert.False(Shown("UI/StartLoading"));
        Assert.Equal("Sound On", Text("UI/MainMenu/Sound/Text"));
        Assert.False(GameObject.Find("UI").GetComponent<AudioSource>().mute);
        Image play = GameObject.Find("UI/MainMenu/Play").GetComponent<Image>(), sound = GameObject.Find("UI/MainMenu/Sound").GetComponent<Image>();
        // With sound on, the Sound button should look the same as Play, so sprite and colour are
        // compared together.
        Assert.Equal((play.sprite, play.color), (sound.sprite, sound.color));
        Click("UI/MainMenu/Play");
        Click("UI/CarSelection/Select");
        // The stored "unlocked" opens level 3. Level 4 has no key, so it shows its locked button.
        Assert.True(Shown(Grid + "3"));
        Assert.False(Shown(Grid + "Locked3"));
        Assert.False(Shown(Grid + "4"));
        Assert.True(Shown(Grid + "Locked4"));
    }

    [Fact]
    public void Sound_button_flips_its_label_the_mute_and_the_stored_audio()
    {
        Scene(0);
        AudioSource audio = GameObject.Find("UI").GetComponent<AudioSource>();
        Click("UI/MainMenu/Sound");
        // One tuple assert checks the label, the mute flag and the stored "Audio" value together,
        // so a mismatch in any of them fails.
        Assert.Equal(("Sound Off", true, "Off"), (Text("UI/MainMenu/Sound/Text"), audio.mute, PlayerPrefs.GetString("Audio")));
        Click("UI/MainMenu/Sound");
        Assert.Equal(("Sound On", false, "On"), (Text("UI/MainMenu/Sound/Text"), audio.mute, PlayerPrefs.GetString("Audio")));
    }

    [Fact]
    public void More_games_and_rate_us_open_the_store_and_rate_us_offline_shows_no_internet()
    {
        Scene(0);
        Click("UI/MainMenu/More");
        // Application.openedURL keeps the last URL the menu asked to open. Only the developer-page
        // prefix is checked.
        Assert.StartsWith("https://play.google.com/store/apps/developer", Application.openedURL);
        Click("UI/MainMenu/RateUs");
        Assert.Equal("https://play.google.com/store/apps/details?id=" + Application.bundleIdentifier, Application.openedURL);
        // A successful rate also stores "Hide" under "Rate".
        Assert.Equal("Hide", PlayerPrefs.GetString("Rate"));

        // Scene is called again to clear openedURL and PlayerPrefs. Reachability must be set after
        // it, because Scene sets it back to reachable.
        Scene(0);
        Application.internetReachability = NetworkReachability.NotReachable;
        Click("UI/MainMenu/RateUs");
        Assert.True(Shown("UI/NoInternet"));
        // Offline, no URL is opened and "Rate" is never written, so GetString returns empty.
        Assert.Null(Application.openedURL);
        Assert.Equal(string.Empty, PlayerPrefs.GetString("Rate"));
    }

    [Fact]
    public void Next_and_previous_browse_the_cars_within_both_ends()
    {
        // Car 2 is owned and car 1 is not, so the next two steps see a locked car and then an
        // owned one.
        Scene(0, () => PlayerPrefs.SetString("Vehicle2", "Unlocked"));
        Click("UI/MainMenu/Play");
        // Previous on car 0 keeps car 0 shown, so browsing stops at the first car.
        Click("UI/CarSelection/Previous");
        Assert.True(Shown("Garage/Car0"));
        Click("UI/CarSelection/Next");
        Assert.False(Shown("Garage/Car0"));
        Assert.True(Shown("Garage/Car1"));
        Assert.Equal(("Buy", true), (Text("UI/CarSelection/Select/Text"), Shown("UI/CarSelection/LockIcon")));
        Assert.Equal("Available after 3rd Level", Text("UI/CarSelection/Info"));
        Click("UI/CarSelection/Next");
        Assert.Equal(("Select", false), (Text("UI/CarSelection/Select/Text"), Shown("UI/CarSelection/LockIcon")));
        // Ten clicks from car 2 go past the last car. The check then expects only Car9 among cars
        // 0 to 9 to be shown.
        for (int i = 0; i < 10; i++)
        {
            Click("UI/CarSelection/Next");
        }
        Assert.Equal(new[] { 9 }, Enumerable.Range(0, 10).Where(car => Shown("Garage/Car" + car)));
    }

    [Fact]
    public void Buy_opens_the_store_and_coins_at_least_the_price_unlock_the_car()
    {
        // 299 coins is one short of car 3's price of 300, so the first purchase must fail.
        Scene(0, () => PlayerPrefs.SetInt("Coins", 299));
        Click("UI/MainMenu/Play");
        for (int i = 0; i < 3; i++)
        {
            Click("UI/CarSelection/Next");
        }
        Click("UI/CarSelection/Select");
        Assert.Equal(("Store - Car3", "299", "300"), (Text("UI/Store/Heading"), Text("UI/Store/Coins"), Text("UI/Store/Price")));
        Click("UI/Store/CoinOption");
        Assert.Equal("Not Enough Credit", Text("UI/Store/Discription"));
        Click("UI/Store/Confirm");
        Assert.True(Shown("UI/PurchaseFailed"));
        Assert.False(Shown("UI/Store"));
        Assert.Equal("Buy", Text("UI/CarSelection/Select/Text"));

        // Coins change without reloading the scene, so the store must read them again when it
        // reopens. Otherwise the remaining credit would not come out as 0.
        PlayerPrefs.SetInt("Coins", 300);
        Click("UI/CarSelection/Select");
        // The label is held as a component so it can still be read after Confirm without looking
        // it up by path.
        Text coins = GameObject.Find("UI/Store/Coins").GetComponent<Text>();
        Click("UI/Store/CoinOption");
        Assert.EndsWith("Your Remainig Credit Will Be 0", Text("UI/Store/Discription"));
        Click("UI/Store/Confirm");
        Assert.Equal("Unlocked", PlayerPrefs.GetString("Vehicle3"));
        // 300 coins minus the price of 300 leaves "0".
        Assert.Equal("0", coins.text);
        Assert.True(Shown("UI/Success"));
        Assert.Equal("Select", Text("UI/CarSelection/Select/Text"));
        // The success popup carries UnityAdShow, so the ad's reward follows the purchase.
        Assert.Equal(100, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void In_app_option_shows_the_purchase_text()
    {
        Scene(0);
        Click("UI/MainMenu/Play");
        Click("UI/CarSelection/Next");
        Click("UI/CarSelection/Select");
        Click("UI/Store/InAppOption");
        // The text is compared exactly, including the leading newline, the carriage return and the
        // double space.
        Assert.Equal("\n\rYou want to purchase Car1 for  Rs 100/- ", Text("UI/Store/Discription"));
    }

    [Fact]
    public void Select_stores_the_owned_car_and_opens_level_selection()
    {
        Scene(0, () => PlayerPrefs.SetString("Vehicle2", "Unlocked"));
        Click("UI/MainMenu/Play");
        Click("UI/CarSelection/Select");
        // A default of -1 tells an unset key apart from car 0.
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedVehicle", -1));
        Assert.True(Shown("UI/LevelSelection"));
        // Back returns to car selection, which is still on car 0, so two Next clicks reach car 2.
        Click("UI/LevelSelection/Back");
        Click("UI/CarSelection/Next");
        Click("UI/CarSelection/Next");
        Click("UI/CarSelection/Select");
        Assert.Equal(2, PlayerPrefs.GetInt("SelectedVehicle"));
        Assert.True(Shown("UI/LevelSelection"));
    }

    [Theory]
    [InlineData("1")]
    [InlineData("2")]
    public void Level_button_stores_its_level_and_loads_the_gameplay(string level)
    {
        // Level 2 is unlocked so that both theory cases press a real level button and not a locked
        // one.
        Scene(0, () => PlayerPrefs.SetString("Level2", "unlocked"));
        Click("UI/MainMenu/Play");
        Click("UI/CarSelection/Select");
        Click(Grid + level);
        Assert.Equal(level, PlayerPrefs.GetString("Level"));
        LoadsTheGameplay();
        Assert.True(Shown("Levels/Level" + level));
    }

    [Theory]
    [InlineData("Buttons")]
    [InlineData("Tilt")]
    public void Control_button_stores_its_control_and_loads_the_gameplay(string control)
    {
        Scene(0);
        Click("UI/MainMenu/Controls");
        Click("UI/ControlSelection/" + control);
        Assert.Equal(control, PlayerPrefs.GetString("ControlType"));
        LoadsTheGameplay();
    }

    /// <summary>The end-loading panel shows, its text follows its bar, and scene 1 opens.</summary>
    static void LoadsTheGameplay()
    {
        Assert.True(Shown("UI/EndLoading"));
        // After half a second the load is partway done. TextFollowsBar then expects a fill between
        // 0.1 and 0.9 and a truncated percentage, so a fill of 0.47 reads "47%".
        EngineHost.Run(0.5f);
        TextFollowsBar("UI/EndLoading");
        // Two more seconds finish the load. GameManager comes from scene 1, and the loading panel
        // is gone.
        EngineHost.Run(2);
        Assert.True(Shown("GameManager"));
        Assert.False(Shown("UI/EndLoading"));
    }

    [Fact]
    public void Watching_an_ad_adds_coins_and_offline_shows_no_internet()
    {
        Scene(0);
        // Scene resets reachability, so it has to be set after it.
        Application.internetReachability = NetworkReachability.NotReachable;
        Click("UI/MainMenu/FreeCoins");
        Assert.True(Shown("UI/NoInternet"));
        Assert.Equal(0, PlayerPrefs.GetInt("Coins"));
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        Click("UI/MainMenu/FreeCoins");
        Assert.True(Shown("UI/Success"));
        // Each watched ad adds 100 coins. Two online clicks give 200, and the offline click added
        // none.
        Click("UI/MainMenu/FreeCoins");
        Assert.Equal(200, PlayerPrefs.GetInt("Coins"));
    }

    [Fact]
    public void Exit_dialog_yes_quits()
    {
        Scene(0);
        Click("UI/MainMenu/Exit");
        // Exit only opens the dialog. The quitting flag stays false until Yes is pressed.
        Assert.False(Application.quitting);
        Click("UI/ExitMenu/Yes");
        Assert.True(Application.quitting);
    }
}
