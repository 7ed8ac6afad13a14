/*
 * Drives the game's front-end menus. It finds each panel by its child position under the object
 * tagged "UI", wires button handlers, can reskin buttons with one sprite or colour, then shows a
 * splash followed by either the main menu or a rating prompt. Choices and progress live in
 * PlayerPrefs: audio state, owned cars ("Vehicle"+index), coins, selected car, unlocked levels
 * ("Level"+number), chosen level and control type. The Select/Buy label that CarsLocker writes is
 * what SaveSelectedVehicleAndAds reads to choose between recording a car and opening the store.
 * Picking a level or a control starts loading scene 1 with activation held back, and EndWait shows
 * progress and then releases it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using GoogleMobileAds.Api;
public class UI_Manager : MonoBehaviour {

    public static UI_Manager instance;
    [SerializeField]
    GameObject StartLoading;
    [SerializeField]
    GameObject MainMenu;
    [SerializeField]
    GameObject CarSelection;
    [SerializeField]
    GameObject CarParchasePanel;
    [SerializeField]
    GameObject LevelSelection;
    [SerializeField]
    GameObject ControlSelection;
    [SerializeField]
    GameObject ExitMenu;
    [SerializeField]
    GameObject RateUsDialoge;
    [SerializeField]
    GameObject EndLoading;
    [SerializeField]
    GameObject Sound;
    /// <summary>
    /// Get_Refrences overwrites both of these, taking the bar image from EndLoading's child 3 and
    /// the percentage label from its child 2.
    /// </summary>
    public Image LoadingBar;
    public Text LoadingBarTex;
    /// <summary>
    /// The pending load of scene 1 that SaveSelectedLevel or StoreControl starts and EndWait polls
    /// until it is done.
    /// </summary>
    AsyncOperation load;

    // Car Selection
    [SerializeField]
    int CurrentActiveCarIndex;
    [SerializeField]
    GameObject LockIcon;
    [SerializeField]
    GameObject SelectButton;
    [SerializeField]
    Text StoreHeading;
    [SerializeField]
    Text InfoText;
    [SerializeField]
    Text Coins;
    [SerializeField]
    Text Price;
    [SerializeField]
    Text DiscriptionText;
    /// <summary>
    /// Slots 0, 1 and 2 are all used below (offline notice, not enough coins, purchase success), so
    /// the array needs at least three entries; slot 0 is replaced in Get_Refrences.
    /// </summary>
    [SerializeField]
    GameObject[] AdsResult;
    /// <summary>
    /// Indexed by CurrentActiveCarIndex; index 0 is always treated as owned, and each higher index
    /// is owned once PlayerPrefs "Vehicle"+index is non-empty.
    /// </summary>
    [SerializeField]
    GameObject[] Cars;
    // Car Selection End

    [Range(5, 14)]
    [SerializeField]
    int TotalLevels;
    /// <summary>
    /// Resized to TotalLevels - 1 entries in Get_Refrences; entry i is the button for level i + 2,
    /// so with TotalLevels 14 there are 13 entries covering levels 2 to 14.
    /// </summary>
    [SerializeField]
    GameObject[] Levels;
    [SerializeField]
    GameObject[] LockedLevels;
    /// <summary>
    /// When set, Start calls Locker so that levels without a saved unlock show their locked overlay
    /// in place of the button.
    /// </summary>
    [SerializeField]
    bool LockLevels;

    //sprites and colors
    public bool SingleSpriteMode;
    public bool SingleColorMode;

    [SerializeField]
    Sprite SingleSprite;
    [SerializeField]
    Sprite SingleSpriteLevel;
    [SerializeField]
    Sprite SingleSpriteLockedLevel;

    /// <summary>
    /// Finds every panel by its position among the children of the "UI"-tagged object, so
    /// reordering those children in the scene silently rebinds these fields; values set in the
    /// inspector are replaced.
    /// </summary>
    void Get_Refrences()
    {
        StartLoading =GameObject.FindGameObjectWithTag("UI").transform.GetChild(0).gameObject;
        MainMenu = GameObject.FindGameObjectWithTag("UI").transform.GetChild(1).gameObject;
        CarSelection = GameObject.FindGameObjectWithTag("UI").transform.GetChild(3).gameObject;
        CarParchasePanel = GameObject.FindGameObjectWithTag("UI").transform.GetChild(2).gameObject;
        LevelSelection = GameObject.FindGameObjectWithTag("UI").transform.GetChild(4).gameObject;
        ControlSelection = GameObject.FindGameObjectWithTag("UI").transform.GetChild(5).gameObject;
        ExitMenu = GameObject.FindGameObjectWithTag("UI").transform.GetChild(6).gameObject;
        RateUsDialoge = GameObject.FindGameObjectWithTag("UI").transform.GetChild(7).gameObject;
        EndLoading = GameObject.FindGameObjectWithTag("UI").transform.GetChild(8).gameObject;
        // The sound toggle is main menu child 4, the same button that Add_Listeners wires to
        // AudioControl and whose label Start and AudioControl rewrite.
        Sound = MainMenu.transform.GetChild(4).gameObject;
        LoadingBar = EndLoading.transform.GetChild(3).gameObject.GetComponent<Image>();
        LoadingBarTex = EndLoading.transform.GetChild(2).gameObject.GetComponent<Text>();

        // Special Behaviour For Car Selection
        LockIcon = CarSelection.transform.GetChild(3).gameObject;
        // CarsLocker writes "Select" or "Buy" into this button's "Text" child, and
        // SaveSelectedVehicleAndAds later reads that label back to decide what a click does.
        SelectButton = CarSelection.transform.GetChild(2).gameObject;
        InfoText = CarSelection.transform.GetChild(4).gameObject.GetComponent<Text>();


        //result 
        AdsResult[0] = GameObject.FindGameObjectWithTag("UI").transform.GetChild(9).gameObject;

        //level selection screen
        Array.Resize(ref Levels, (TotalLevels - 1));
        // Array.Resize keeps the existing entries, but the loop below overwrites every slot from
        // the hierarchy anyway.
        Array.Resize(ref LockedLevels, (TotalLevels - 1));

       
        // setting references for levels
        for (int i = 0; i < (TotalLevels - 1); i++)
        {
            // Unlocked buttons sit at grid children 1 to TotalLevels - 1 and their locked overlays
            // 14 later, so i = 0 pairs child 1 with child 15; grid child 0 is wired separately in
            // Add_Listeners.
            Levels[i] = GameObject.FindGameObjectWithTag("UI").transform.GetChild(4).transform.GetChild(1).transform.GetChild(0).transform.GetChild(i + 1).gameObject;
            LockedLevels[i] = GameObject.FindGameObjectWithTag("UI").transform.GetChild(4).transform.GetChild(1).transform.GetChild(0).transform.GetChild(i + 15).gameObject;

        }
    }
    /// <summary>
    /// Must run after Get_Refrences, because every handler is attached through the panel fields
    /// that it fills in.
    /// </summary>
    void Add_Listeners()
    {
        //Main Menu Dialoges Event Handlers
        MainMenu.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(More);
        MainMenu.transform.GetChild(3).GetComponent<Button>().onClick.AddListener(RateUs);

        // AudioControl decides what to do by reading the label of the button that was clicked, so
        // it works correctly only from this button.
        MainMenu.transform.GetChild(4).GetComponent<Button>().onClick.AddListener(AudioControl);

        // Car Selection Dialoges Event Handlers
        CarSelection.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(Next);
        CarSelection.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(Previous);
        CarSelection.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(SaveSelectedVehicleAndAds);



        //Control Selection
        ControlSelection.transform.GetChild(0).GetComponent<Button>().onClick.AddListener(StoreControl);
        // All three control buttons share one handler, which tells them apart by the clicked
        // GameObject's name, so each button's name is what gets saved as "ControlType".
        ControlSelection.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(StoreControl);
        ControlSelection.transform.GetChild(2).GetComponent<Button>().onClick.AddListener(StoreControl);

        //Exit Menu Dialoges
        ExitMenu.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(Exit); // yes click listner

        //Rate Us Dialoges
        RateUsDialoge.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(RateUs);

        //Level Selection
        LevelSelection.transform.GetChild(1).transform.GetChild(0).transform.GetChild(0).gameObject.GetComponent<Button>().onClick.AddListener(SaveSelectedLevel);

      

        // Covers the same TotalLevels - 1 buttons as Locker; grid child 0 already received
        // SaveSelectedLevel directly above.
        for(int i =0;i<Levels.Length;i++)
        {
            // Moving each locked overlay onto its button means that when Locker swaps one for the
            // other, the level stays in the same place on screen.
            LockedLevels[i].transform.position = Levels[i].transform.position;
            Levels[i].GetComponent<Button>().onClick.AddListener(SaveSelectedLevel);
        }
    }

    /// <summary>
    /// Applies SingleSprite to the menu buttons and separate level sprites to the level grid,
    /// always touching 14 unlocked slots (children 0 to 13) and 14 locked slots (children 15 to
    /// 28), whatever TotalLevels is.
    /// </summary>
    void SetSingleSprite()
    {
        MainMenu.transform.GetChild(0).GetComponent<Image>().sprite = SingleSprite;
        MainMenu.transform.GetChild(1).GetComponent<Image>().sprite = SingleSprite;
        MainMenu.transform.GetChild(2).GetComponent<Image>().sprite = SingleSprite;
        MainMenu.transform.GetChild(3).GetComponent<Image>().sprite = SingleSprite;
        MainMenu.transform.GetChild(4).GetComponent<Image>().sprite = SingleSprite;
        CarSelection.transform.GetChild(2).GetComponent<Image>().sprite = SingleSprite;
        CarSelection.transform.GetChild(5).GetComponent<Image>().sprite = SingleSprite;
        for (int i = 0; i < 14; i++)
        {
            // Grid child 14 is skipped by both assignments, since the two index ranges are 0 to 13
            // and 15 to 28.
            GameObject.FindGameObjectWithTag("UI").transform.GetChild(4).transform.GetChild(1).transform.GetChild(0).transform.GetChild(i).gameObject.GetComponent<Image>().sprite = SingleSpriteLevel;
            GameObject.FindGameObjectWithTag("UI").transform.GetChild(4).transform.GetChild(1).transform.GetChild(0).transform.GetChild(i + 15).gameObject.GetComponent<Image>().sprite = SingleSpriteLockedLevel;
        }
        LevelSelection.transform.GetChild(2).GetComponent<Image>().sprite = SingleSprite;
        ControlSelection.transform.GetChild(0).GetComponent<Image>().sprite = SingleSprite;
        ControlSelection.transform.GetChild(1).GetComponent<Image>().sprite = SingleSprite;
        ControlSelection.transform.GetChild(2).GetComponent<Image>().sprite = SingleSprite;
        ControlSelection.transform.GetChild(3).GetComponent<Image>().sprite = SingleSprite;
        ExitMenu.transform.GetChild(1).GetComponent<Image>().sprite = SingleSprite;
        ExitMenu.transform.GetChild(2).GetComponent<Image>().sprite = SingleSprite;
        RateUsDialoge.transform.GetChild(1).GetComponent<Image>().sprite = SingleSprite;
        RateUsDialoge.transform.GetChild(2).GetComponent<Image>().sprite = SingleSprite;
    }
    /// <summary>
    /// Copies the colour of the main menu's first child image onto the same set of images that
    /// SetSingleSprite reskins, including all 28 level grid slots.
    /// </summary>
    void SetSingleColor()
    {
        MainMenu.transform.GetChild(0).GetComponent<Image>().color = MainMenu.transform.GetChild(0).GetComponent<Image>().color;
        MainMenu.transform.GetChild(1).GetComponent<Image>().color = MainMenu.transform.GetChild(0).GetComponent<Image>().color;
        MainMenu.transform.GetChild(2).GetComponent<Image>().color = MainMenu.transform.GetChild(0).GetComponent<Image>().color;
        MainMenu.transform.GetChild(3).GetComponent<Image>().color = MainMenu.transform.GetChild(0).GetComponent<Image>().color;
        MainMenu.transform.GetChild(4).GetComponent<Image>().color = MainMenu.transform.GetChild(0).GetComponent<Image>().color;
        CarSelection.transform.GetChild(2).GetComponent<Image>().color = MainMenu.transform.GetChild(0).GetComponent<Image>().color;
        CarSelection.transform.GetChild(5).GetComponent<Image>().color = MainMenu.transform.GetChild(0).GetComponent<Image>().color;
        for (int i = 0; i < 14; i++)
        {
            GameObject.FindGameObjectWithTag("UI").transform.GetChild(4).transform.GetChild(1).transform.GetChild(0).transform.GetChild(i).gameObject.GetComponent<Image>().color = MainMenu.transform.GetChild(0).GetComponent<Image>().color;
            GameObject.FindGameObjectWithTag("UI").transform.GetChild(4).transform.GetChild(1).transform.GetChild(0).transform.GetChild(i + 15).gameObject.GetComponent<Image>().color = MainMenu.transform.GetChild(0).GetComponent<Image>().color;
        }
        LevelSelection.transform.GetChild(2).GetComponent<Image>().color = MainMenu.transform.GetChild(0).GetComponent<Image>().color;
        ControlSelection.transform.GetChild(0).GetComponent<Image>().color = MainMenu.transform.GetChild(0).GetComponent<Image>().color;
        ControlSelection.transform.GetChild(1).GetComponent<Image>().color = MainMenu.transform.GetChild(0).GetComponent<Image>().color;
        ControlSelection.transform.GetChild(2).GetComponent<Image>().color = MainMenu.transform.GetChild(0).GetComponent<Image>().color;
        ControlSelection.transform.GetChild(3).GetComponent<Image>().color = MainMenu.transform.GetChild(0).GetComponent<Image>().color;
        ExitMenu.transform.GetChild(1).GetComponent<Image>().color = MainMenu.transform.GetChild(0).GetComponent<Image>().color;
        ExitMenu.transform.GetChild(2).GetComponent<Image>().color = MainMenu.transform.GetChild(0).GetComponent<Image>().color;
        RateUsDialoge.transform.GetChild(1).GetComponent<Image>().color = MainMenu.transform.GetChild(0).GetComponent<Image>().color;
        RateUsDialoge.transform.GetChild(2).GetComponent<Image>().color = MainMenu.transform.GetChild(0).GetComponent<Image>().color;
    }
    /// <summary>
    /// References and listeners are set up here, before Start, so that Start and the coroutines can
    /// use the panel fields.
    /// </summary>
    void Awake()
    {
        // Keeps the screen from dimming or locking while the menus are open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        Get_Refrences();
        Add_Listeners();



        // Colour is applied after the sprite, so when both modes are on each image gets the shared
        // sprite and the shared tint.
        if (SingleSpriteMode == true)
        {
            SetSingleSprite();
        }

        if (SingleColorMode == true)
        {
            SetSingleColor();
        }
    }
    /// <summary>
    /// Restores the saved audio state, then runs the splash coroutine and, if LockLevels is set,
    /// applies the level locks.
    /// </summary>
    void Start ()
    {
        
        // Both coroutines wait with WaitForSeconds, which runs on scaled time; if an earlier scene
        // left timeScale at 0 they would never resume.
        Time.timeScale = 1;

        // A missing "Audio" key counts as "On", so on a first run the sound is unmuted and the
        // toggle reads "Sound On".
        if(PlayerPrefs.GetString("Audio","On")=="On")
        {
            Sound.GetComponentInChildren<Text>().text = "Sound On";
            transform.GetComponent<AudioSource>().mute = false;
        }
        else
        {
            transform.GetComponent<AudioSource>().mute = true;
            Sound.GetComponentInChildren<Text>().text = "Sound Off";
        }
        // StartWait, not Start, decides whether the main menu or the rating prompt appears.
        StartCoroutine(StartWait());
        if(LockLevels)
        {
            Locker();
        }

        

    }
    void Update()
    {
        if(LevelSelection.activeInHierarchy)
        {
            CheckIfRewardedIsLoaded();
        }
        
        
    }
    /// <summary>
    /// Switches the mute state and the toggle's label together and saves "On" or "Off", the same
    /// values Start and StartWait read back on the next launch.
    /// </summary>
    public void AudioControl()
    {
        // The clicked button's label is the only record of the current state; if the label were
        // anything but "Sound On", a click would turn the sound on.
        if (EventSystem.current.currentSelectedGameObject.GetComponentInChildren<Text>().text == "Sound On")
        {
            transform.GetComponent<AudioSource>().mute = true;
            Sound.GetComponentInChildren<Text>().text = "Sound Off";
            PlayerPrefs.SetString("Audio", "Off");
        }
        else
        {
            Sound.GetComponentInChildren<Text>().text = "Sound On";
            transform.GetComponent<AudioSource>().mute = false;
            PlayerPrefs.SetString("Audio", "On");
        }
    }
    /// <summary>
    /// Shows only the car at CurrentActiveCarIndex and sets its unlock hint; for indices 5 and
    /// above no branch matches, so the hint from the previous car stays.
    /// </summary>
    void HideInactiveCarsAndShowActiveOnly()
    {
        for (int i=0; i< Cars.Length; i++)
        {
            if(i!= CurrentActiveCarIndex)
            {
                Cars[i].SetActive(false);
            }
        }
        Cars[CurrentActiveCarIndex].SetActive(true);
        if (CurrentActiveCarIndex == 0)
        {
            InfoText.text = string.Empty;
        }
        if (CurrentActiveCarIndex == 1)
        {
            InfoText.text = "Available after 3rd Level";
        }
        if (CurrentActiveCarIndex == 2)
        {
            InfoText.text = "Available after 4rd Level";
        }
        if (CurrentActiveCarIndex == 3)
        {
            InfoText.text = "Available after 5rd Level";
        }
        if (CurrentActiveCarIndex == 4)
        {
            InfoText.text = "Available after 6rd Level";
        }
    }
    /// <summary>
    /// Sets the select button for the current car: index 0 always gets "Select" at size 20 with no
    /// lock icon, and for other cars the choice depends on whether their "Vehicle"+index key has a
    /// value.
    /// </summary>
    void CarsLocker()
    {
        if (CurrentActiveCarIndex == 0)
        {
            SelectButton.transform.FindChild("Text").GetComponent<Text>().fontSize = 20;
            SelectButton.transform.FindChild("Text").GetComponent<Text>().text = "Select";
            LockIcon.SetActive(false);
        }
        // The two loops test opposite conditions on the same key, so for any index from 1 up
        // exactly one of them updates the button.
        for (int i = 1; i < Cars.Length; i++)
        {
            // Any non-empty value marks the car as owned; UnlockViaCoin writes "Unlocked" here. An
            // unowned car gets the smaller font for "Buy" and shows the lock icon.
            if (CurrentActiveCarIndex == i && PlayerPrefs.GetString("Vehicle" + i) == string.Empty)
            {
                 SelectButton.transform.FindChild("Text").GetComponent<Text>().fontSize = 15;
                SelectButton.transform.FindChild("Text").GetComponent<Text>().text = "Buy";
                LockIcon.SetActive(true);
            }
        }
        for (int i = 1; i < Cars.Length; i++)
        {
            if (CurrentActiveCarIndex == i && PlayerPrefs.GetString("Vehicle" + i) != string.Empty)
            {
                SelectButton.transform.FindChild("Text").GetComponent<Text>().fontSize = 20;
                SelectButton.transform.FindChild("Text").GetComponent<Text>().text = "Select";
                LockIcon.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Moves one car to the right but stops at the last one, so repeated clicks at the end only
    /// refresh the view; Previous mirrors this at index 0.
    /// </summary>
    public void Next()
    {
        if (CurrentActiveCarIndex < Cars.Length - 1)
        {
            CurrentActiveCarIndex++;
        }
        // The button label is refreshed for the new index before the car is shown, so the next
        // click on the select button acts on the car now on screen.
        CarsLocker();
        HideInactiveCarsAndShowActiveOnly();
        
    }
    public void Previous()
    {
        if (CurrentActiveCarIndex > 0)
        {
            CurrentActiveCarIndex--;
        }
        CarsLocker();
        HideInactiveCarsAndShowActiveOnly();
        
    }
    public void FinalDiscriptionCoin()
    {
        // Coins at least the price buy the car: 300 coins buy a 300 car, leaving 0.
        if (int.Parse(Coins.text) - int.Parse(Price.text) >= 0)
        {
            DiscriptionText.text = "Your Current Credit Is "+ Coins.text + "\n\rYou want to purchase " + Cars[CurrentActiveCarIndex].name + " for " + Price.text+"\n\r Your Remainig Credit Will Be "+ (int.Parse(Coins.text) - int.Parse(Price.text));
        }
        else
        {
            DiscriptionText.text = "Not Enough Credit";
        }
    }
    /// <summary>
    /// Builds the real-money purchase text for the current car; unlike FinalDiscriptionCoin, it
    /// does not check coins.
    /// </summary>
    public void FinalDiscriptionIAP()
    {
        DiscriptionText.text = "\n\rYou want to purchase " + Cars[CurrentActiveCarIndex].name + " for  Rs 100/- ";
    }
    /// <summary>
    /// Fills in the store heading, the coin balance from PlayerPrefs (0 if unset) and the price:
    /// 100 times the index for cars 1 to 8, and 1000 for car 9.
    /// </summary>
    void CoinInfoAndPrice()
    {
        StoreHeading.text = "Store - " + Cars[CurrentActiveCarIndex].name;
        Coins.text = PlayerPrefs.GetInt("Coins").ToString();
        // There is no branch for car 0, which is always owned and so never reaches the store.
        // Indices above 9 keep whatever price was last shown.
        if (CurrentActiveCarIndex == 1)
        {
            Price.text = "100";
        }
        if (CurrentActiveCarIndex == 2)
        {
            Price.text = "200";
        }
        if (CurrentActiveCarIndex == 3)
        {
            Price.text = "300";
        }
        if (CurrentActiveCarIndex == 4)
        {
            Price.text = "400";
        }
        if (CurrentActiveCarIndex == 5)
        {
            Price.text = "500";
        }
        if (CurrentActiveCarIndex == 6)
        {
            Price.text = "600";
        }
        if (CurrentActiveCarIndex == 7)
        {
            Price.text = "700";
        }
        if (CurrentActiveCarIndex == 8)
        {
            Price.text = "800";
        }
        if (CurrentActiveCarIndex == 9)
        {
            Price.text = "1000";
        }

    }
    public void SaveSelectedVehicleAndAds()
    {
        // An owned car shows "Select" and is recorded; a locked car shows "Buy" and opens the store.
        if (SelectButton.transform.FindChild("Text").GetComponent<Text>().text == "Select")
        {
            // The saved index is what the loaded gameplay scene can read back as the chosen car.
            PlayerPrefs.SetInt("SelectedVehicle", CurrentActiveCarIndex);
            CarSelection.SetActive(false);
            LevelSelection.SetActive(true);
        }
        else
        {
            CoinInfoAndPrice();
            CarParchasePanel.SetActive(true);
        }
    }
    /// <summary>
    /// Buys the current car with coins using the values CoinInfoAndPrice put into the labels, so
    /// both labels must hold whole numbers or int.Parse throws.
    /// </summary>
    public void UnlockViaCoin()
    {
        // Uses the same rule as FinalDiscriptionCoin, and takes the price from the coins.
        if (int.Parse(Coins.text) - int.Parse(Price.text) >= 0)
        {
            PlayerPrefs.SetString("Vehicle" + CurrentActiveCarIndex, "Unlocked");
            // Example: 350 coins and a price of 300 store 50, and the label is then refreshed from
            // PlayerPrefs so that it matches the saved balance.
            PlayerPrefs.SetInt("Coins", int.Parse(Coins.text) - int.Parse(Price.text));
            Coins.text = PlayerPrefs.GetInt("Coins").ToString();
            // Running CarsLocker again turns the button into "Select" straight away, because the
            // "Vehicle" key was just written.
            CarsLocker();
            // The object is switched off before the controller is assigned and then switched on,
            // so its animation plays from the start on every purchase.
            AdsResult[2].SetActive(false);
            AdsResult[2].GetComponent<Animator>().runtimeAnimatorController = Resources.Load("NoInternet") as RuntimeAnimatorController;
            AdsResult[2].SetActive(true);
            CarParchasePanel.SetActive(false);
        }
        else
        {
            // When coins fall short, the store closes and AdsResult[1] is replayed the same way as
            // the success notice.
            CarParchasePanel.SetActive(false);
            AdsResult[1].SetActive(false);
            AdsResult[1].GetComponent<Animator>().runtimeAnimatorController = Resources.Load("NoInternet") as RuntimeAnimatorController;
            AdsResult[1].SetActive(true);
        }
       
    }
    /// <summary>
    /// Shows either the button or its locked overlay for each level from 2 upward. Entry i reads
    /// key "Level"+(i+2), so Levels[0] follows "Level2"; a key that is missing or empty means
    /// locked.
    /// </summary>
    public void Locker()
    {
        for (int i=0;i<Levels.Length;i++)
        {
            if (PlayerPrefs.GetString("Level"+(i+2)) == string.Empty)
            {
                LockedLevels[i].SetActive(true);
                Levels[i].SetActive(false);
            }
            if (PlayerPrefs.GetString("Level" + (i + 2)) != string.Empty)
            {
                LockedLevels[i].SetActive(false);
                Levels[i].SetActive(true);
            }
            
        }
        
    }
    /// <summary>
    /// Saves the clicked level button's GameObject name as "Level", then starts loading scene 1
    /// behind the loading screen.
    /// </summary>
    public void SaveSelectedLevel()
    {
        PlayerPrefs.SetString("Level", EventSystem.current.currentSelectedGameObject.name);
        LevelSelection.SetActive(false);
        EndLoading.SetActive(true);
        load = SceneManager.LoadSceneAsync(1);
        // Holding activation keeps the loaded scene from replacing the menu until EndWait sees
        // progress reach 0.9 and releases it.
        load.allowSceneActivation = false;
        StartCoroutine(EndWait());
    }
    public void Exit()
    {
        Application.Quit();
    }
    /// <summary>
    /// When offline, replays the offline notice in slot 0; otherwise it only restarts the animation
    /// on slot 2 and leaves its controller as it is.
    /// </summary>
    public void WatchAd_GetCoins()
    {
        if (Application.internetReachability == NetworkReachability.NotReachable)//no internet
        {
            AdsResult[0].SetActive(false);
            AdsResult[0].GetComponent<Animator>().runtimeAnimatorController = Resources.Load("NoInternet") as RuntimeAnimatorController;
            AdsResult[0].SetActive(true);
        }
        else
        {
                AdsResult[2].SetActive(false);
                AdsResult[2].SetActive(true);
           
        }
    }
    //Store Control
    public void StoreControl()
    {
        // Works like SaveSelectedLevel, but stores the button name under "ControlType"; the level
        // chosen earlier stays saved under "Level".
        PlayerPrefs.SetString("ControlType", EventSystem.current.currentSelectedGameObject.name);
        ControlSelection.SetActive(false);
        EndLoading.SetActive(true);
        load = SceneManager.LoadSceneAsync(1);
        load.allowSceneActivation = false;
        StartCoroutine(EndWait());
    }
    //Misc Functions
    public void More()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Sample%20Studio&hl=en");
    }
    /// <summary>
    /// When online, opens this app's store page and saves "Rate" as "Hide", which stops StartWait
    /// from ever showing the rating prompt again.
    /// </summary>
    public void RateUs()
    {
        if (Application.internetReachability != NetworkReachability.NotReachable)//no internet check
        {
            PlayerPrefs.SetString("Rate", "Hide");
            Application.OpenURL("https://play.google.com/store/apps/details?id="+Application.bundleIdentifier);
        }
        else
        {
            // Unlike WatchAd_GetCoins, this only switches the offline notice on, so if it is
            // already active its animation does not restart.
            AdsResult[0].SetActive(true);
        }
    }
    //Coroutines
    IEnumerator StartWait()
    {
        // The splash shows for at least one frame, because even this tiny wait does not finish
        // until a later frame.
        StartLoading.SetActive(true);
        yield return new WaitForSeconds(0.001f);
        if(PlayerPrefs.GetString("Audio", "On")!= "On")
        {
            transform.GetComponent<AudioSource>().mute = true;
        }
        else
        {
            transform.GetComponent<AudioSource>().mute = false;
        }
        
        StartLoading.SetActive(false);

        // The rating prompt can appear only while "Rate" is unset, never on the first launch, and
        // then roughly half the time.
        if (PlayerPrefs.GetString("Rate") == string.Empty)
        {
            // Integer Random.Range excludes its upper bound, so it returns a value from 5 to 99,
            // and 47 of those 95 values are even.
            if (UnityEngine.Random.Range(5, 100) % 2 == 0)
            {
                // The first launch that takes the even branch sets "NotFirst" and shows the main
                // menu instead; after that, the even branch opens the rating prompt.
                if (PlayerPrefs.GetString("NotFirst") == string.Empty)
                {
                    MainMenu.SetActive(true);
                    PlayerPrefs.SetString("NotFirst","23");
                }
                else
                {
                    RateUsDialoge.SetActive(true);
                }
            }
            else
            {
                MainMenu.SetActive(true);
            }
        }
        else
        {
            MainMenu.SetActive(true);
        }


    }
    /// <summary>
    /// Drives the loading bar until the scene load started by SaveSelectedLevel or StoreControl
    /// finishes, and lets the scene activate once loading reaches the hold point.
    /// </summary>
    IEnumerator EndWait()
    {
        yield return new WaitForSeconds(0.3f);
        float percentage = 0;
        // While activation is held back, progress stops at 0.9 and isDone stays false, so the loop
        // keeps running until the else branch allows activation.
        while (!load.isDone)
        {
            if (load.progress < 0.9f)
            {
                LoadingBar.fillAmount = load.progress / 0.9f;
                // The text follows the bar: 0.45 fills half the bar and reads "50%".
                percentage = (load.progress / 0.9f) * 100;
                LoadingBarTex.text = (int)percentage + "%";


            }
            else
            {
                // At the hold point progress / 0.9 is 1, which fills the bar; the text is fixed at
                // 99% until the scene actually switches.
                LoadingBar.fillAmount = load.progress / 0.9f;
                percentage = (load.progress / 0.9f) * 100;
                LoadingBarTex.text = 99 + "%";
                // This lets the held load finish. The loop then ends on a later frame when isDone
                // becomes true.
                load.allowSceneActivation = true;


            }

            yield return null;
        }

        yield return load;
    }
    private void CheckIfRewardedIsLoaded()
    {



    }

}
