using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>
/// Scene 1, the gameplay: the player and its orbit camera, the boss, two citizens, eight levels
/// with their start points, the hints, the controls canvas ("UI") and the "Finish" canvas.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        GameObject gameManager = Node("GameManager");

        GameObject player = Node("Player", tag: "Player");
        Node("LeftHand", player);
        Node("RightHand", player);
        Node("RightLeg", player);
        player.AddComponent<Animator>();
        player.AddComponent<Rigidbody>();
        player.AddComponent<CapsuleCollider>().height = 1.8f;
        GameObject camera = Node("Camera");
        camera.AddComponent<Camera>();
        camera.AddComponent<ThirdPersonOrbitCam>().player = player.transform;
        player.AddComponent<BasicBehaviour>().playerCamera = camera.transform;
        player.AddComponent<MoveBehaviour>();
        player.AddComponent<FlyBehaviour>();
        player.AddComponent<AimBehaviour>().crosshair = new Texture2D(32, 32) { name = "Crosshair" };
        player.AddComponent<EffectController>();

        GameObject boss = Node("Boss", tag: "Enemy");
        boss.AddComponent<Animator>();
        boss.AddComponent<AudioSource>();
        boss.AddComponent<CapsuleCollider>();
        boss.AddComponent<EnemyAI>();
        boss.AddComponent<EnemyAttack>();
        boss.AddComponent<ReadyToAttack>();
        HitDetect hitDetect = boss.AddComponent<HitDetect>();
        hitDetect.Left = Node("LeftFist", boss).AddComponent<CapsuleCollider>();
        hitDetect.Right = Node("RightFist", boss).AddComponent<CapsuleCollider>();
        hitDetect.clip = new AudioClip { name = "Hit" };
        for (int i = 1; i <= 2; i++)
        {
            GameObject citizen = Node("Citizen" + i, tag: "Citizen");
            citizen.AddComponent<Animator>();
            Node("Blood", citizen);
        }

        GameObject levels = Node("Levels");
        GameObject[] level = new GameObject[8], start = new GameObject[8];
        for (int i = 0; i < level.Length; i++)
        {
            level[i] = Node("Level" + (i + 1), levels, false);
            start[i] = Node("Start", level[i]);
            start[i].transform.position = new Vector3(i * 100, 0, 0);
            start[i].transform.rotation = Quaternion.Euler(0, i * 45, 0);
        }

        GameObject hints = Node("Hints");
        hints.AddComponent<ControlsTutorial>();
        Node("Hint1", hints).AddComponent<HintManagement>().message = "Hold Aim to aim over your shoulder";
        Node("Hint2", hints).AddComponent<HintManagement>().message = "Punch and kick the boss before the time runs out";

        GameObject controls = Node("UI", tag: "UI");
        GameObject pause = Clickable("Pause", controls, "Pause");
        Text time = Label("Time", controls, "00:00");
        Image timerBar = Picture("TimerBar", controls);
        Picture("BossHealth", controls).gameObject.tag = "Boss";

        // Children by index: 0 pause, 1 fail, 2 complete, 4 loading.
        GameObject canvas = Node("Finish", tag: "Finish");
        GameObject pausePanel = Panel(canvas, "PausePanel", "Paused", "Resume", "Restart", "MainMenu");
        Panel(canvas, "Fail", "Time Over", "Restart", "MainMenu");
        Panel(canvas, "Complete", "Level Complete", "Next", "Restart", "MainMenu");
        Picture("Shade", canvas, false);
        GameObject loading = Node("Loading", canvas, false);
        Label("Title", loading, "Loading");
        Picture("Bar", loading).fillAmount = 0;
        Label("Percent", loading, "0%");

        gameManager.AddComponent<AudioSource>();
        GamePlay gamePlay = gameManager.AddComponent<GamePlay>()
            .Set("Levels", level)
            .Set("StartPoint", start)
            .Set("ControlCanvas", controls)
            .Set("GamePlayCanvas", canvas)
            .Set("Health", timerBar);
        gamePlay.TimeDisplay = time;
        Button.ButtonClickedEvent pauseClick = pause.GetComponent<Button>().onClick;
        pauseClick.AddListener(gamePlay.Pause);
        pauseClick.AddListener(Shows(pausePanel, true));
        pausePanel.transform.GetChild(1).GetComponent<Button>().onClick.AddListener(Shows(pausePanel, false));
    }

    /// <summary>A hidden panel with a title and its buttons, which GamePlay wires by index.</summary>
    static GameObject Panel(GameObject canvas, string name, string title, params string[] buttons)
    {
        GameObject panel = Node(name, canvas, false);
        Label("Title", panel, title);
        foreach (string button in buttons)
        {
            Clickable(button, panel, button);
        }
        return panel;
    }
}
