/*
 * Plays scene 1 against the stub engine and checks what a player would see. Each test calls Scene,
 * sometimes with actions that set PlayerPrefs or build extra objects. It then advances time with
 * EngineHost.Run or single frames, feeds input through CF2Input, and clicks and collides objects.
 * Assertions read objects found by name path, UI texts, PlayerPrefs and the draws the host
 * records. The properties at the top look objects up on every use, so after a scene reload they
 * find the new ones.
 */
using System.Linq;
using ControlFreak2;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Play;

public class GameTests
{
    static GameObject Player => GameObject.Find("Player");
    static Camera Camera => GameObject.FindObjectOfType<Camera>();

    /// <summary>
    /// The boss is passed first and the named player part second.
    /// </summary>
    static void Hit(string name) => EngineHost.Collide(GameObject.Find("Boss"), GameObject.Find(name));

    static bool PlayerBehavioursEnabled => Player.GetComponent<BasicBehaviour>().enabled;

    [Theory]
    [InlineData(null, 1, 15f, 5f, "01:19")]
    [InlineData("3", 3, 15f, 10f, "01:49")]
    public void Level_start_shows_the_stored_level_its_health_and_its_countdown(string stored, int level, float playerHealth, float enemyHealth, string time)
    {
        Scene(1, () =>
        {
            if (stored != null)
            {
                PlayerPrefs.SetString("Level", stored);
            }
        });
        // Exactly one of Level1 to Level8 is shown: the stored level, or level 1 when none is
        // stored.
        Assert.Equal(new[] { level }, Enumerable.Range(1, 8).Where(shown => Shown("Levels/Level" + shown)));
        // Compared as strings, so the F2 rounding in the stub's ToString hides float noise; level
        // 3 must stand at (200, 0, 0).
        Assert.Equal(new Vector3((level - 1) * 100, 0, 0).ToString(), Player.transform.position.ToString());
        // Each level turns the player a further 45 degrees, for example 90 for level 3, checked to
        // two decimals.
        Assert.Equal((level - 1) * 45f, Player.transform.rotation.eulerAngles.y, 2);
        Assert.Equal((playerHealth, enemyHealth), (PlayerPrefs.GetFloat("PlayerHealth"), PlayerPrefs.GetFloat("EnemyHealth")));
        Assert.Equal(time, Text("UI/Time"));
    }

    [Fact]
    public void Countdown_reads_each_whole_minute_and_fails_the_level_at_zero()
    {
        Scene(1, () => PlayerPrefs.SetString("Level", "4"));
        // Level 4 starts at 02:09. The runs below add 9, 1, 59 and 1 seconds, crossing each whole
        // minute on the way to 00:59.
        Assert.Equal("02:09", Text("UI/Time"));
        EngineHost.Run(9);
        Assert.Equal("02:00", Text("UI/Time"));
        EngineHost.Run(1);
        Assert.Equal("01:59", Text("UI/Time"));
        EngineHost.Run(59);
        Assert.Equal("01:00", Text("UI/Time"));
        EngineHost.Run(1);
        Assert.Equal("00:59", Text("UI/Time"));
        // The timer bar holds the remaining share of 130 seconds: 59 / 130 ≈ 0.4538, checked to
        // four decimals.
        Assert.Equal(59f / 130, GameObject.Find("UI/TimerBar").GetComponent<Image>().fillAmount, 4);
        Assert.True(PlayerBehavioursEnabled);
        // With 59 seconds left, a further 60 run the clock out. The player's BasicBehaviour is
        // disabled, the UI hides and the fail panel shows.
        EngineHost.Run(60);
        Assert.False(PlayerBehavioursEnabled);
        Assert.False(Shown("UI"));
        Assert.True(Shown("Finish/Fail"));
    }

    [Fact]
    public void Pause_stops_time_audio_and_the_player_and_resume_restores_them()
    {
        Scene(1);
        Text time = GameObject.Find("UI/Time").GetComponent<Text>();
        Click("UI/Pause");
        // Two seconds pass while paused, yet the clock still reads its starting 01:19 because
        // timeScale is 0.
        EngineHost.Run(2);
        Assert.Equal(("01:19", 0f, true, false, false), (time.text, Time.timeScale, AudioListener.pause, PlayerBehavioursEnabled, Shown("UI")));
        Assert.True(GameObject.Find("GameManager").GetComponent<AudioSource>().mute);
        Click("Finish/PausePanel/Resume");
        EngineHost.Run(1);
        Assert.Equal(("01:18", 1f, false, true, true), (time.text, Time.timeScale, AudioListener.pause, PlayerBehavioursEnabled, Shown("UI")));
        Assert.False(GameObject.Find("GameManager").GetComponent<AudioSource>().mute);
        Assert.False(Shown("Finish/PausePanel"));
    }

