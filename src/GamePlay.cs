/*
 * Sets up a level from the saved level number. It activates the matching level object, places the
 * player at its start point, stores player and enemy health in PlayerPrefs and picks a time limit.
 * It binds the panel buttons by child index and runs a countdown that updates the time text and a
 * fill bar. When time runs out it disables the player's movement components and shows the fail
 * panel. Pause, resume, restart, next and main menu change timeScale and audio, and scene changes
 * use an async load that is held until the loading bar completes.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class GamePlay : MonoBehaviour {

	/// <summary>
	/// Indexed by level number minus one, in step with StartPoint, so level 3 uses Levels[2] and
	/// StartPoint[2].
	/// </summary>
	[SerializeField]
	GameObject[] Levels;
	[SerializeField]
	GameObject[] StartPoint;
	[SerializeField]
	GameObject ControlCanvas;
	[Space(5)]
	[Header ("Tag --> UI")]  
	[SerializeField]
	GameObject GamePlayCanvas;
	[Space(5)]
	[SerializeField]
	GameObject Loading;
	
	[SerializeField]
	Image LoadingBar;
	
	[SerializeField]
	Text LoadingBarTex;
    
    /// <summary>
    /// Set by MainMenu and RestartGame before they start EndWait, which polls it.
    /// </summary>
    AsyncOperation load;
    public bool Paused;
    /// <summary>
    /// Set only by LevelTimeDisplay when the count reaches zero, and Update acts on it every frame
    /// after that.
    /// </summary>
    bool TimeOver;
    public Text TimeDisplay;
    /// <summary>
    /// Seconds for the level, set in Awake from the level number; Start passes it to the countdown,
    /// which also divides by it for the bar fill.
    /// </summary>
    public int LevelTime;
    [SerializeField]
    Image Health;
 

    void Awake()
    {
        // Restores normal time in case it is still at 0, since Pause sets timeScale to 0.
        Time.timeScale = 1;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        {

            // Buttons are found by position under GamePlayCanvas: child 0 holds Resume, Restart
            // and MainMenu, child 1 holds Restart and MainMenu, and child 2 holds Next, Restart
            // and MainMenu. Reordering these children changes which handler each button gets.
            GamePlayCanvas.transform.GetChild(0).transform.GetChild(1).GetComponent<Button>().onClick.AddListener(Resume);

            GamePlayCanvas.transform.GetChild(0).transform.GetChild(2).GetComponent<Button>().onClick.AddListener(Restart);

            GamePlayCanvas.transform.GetChild(0).transform.GetChild(3).GetComponent<Button>().onClick.AddListener(MainMenu);


            GamePlayCanvas.transform.GetChild(1).transform.GetChild(1).GetComponent<Button>().onClick.AddListener(Restart);

            GamePlayCanvas.transform.GetChild(1).transform.GetChild(2).GetComponent<Button>().onClick.AddListener(MainMenu);


            // Onwin
            GamePlayCanvas.transform.GetChild(2).transform.GetChild(1).GetComponent<Button>().onClick.AddListener(Next);

            GamePlayCanvas.transform.GetChild(2).transform.GetChild(2).GetComponent<Button>().onClick.AddListener(Restart);

            GamePlayCanvas.transform.GetChild(2).transform.GetChild(3).GetComponent<Button>().onClick.AddListener(MainMenu);

        

            
            // The Loading object, its bar and its text are read from child 4, replacing any values
            // set in the inspector.
            Loading = GamePlayCanvas.transform.GetChild(4).gameObject;
             
            LoadingBar = Loading.transform.GetChild(1).gameObject.GetComponent<Image>();
             
            LoadingBarTex = Loading.transform.GetChild(2).gameObject.GetComponent<Text>();

            // The level is stored as a string under "Level" and defaults to "1". It must parse as
            // an int between 1 and the length of Levels and StartPoint.
            int val = int.Parse(PlayerPrefs.GetString("Level","1"));
           
            Levels[val - 1].SetActive(true);
            GameObject.FindGameObjectWithTag("Player").transform.position = StartPoint[val - 1].transform.position;
            GameObject.FindGameObjectWithTag("Player").transform.rotation = StartPoint[val - 1].transform.rotation;
      
            // For a level above 8, LevelTime keeps its inspector value and the health values
            // stored earlier are left as they are. HitDetect reads EnemyHealth in its Start.
            if (val == 1)
            {
                PlayerPrefs.SetFloat("PlayerHealth", 15);
                PlayerPrefs.SetFloat("EnemyHealth", 5);
                LevelTime = 80;
            }
            else if (val == 2)
            {
                PlayerPrefs.SetFloat("PlayerHealth", 15);
                PlayerPrefs.SetFloat("EnemyHealth", 8);
                LevelTime = 90;
            }
            else if (val == 3)
            {
                PlayerPrefs.SetFloat("PlayerHealth", 15);
                PlayerPrefs.SetFloat("EnemyHealth", 10);
                LevelTime = 110;
            }
            else if (val == 4)
            {
                PlayerPrefs.SetFloat("PlayerHealth", 15);
                PlayerPrefs.SetFloat("EnemyHealth", 12);
                LevelTime = 130;
            }
            else if (val == 5)
            {
                PlayerPrefs.SetFloat("PlayerHealth", 10);
                PlayerPrefs.SetFloat("EnemyHealth", 10);
                LevelTime = 140;
            }
            else if (val == 6)
            {
                PlayerPrefs.SetFloat("PlayerHealth", 8);
                PlayerPrefs.SetFloat("EnemyHealth", 5);
                LevelTime = 150;
            }
            else if (val == 7)
            {
                PlayerPrefs.SetFloat("PlayerHealth", 7);
                PlayerPrefs.SetFloat("EnemyHealth", 5);
                LevelTime = 159;
            }
            else if (val == 8)
            {
                PlayerPrefs.SetFloat("PlayerHealth", 5);
                PlayerPrefs.SetFloat("EnemyHealth", 5);
                LevelTime = 75;
            }
        }
	}


    // Use this for initialization
    void Start () {

        // Audio is muted unless the "Audio" setting is exactly "On"; a missing key counts as on.
        if (PlayerPrefs.GetString("Audio", "On") != "On")
        {
            Muteaudio();
        }
        else
        {
            AudioListener.pause = false;
        }

        // The countdown starts here because LevelTime is only set during Awake.
        StartCoroutine(LevelTimeDisplay(LevelTime));

    }
    
    /// <summary>
    /// Counts down once per second of scaled time, so timeScale 0 freezes it. Minutes are
    /// decremented each time the count drops below a multiple of 60. For example, 130 starts at
    /// minute 2, 120 shows "02:00" and at 119 the minute drops to 1. The "0" prefix assumes fewer
    /// than 10 minutes.
    /// </summary>
    public IEnumerator LevelTimeDisplay(int time)
    {
        int minute = (time / 60);
        while (time > 0)
        {
            time--;
            // For LevelTime 80, the first tick leaves time at 79 and a fill of 79/80 = 0.9875.
            Health.fillAmount = (float)time / LevelTime;
            if (time % 60 == 59)
            {
                minute--;
            }
            if (time >= 60)
            {
                // time - (time / 60) * 60 gives the seconds within the minute, and values up to 9
                // get a leading zero, so 125 shows "02:05".
                if ((time - (time / 60) * 60) > 9)
                { 
                    TimeDisplay.text = "0"+minute + ":" + (time - (time / 60) * 60);
                }
                else
                {
                    TimeDisplay.text =  "0"+minute+":0" + (time - (time / 60) * 60);
                }
            }
            else if(time > 9)
            {
                TimeDisplay.text = "0"+minute+":" + time;
            }
            else if(time <= 9)
            {
                TimeDisplay.text =  "0"+minute+":0" + time;
            }                          
            yield return new WaitForSeconds(1.0f);
        }
        TimeDisplay.text = "00:00";
        TimeOver = true;
    }
    // Update is called once per frame
    void Update () {
        // This check runs every frame, so switching the setting off mutes during play; nothing
        // here unmutes when it is switched back on.
        if(PlayerPrefs.GetString("Audio", "On") != "On")
        {
            Muteaudio();
        }
        // While paused, the source and the listener are muted again each frame. Resume clears the
        // source mute, and ResumeGame unpauses the listener.
        if(Paused)
        {
            Muteaudio();
            GetComponent<AudioSource>().mute = true;
        }	
        if(TimeOver)
        {
            GameObject.FindGameObjectWithTag("Player").GetComponent<FlyBehaviour>().enabled = false;
             GameObject.FindGameObjectWithTag("Player").GetComponent<BasicBehaviour>().enabled = false;
             GameObject.FindGameObjectWithTag("Player").GetComponent<MoveBehaviour>().enabled = false;
                          
            GameObject.FindGameObjectWithTag("Player").GetComponent<EffectController>().enabled = false;
            // FindGameObjectWithTag does not return inactive objects, so after the first frame
            // this check finds nothing and SetActive is skipped.
            if (GameObject.FindGameObjectWithTag("UI"))
            {
                GameObject.FindGameObjectWithTag("UI").SetActive(false);
            }
            GameObject.FindGameObjectWithTag("Finish").transform.FindChild("Fail").gameObject.SetActive(true);
        }
	}
   
    private void Muteaudio()
    {
         GetComponent<AudioSource>().mute = true;
         AudioListener.pause = true;
    }
    /// <summary>
    /// Increments the saved level string and reloads after 0.1 s, so Awake picks up the new level.
    /// Unlike Awake, it reads "Level" with no default.
    /// </summary>
    public void Next()
    {
        int val = int.Parse(PlayerPrefs.GetString("Level"));
        val++;
        PlayerPrefs.SetString("Level", val.ToString());
        Invoke("RestartGame", 0.1f);

    }

    /// <summary>
    /// The Paused flag also makes Update keep the audio source muted until Resume.
    /// </summary>
    public void Pause()
    {
        ControlCanvas.SetActive(false);
        Paused = true;
        AudioListener.pause = true;
        Time.timeScale = 0;
        GameObject.FindGameObjectWithTag("Player").GetComponent<FlyBehaviour>().enabled = false;
        GameObject.FindGameObjectWithTag("Player").GetComponent<BasicBehaviour>().enabled = false;
        GameObject.FindGameObjectWithTag("Player").GetComponent<MoveBehaviour>().enabled = false;

        GameObject.FindGameObjectWithTag("Player").GetComponent<EffectController>().enabled = false;

        

    }

    void ResumeGame()
    {
        GameObject.FindGameObjectWithTag("Player").GetComponent<FlyBehaviour>().enabled = true;
        GameObject.FindGameObjectWithTag("Player").GetComponent<BasicBehaviour>().enabled = true;
        GameObject.FindGameObjectWithTag("Player").GetComponent<MoveBehaviour>().enabled = true;

        GameObject.FindGameObjectWithTag("Player").GetComponent<EffectController>().enabled = true;

        AudioListener.pause = false;
        ControlCanvas.SetActive(true);
    }
    /// <summary>
    /// timeScale is set to 1 before the Invoke, because Invoke waits in scaled time and would not
    /// fire at 0.
    /// </summary>
    public  void Resume()
    {
        Paused = false;
        GetComponent<AudioSource>().mute = false;
        Time.timeScale = 1;
        Invoke("ResumeGame", 0.1f);
    }
    /// <summary>
    /// Loads build index 0 with activation held back, and EndWait allows activation once progress
    /// reaches 0.9.
    /// </summary>
    public void MainMenu()
    {
        Time.timeScale = 1;
        Loading.SetActive(true);
        load = SceneManager.LoadSceneAsync(0);
        load.allowSceneActivation = false;
        StartCoroutine(EndWait());
    }

    /// <summary>
    /// Restart and Next both reload build index 1 through this method.
    /// </summary>
    void RestartGame()
    {
        load = SceneManager.LoadSceneAsync(1);
        load.allowSceneActivation = false;
        StartCoroutine(EndWait());
    }

    /// <summary>
    /// The load starts 0.1 s after the Loading panel is shown.
    /// </summary>
    public void Restart()
    {
        Time.timeScale = 1;
        Loading.SetActive(true);
        Invoke("RestartGame", 0.1f);
    }

    /// <summary>
    /// Drives the loading bar until the held scene activates. The text follows the bar, so at
    /// progress 0.45 the bar is half full and the text reads 50%.
    /// </summary>
    IEnumerator EndWait()
    {
        yield return new WaitForSeconds(0.3f);

        float percentage = 0;

        while (!load.isDone)
        {
            // Unity holds progress at 0.9 while allowSceneActivation is false, so progress is
            // divided by 0.9. Reaching 0.9 shows 100% and lets the scene activate.
            if (load.progress < 0.9f)
            {
                LoadingBar.fillAmount = load.progress / 0.9f;
                percentage = (load.progress / 0.9f) * 100;

                LoadingBarTex.text = (int)percentage + "%";
            }
            else
            {
                LoadingBar.fillAmount = load.progress / 0.9f;
                percentage = (load.progress / 0.9f) * 100;
                LoadingBarTex.text = 100 + "%";
                load.allowSceneActivation = true;
            }
            yield return null;
        }
        yield return load;
    }
}