    [Fact]
    public void Restart_next_level_and_main_menu_load_their_scenes()
    {
        Scene(1, () => PlayerPrefs.SetString("Level", "1"));
        GameObject first = GameObject.Find("GameManager");
        Click("UI/Pause");
        // Restart shows the loading panel, and TextFollowsBar is checked part way through, at 0.6
        // seconds.
        Click("Finish/PausePanel/Restart");
        Assert.True(Shown("Finish/Loading"));
        EngineHost.Run(0.6f);
        TextFollowsBar("Finish/Loading");
        EngineHost.Run(2);
        // Object's implicit bool is false once the object is destroyed, so the old scene's
        // GameManager is gone after the reload.
        Assert.False(first);
        Assert.True(Shown("Levels/Level1"));

        // Five limb hits at 0.2 each, as traced in the boss test, empty the boss bar and complete
        // level 1.
        foreach (string hand in new[] { "LeftHand", "RightHand", "RightLeg", "LeftHand", "RightHand" })
        {
            Hit(hand);
        }
        Click("Finish/Complete/Next");
        EngineHost.Run(3);
        // Next stores the following level as a string under Level.
        Assert.Equal("2", PlayerPrefs.GetString("Level"));
        Assert.True(Shown("Levels/Level2"));

        Click("UI/Pause");
        Click("Finish/PausePanel/MainMenu");
        EngineHost.Run(3);
        Assert.True(Shown("UI/MainMenu"));
    }

    [Fact]
    public void Audio_off_mutes_the_gameplay()
    {
        Scene(1, () => PlayerPrefs.SetString("Audio", "Off"));
        Assert.True(GameObject.Find("GameManager").GetComponent<AudioSource>().mute);
        Assert.True(AudioListener.pause);
    }

    [Fact]
    public void Hands_and_leg_hit_the_boss_until_it_dies_and_the_level_is_complete()
    {
        // Another enemy stands before the boss in the scene.
        Scene(1, () => PlayerPrefs.SetString("Level", "1"),
            () => { Build.Node("Minion", tag: "Enemy").AddComponent<CapsuleCollider>(); GameScene.Build(); });
        Image bar = GameObject.FindGameObjectWithTag("Boss").GetComponent<Image>();
        Hit("Player");
        Assert.Equal(1f, bar.fillAmount);
        Hit("RightHand");
        Hit("RightLeg");
        // Each limb hit costs 0.2, so 1 − 2 × 0.2 = 0.6. The boss starts attacking while the
        // player keeps control.
        Assert.Equal(0.6f, bar.fillAmount, 4);
        Assert.True(GameObject.Find("Boss").GetComponent<Animator>().GetBool("Attack"));
        Assert.True(PlayerBehavioursEnabled);
        // Three more hits take the bar from 0.6 to 0, which kills the boss.
        Hit("LeftHand");
        Hit("LeftHand");
        Hit("RightHand");
        Assert.False(GameObject.Find("Boss").GetComponent<HitDetect>().enabled);
        Assert.False(GameObject.Find("Boss").GetComponent<EnemyAI>().enabled);
        Assert.False(GameObject.Find("Boss").GetComponent<CapsuleCollider>().enabled);
        Assert.True(GameObject.Find("Minion").GetComponent<CapsuleCollider>().enabled);
        Assert.False(PlayerBehavioursEnabled);
        Assert.False(Shown("Citizen1/Blood") || Shown("Citizen2/Blood"));
        Assert.Equal("unlocked", PlayerPrefs.GetString("Level2"));
        Assert.True(Shown("Finish/Complete"));
        Assert.False(Shown("UI"));
        // The dead boss stays shown through 9.9 seconds and is gone by 10.1.
        EngineHost.Run(9.9f);
        Assert.True(Shown("Boss"));
        EngineHost.Run(0.2f);
        Assert.False(Shown("Boss"));
    }

    [Fact]
    public void Boss_hands_are_live_only_while_it_punches()
    {
        Scene(1);
        HitDetect boss = GameObject.Find("Boss").GetComponent<HitDetect>();
        Assert.False(boss.Left.enabled || boss.Right.enabled);
        // Each Play is followed by a Frame, so the boss's scripts get an update that sees the new
        // state.
        boss.anim.Play("Punch");
        EngineHost.Frame();
        Assert.True(boss.Left.enabled && boss.Right.enabled);
        boss.anim.Play("Idle");
        EngineHost.Frame();
        Assert.False(boss.Left.enabled || boss.Right.enabled);
    }

    [Fact]
    public void Aiming_moves_the_camera_to_the_shoulder_and_turns_the_player()
    {
        Scene(1);
        // Half a second of Mouse X at 0.5 sets the 100 degree heading that the aiming player faces
        // and that rotates each expected camera offset.
        CF2Input.SetAxis("Mouse X", 0.5f);
        EngineHost.Run(0.5f);
        CF2Input.SetAxis("Mouse X", 0);
        Quaternion heading = Quaternion.Euler(0, 100, 0);
        Assert.DoesNotContain(EngineHost.drawn, drawn => drawn.StartsWith("texture Crosshair"));

        CF2Input.Hold("Aim");
        EngineHost.Run(1);
        Assert.Equal(100f, Player.transform.rotation.eulerAngles.y, 1);
        // The player stands at the origin in level 1, so the camera sits at the heading times its
        // offset: the right shoulder (0.8, 1.7, −1.3) while aiming.
        Assert.Equal((heading * new Vector3(0.8f, 1.7f, -1.3f)).ToString(), Camera.transform.position.ToString());
        Assert.Contains(EngineHost.drawn, drawn => drawn.StartsWith("texture Crosshair"));
        CF2Input.Hold("Fire3");
        EngineHost.Run(1);
        CF2Input.Release("Fire3");
        // Holding Fire3 switched the aim to the left shoulder, at x −0.8.
        Assert.Equal((heading * new Vector3(-0.8f, 1.7f, -1.3f)).ToString(), Camera.transform.position.ToString());

        CF2Input.Release("Aim");
        EngineHost.Run(1);
        // Without Aim the camera returns behind the player, at (0, 1.7, −3).
        Assert.Equal((heading * new Vector3(0, 1.7f, -3)).ToString(), Camera.transform.position.ToString());
    }

    [Fact]
    public void Orbit_camera_follows_the_player_and_pitches_within_its_limits()
    {
        Scene(1);
        Player.transform.position = new Vector3(10, 0, 0);
        EngineHost.Frame();
        // One frame after the move the camera is already there: (10, 0, 0) plus the offset (0,
        // 1.7, −3) at heading 0.
        Assert.Equal(new Vector3(10, 1.7f, -3).ToString(), Camera.transform.position.ToString());
        CF2Input.SetAxis("Mouse Y", 1);
        EngineHost.Run(1);
        // eulerAngles gives 0 to 360, so 330 is a pitch of −30 degrees after a second of full
        // upward input.
        Assert.Equal(330f, Camera.transform.rotation.eulerAngles.x, 1);
        CF2Input.SetAxis("Mouse Y", -1);
        EngineHost.Run(1);
        CF2Input.SetAxis("Mouse Y", 0);
        Assert.Equal(60f, Camera.transform.rotation.eulerAngles.x, 1);
    }

    [Fact]
    public void A_hint_fades_in_on_entry_and_is_gone_after_leaving()
    {
        Scene(1);
        Collider player = Player.GetComponent<Collider>();
        EngineHost.Trigger(GameObject.Find("Hints/Hint1"), player, true);
        EngineHost.Run(1);
        // One second inside the trigger fades the label halfway, to alpha 0.5. Single requires it
        // to be the only draw recorded.
        Assert.Equal("label \"Hold Aim to aim over your shoulder\" alpha 0.50", EngineHost.drawn.Single());
        EngineHost.Trigger(GameObject.Find("Hints/Hint1"), player, false);
        Assert.False(Shown("Hints/Hint1"));
        EngineHost.Run(0.5f);
        // Leaving hides the hint object, but the label keeps fading at the same rate: 0.5 − 0.5 ×
        // 0.5 = 0.25.
        Assert.EndsWith("alpha 0.25", EngineHost.drawn.Single());
        EngineHost.Trigger(GameObject.Find("Hints/Hint2"), player, true);
        EngineHost.Frame();
        // Entering the next hint replaces the label within one frame.
        Assert.StartsWith("label \"Punch and kick", EngineHost.drawn.Single());
    }

    [Fact]
    public void A_click_locks_and_hides_the_cursor_and_escape_frees_it()
    {
        Scene(1);
        CF2Input.Hold("Mouse0");
        EngineHost.Frame();
        CF2Input.Release("Mouse0");
        Assert.Equal((CursorLockMode.Locked, false), (CFCursor.lockState, CFCursor.visible));
        CF2Input.Hold("Escape");
        EngineHost.Frame();
        CF2Input.Release("Escape");
        Assert.Equal((CursorLockMode.None, true), (CFCursor.lockState, CFCursor.visible));
    }
}
