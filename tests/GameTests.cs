/*
 * Drives the game end to end through xUnit: each test appends key=value lines to a PlayerPrefs
 * text file in a fresh temporary folder, resets the engine, loads the scene, then feeds text
 * commands (taps, waits, back presses, network and focus changes) through Player.Command. Each
 * command returns a one-line screen summary, and tests assert on that line, on GameManger fields,
 * on saved PlayerPrefs and on the service messages captured from the console. Shoot steps frames
 * until the aim lines up with the lowest target; Hit and Miss fire and wait; Play starts a game.
 * Parallel runs are disabled because engine, input and console state are static and shared.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;
using Object = UnityEngine.Object;
[assembly: CollectionBehavior(DisableTestParallelization = true)]
// Each test plays through the player's own scene and commands, on a fresh engine and an empty persistentDataPath.
public class GameTests : IDisposable
{
    /// <summary>
    /// Collects everything written to standard output and error during one test; the service stubs
    /// report through it, and Dispose inspects it.
    /// </summary>
    private readonly StringWriter Out = new StringWriter();
    /// <summary>
    /// A separate folder per test, used as persistentDataPath; it outlives each Launch within the
    /// test, which is what lets a relaunch see the values saved before it.
    /// </summary>
    private readonly string Data = Directory.CreateTempSubdirectory().FullName;
    private GameManger GM;
    /// <summary>
    /// xUnit builds a new instance for every test, so redirecting here starts each test with an
    /// empty log.
    /// </summary>
    public GameTests() { Console.SetOut(Out); Console.SetError(Out); }
    /// <summary>
    /// Runs after every test: deletes the folder recursively, then fails the test if any exception
    /// text reached the log, even one caught and printed inside a frame.
    /// </summary>
    public void Dispose() { Directory.Delete(Data, true); Assert.DoesNotContain("Exception", Out.ToString()); }
    /// <summary>
    /// With Online left true nothing is set, so reachability is whatever Engine.Reset leaves; the
    /// data path is assigned only after the reset.
    /// </summary>
    private void Launch(string Prefs = "", bool Online = true)
    {
        // Appending keeps lines from earlier launches in the same test, so Launch() with no Prefs
        // simply reloads what is already there.
        File.AppendAllText(Path.Combine(Data, "PlayerPrefs.txt"), Prefs + "\n");
        Engine.Reset(); Application.persistentDataPath = Data;
        if (!Online) Application.internetReachability = NetworkReachability.NotReachable;
        GM = Player.Load();
    }
    /// <summary>
    /// ToList runs every command in order before Last picks the final screen line; the earlier
    /// commands' lines are discarded.
    /// </summary>
    private static string Do(params string[] Commands) { return Commands.Select(Player.Command).ToList().Last(); }
    /// <summary>
    /// Negating z makes the sign match Atan2(x, y) in Shoot, where an aim to the right of straight
    /// up is positive.
    /// </summary>
    private float Aim { get { return -GM.Direction_Transform.localEulerAngles.z; } }
    /// <summary>
    /// Sorted bottom to top, so index 0 is the lowest; every sprite renderer in the scene counts as
    /// a target here.
    /// </summary>
    private static List<SpriteRenderer> Targets() { return Object.FindObjectsOfType<SpriteRenderer>().OrderBy(t => t.transform.position.y).ToList(); }
    // Fires once the aim meets the lowest target, or passes Offset units beside it (5 degrees and more: a plain hit),
    // leading it by the 4 frames that the ball takes to get there.
    private void Shoot(float Offset = 0)
    {
        // The target is chosen once; Last holds its position from one frame back so its per-frame
        // movement can be estimated.
        Transform Target = Targets()[0].transform; Vector3 Last = Target.position;
        // The step sets Last before advancing a frame, so inside the body Target.position minus
        // Last is the movement over the frame just played; on the first pass it is zero.
        for (int i = 0; i < 300; i++, Last = Target.position, Player.Frames(1))
        {
            Vector3 d = Target.position - GM.Direction_Transform.position;
            // Example: a target 2 units right and 4 up, moving 0.1 per frame, gives x = 2 + 0.4 =
            // 2.4 and atan2(2.4, 4) ≈ 31.0 degrees; the tap fires once Aim is within 0.8 degrees
            // of that.
            if (Math.Abs(Mathf.Atan2(d.x + Offset + (Target.position.x - Last.x) * 4, d.y) * Mathf.Rad2Deg - Aim) < 0.8f) { Do("tap Background"); return; }
        }
        // Reached only when 300 frames pass with no alignment.
        Assert.Fail("the aim never met the target");
    }
    private string Hit(float Offset = 0) { Shoot(Offset); return Do("wait 1"); }
    /// <summary>
    /// Lets up to 300 frames pass while Aim is below 60, then taps without aligning on a target;
    /// callers expect the shot to cost a life.
    /// </summary>
    private string Miss() { for (int i = 0; Aim < 60 && i < 300; i++) Player.Frames(1); return Do("tap Background", "wait 1"); }
    private string Play() { return Do("tap Start", "wait 2"); }

    [Fact]
    public void Launch_Restores_The_Settings_And_Shows_The_House_Ad_From_The_Second_Start()
    {
        Launch();
        // The bracket lists the open windows, followed by score, best pair, last score and sound;
        // a first launch shows an empty score and zeros.
        Assert.StartsWith("[Start] score  | B 0 / B 0 | last 0 | sound Sound-on", Player.Screen_Line());
        // The walls sit symmetrically at ±2.8125 on x, compared to four decimal places.
        Assert.Equal(-2.8125f, GM.Wall_Transform[0].position.x, 4); Assert.Equal(2.8125f, GM.Wall_Transform[1].position.x, 4);
        Assert.Equal(6, GM.Game_Object.transform.childCount);
        Assert.Contains("Play Games: signed in", Out.ToString()); Assert.Contains("AdMob: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID loaded", Out.ToString());
        Assert.Contains("Analytics: AppLaunch AppLaunch  1", Out.ToString());
        File.WriteAllBytes(Path.Combine(Data, "Ad.png"), new byte[] { 137, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 2, 38, 0, 0, 1, 44 });
        // The relaunch reads the new lines: Audio=1 shows as Mute, Best and Last_Score fill the
        // line, and My_ADS with an image name opens the house ad window.
        Launch("Audio=1\nBest=7\nLast_Score=3\nMy_ADS=1\nMy_Image_Name=Ad.png");
        Assert.StartsWith("[Start House_Ad] score  | B 7 / B 7 | last 3 | sound Mute", Player.Screen_Line());
        // Texture size of the house ad image loaded from the file written above.
        Assert.Equal(1100, GM.My_ADS_UI.width); Assert.Equal(600, GM.My_ADS_UI.height);
    }
    [Fact]
    public void Play_Draws_A_Wave_Scores_Hits_And_Brings_A_New_Wave()
    {
        // Play_Number=2 opens with monsters; with Play_Number=1 the first target is a boss, as a
        // later test shows.
        Launch("Play_Number=2");
        Assert.StartsWith("[Main] score 0", Play());
        List<SpriteRenderer> Wave = Targets();
        Assert.InRange(Wave.Count, 1, 4); Assert.All(Wave, t => Assert.StartsWith("Monster", t.sprite.name));
        // Rows stand 1.1 units apart from y = 1.1: a wave of three sits at 1.1, 2.2 and 3.3,
        // rounded to two places before comparing.
        Assert.Equal(Enumerable.Range(1, Wave.Count).Select(Row => Math.Round(Row * 1.1, 2)), Wave.Select(t => Math.Round(t.transform.position.y, 2)));
        Assert.StartsWith("[Main] score 5", Hit());
        // Clearing the rest of the wave must leave a new wave in place.
        for (int i = 1; i < Wave.Count; i++) Hit();
        Assert.NotEmpty(Targets());
    }
    [Fact]
    public void A_Miss_Costs_The_Spare_Life_And_The_Next_Ends_The_Game_With_The_Score_Saved()
    {
        Launch();
        Play(); Hit();
        // The first miss spends the spare life, and the aim keeps rotating.
        Assert.Contains("life Remaining_Life", Miss()); Assert.True(GM.Direction_Rotation_Tween.enabled);
        // The second miss ends the game; best stays blank in the line until the player declines
        // the continue.
        Assert.Contains("[Main Exit] score 5 | B 0 /  | last 0 | sound Sound-on | exit ads", Miss());
        // Declining saves best and last as 5 and reports the score to the leaderboard.
        Assert.StartsWith("[Start] score 5 | B 5 / B 5 | last 5", Do("tap No", "wait 1"));
        Assert.Equal(5, PlayerPrefs.GetInt("Best")); Assert.Contains("Play Games: score 5 reported to LEADERBOARD_BEST", Out.ToString());
    }
    [Fact]
    public void Continue_Plays_A_Rewarded_Video_And_Serves_A_New_Ball_Only_When_Watched()
    {
        Launch();
        Play(); Miss(); Miss();
        Do("network off");
        // With no network the rewarded video is not available, so the game stays over.
        Assert.StartsWith("[Main Exit]", Do("tap Yes", "wait 0.1"));
        Assert.Contains("AdColony: rewarded no video", Out.ToString());
        // Back online the video plays to the end and play resumes with the aim rotating again.
        Assert.StartsWith("[Main]", Do("network on", "tap Yes", "wait 1"));
        Assert.Contains("Unity Ads: rewardedVideoZone video watched to the end", Out.ToString()); Assert.True(GM.Direction_Rotation_Tween.enabled);
    }
    [Fact]
    public void Pause_Stops_Time_And_Resume_Or_Back_Leave_It()
    {
        Launch();
        Play();
        Assert.StartsWith("[Stop]", Do("tap Stop")); float Paused = Aim;
        // Pausing freezes time, so a second of waiting leaves the aim exactly where it was.
        Do("wait 1"); Assert.Equal(Paused, Aim);
        Assert.StartsWith("[Main]", Do("tap Resume", "wait 0.1")); Assert.NotEqual(Paused, Aim);
        Assert.StartsWith("[Stop]", Do("focus true"));
        // Leaving to Start from the pause must restore the time scale to 1.
        Assert.StartsWith("[Start]", Do("tap Back")); Assert.Equal(1, Time.timeScale);
    }
    [Fact]
    public void Rating_Lights_Stars_And_Sends_Five_To_The_Store_And_Fewer_To_The_Thanks()
    {
        Launch();
        Assert.StartsWith("[Start Rating]", Do("tap Evaluation"));
        // With no star chosen, Rate does nothing: every star and the button stay unlit.
        Assert.Contains("rating Star_None,Star_None,Star_None,Star_None,Star_None,Rate_None", Do("tap Rate"));
        // Choosing 3 lights the first three stars and enables the button.
        Assert.Contains("rating Star,Star,Star,Star_None,Star_None,Rate", Do("tap Rate3"));
        Assert.StartsWith("[Start Thanks]", Do("tap Rate"));
        Assert.StartsWith("[Start]", Do("tap Close"));
        // Five stars send the player to the store page and close the rating window back to Start.
        Assert.StartsWith("[Start]", Do("tap Evaluation", "tap Rate5", "tap Rate"));
        Assert.Contains("open market://details?id=", Out.ToString());
    }
    [Fact]
    public void Sound_Toggles_Mute_And_Keeps_It_Across_Launches()
    {
        Launch();
        // Muting drops the listener volume to 0, and the setting is saved for the relaunch below.
        Assert.Contains("sound Mute", Do("tap Sound")); Assert.Equal(0, AudioListener.volume);
        Launch();
        Assert.Contains("sound Mute", Player.Screen_Line());
        Assert.Contains("sound Sound-on", Do("tap Sound"));
    }
    [Fact]
    public void Help_Shows_And_Back_Returns()
    {
        Launch();
        Assert.StartsWith("[Aid]", Do("tap Aid")); Assert.False(GM.Planet_Object.activeSelf);
        Assert.StartsWith("[Start]", Do("tap Back"));
    }
    [Fact]
    public void Leaderboard_And_Achievements_Sign_In_First()
    {
        // Launched offline, then brought online: Rank signs in first, then reports the best,
        // unlocks the 10 achievement and shows the board, in exactly that log order.
        Launch("Best=12", Online: false);
        Do("network on", "tap Rank");
        Assert.Contains("Play Games: signed in\nPlay Games: score 12 reported to LEADERBOARD_BEST\nPlay Games: unlocked ACHIEVEMENT_BEST_10\nPlay Games: leaderboards: LEADERBOARD_BEST 12", Out.ToString());
        Do("tap Achievement");
        Assert.Contains("Play Games: achievements: ACHIEVEMENT_BEST_10", Out.ToString());
    }
    [Fact]
    public void Remove_Ads_Asks_The_Store_Which_Answers_Unpaid()
    {
        Launch();
        Assert.StartsWith("[Start]", Do("tap NoADS", "tap Restore"));
        Assert.Contains("Store: purchase of noads failed: not paid\n", Out.ToString()); Assert.Contains("Store: restore found nothing", Out.ToString());
        // The refused purchase leaves the NoADS flag at 0.
        Assert.Equal(0, PlayerPrefs.GetInt("NoADS"));
    }
    [Fact]
    public void Facebook_Opens_The_Page()
    {
        Launch();
        Do("tap Facebook");
        Assert.Contains("open https://social.example/laserball-page", Out.ToString());
    }
    [Fact]
    public void House_Ad_Opens_Its_Link_Or_Closes()
    {
        // The link stored in prefs is what the house ad opens when tapped; the relaunch shows the
        // ad again, and Close dismisses it.
        Launch("First_Game=1\nMy_Image_Name=House_Ad\nMy_ADS_Link=https://ads.example/game");
        Assert.StartsWith("[Start]", Do("tap My_ADS"));
        Assert.Contains("open https://ads.example/game", Out.ToString());
        Launch();
        Assert.StartsWith("[Start House_Ad]", Player.Screen_Line());
        Assert.StartsWith("[Start]", Do("tap Close"));
    }
    [Fact]
    public void Quit_Asks_First_And_Schedules_The_Reminder()
    {
        Launch();
        // Back opens the exit prompt, and a second back closes it, as No does.
        Assert.StartsWith("[Start Exit]", Do("back")); Assert.StartsWith("[Start]", Do("back"));
        Assert.StartsWith("[Start]", Do("back", "tap No"));
        Do("back", "tap Yes", "wait 0.1");
        // Yes schedules a reminder 28800 s (eight hours) ahead and quits; these must be the last
        // two log lines, and the engine stops.
        Assert.EndsWith("Reminder 1 in 28800 s: Laserball Go! Go!\nquit\n", Out.ToString()); Assert.False(Engine.Running);
    }
    [Fact]
    public void Back_Closes_The_Topmost_Window_Then_Acts_For_The_State()
    {
        Launch();
        // Back closes the topmost window first: network, then help; in play it pauses and resumes;
        // after a game over it declines the continue, and that game over is counted.
        Assert.StartsWith("[Start Network]", Do("network off", "tap Rank"));
        Assert.StartsWith("[Start]", Do("back", "network on"));
        Assert.StartsWith("[Start]", Do("tap Aid", "back"));
        Play();
        Assert.StartsWith("[Stop]", Do("back")); Assert.StartsWith("[Main]", Do("back"));
        Miss(); Miss();
        Assert.StartsWith("[Start]", Do("back"));
        Assert.Equal(1, PlayerPrefs.GetInt("Over_Number"));
    }
    [Fact]
    public void Every_Focus_Change_Schedules_The_Reminder()
    {
        Launch();
        Assert.StartsWith("[Start]", Do("focus false", "focus true"));
        // Splitting on the text gives one more piece than occurrences: two focus changes, two
        // reminders.
        Assert.Equal(2, Out.ToString().Split("Reminder 1 in 28800 s").Length - 1);
    }

    [Fact]
    public void Perfects_Pay_5_Then_3_Plus_Combo_A_Plain_Hit_1_Counted_Up_In_7_Ticks()
    {
        Launch();
        Play();
        Shoot();
        List<(int, string)> Shown = new List<(int, string)>();
        // Over 60 frames, records the frame of each new score text, skipping repeats.
        for (int Frame = 0; Frame < 60; Frame++, Player.Frames(1)) if (Shown.Count == 0 || Shown.Last().Item2 != GM.Score_Text.text) Shown.Add((Frame, GM.Score_Text.text));
        Assert.Equal(new[] { "0", "1", "2", "3", "4", "5" }, Shown.Select(s => s.Item2));
        // Shown[1] is the first increment, so this measures the count-up from 1 to 5, not the wait
        // before it.
        Assert.Equal(15, Shown.Last().Item1 - Shown[1].Item1);
        // Running totals: 5, then +4 to 9 for the second perfect, +1 to 10 for a shot 0.45 units
        // off, then +4 to 14.
        Assert.StartsWith("[Main] score 9", Hit()); Assert.StartsWith("[Main] score 10", Hit(0.45f)); Assert.StartsWith("[Main] score 14", Hit());
    }
    [Fact]
    public void Three_Waves_Then_A_Boss_That_Takes_3_Hits_Before_The_One_That_Clears_It()
    {
        Launch("Play_Number=2");
        Play();
        for (int Wave = 0; Wave < 3; Wave++)
        {
            Assert.All(Targets(), t => Assert.StartsWith("Monster", t.sprite.name));
            // The count is taken before the loop, so each wave gets one hit per target.
            for (int i = Targets().Count; i > 0; i--) Hit();
        }
        SpriteRenderer Boss = Assert.Single(Targets()); Assert.StartsWith("Boss", Boss.sprite.name);
        // The boss stays the same object through three hits; the fourth clears it and monsters
        // return.
        for (int i = 0; i < 3; i++) { Hit(); Assert.Same(Boss, Assert.Single(Targets())); }
        Hit();
        Assert.All(Targets(), t => Assert.StartsWith("Monster", t.sprite.name));
    }
    [Fact]
    public void The_First_Two_Games_On_A_Device_Open_With_A_Boss()
    {
        Launch("Play_Number=1");
        Play();
        Assert.StartsWith("Boss", Assert.Single(Targets()).sprite.name);
        // The relaunch keeps the prefs file and opens with monsters.
        Launch();
        Play();
        Assert.All(Targets(), t => Assert.StartsWith("Monster", t.sprite.name));
    }
    [Fact]
    public void The_Continue_Offer_Is_Withheld_Exactly_When_The_Rating_Opens_Until_Rated()
    {
        Launch("Play_Number=5");
        Play(); Hit(); Miss();
        // With Play_Number=5 the second miss opens the rating window instead of the continue
        // offer.
        Assert.StartsWith("[Main Rating]", Miss());
        Assert.StartsWith("[Start]", Do("tap Rate1", "tap Rate", "tap Close"));
        Play();
        // After rating, a new game starts with Target_New_Number targets.
        Assert.Equal(GM.Target_New_Number, Targets().Count);
        Hit(); Hit(); Miss();
        // This time the game over offers the continue; best shows the 5 saved by the previous
        // game.
        Assert.Contains("[Main Exit] score 9 | B 5 /  | last 5 | sound Sound-on | exit ads", Miss());
    }
    [Fact]
    public void Interstitials_Cycle_Over_Game_Overs_Destroy_Request_Show()
    {
        Launch();
        // Across three game overs the last ad log line moves through destroyed, loaded and shown.
        string[] Expected = { "destroyed", "loaded", "shown" };
        foreach (string Step in Expected)
        {
            Play(); Miss(); Miss(); Do("tap No");
            Assert.EndsWith("AdMob: interstitial YOUR_INTERSTITIAL_AD_UNIT_ID " + Step, Out.ToString().Split('\n').Last(l => l.StartsWith("AdMob")));
        }
    }
    [Fact]
    public void A_Drag_Off_A_Button_Cancels_The_Tap()
    {
        Launch();
        // Screen position of a named button's collider, through the UI camera.
        Vector3 Place(string Name) => GM.SubCamera.WorldToScreenPoint(Object.FindObjectsOfType<BoxCollider2D>().First(c => c.name == Name).transform.position);
        Input.mousePosition = Place("Aid"); Input.Button_Down = true; Engine.Frame();
        // Pressed on one button and released on another, neither fires: the screen stays Start and
        // no leaderboard opens.
        Input.mousePosition = Place("Rank"); Input.Button_Up = true; Engine.Frame();
        Assert.StartsWith("[Start]", Player.Screen_Line()); Assert.DoesNotContain("leaderboards", Out.ToString());
    }
    [Fact]
    public void Offline_The_Online_Buttons_Show_The_Network_Window_And_Any_Tap_Closes_It()
    {
        Launch(Online: false);
        foreach (string Button in new[] { "Rank", "Achievement", "NoADS", "Restore" })
        {
            Assert.StartsWith("[Start Network]", Do("tap " + Button)); Assert.Contains("network Error", Do("tap Black"));
        }
        // No store or leaderboard message appears while offline.
        Assert.DoesNotContain("Store:", Out.ToString()); Assert.DoesNotContain("Play Games: leaderboards", Out.ToString());
    }
    [Fact]
    public void A_Purchase_The_Store_Marks_Owned_Removes_Ads_And_Buying_Again_Shows_Overlap()
    {
        Launch();
        // Mark_Owned makes the stub store treat noads as bought, so the next tap saves NoADS=1 and
        // a second one reports overlap.
        Store.Mark_Owned("noads");
        Do("tap NoADS");
        Assert.Equal(1, PlayerPrefs.GetInt("NoADS"));
        Assert.Contains("[Start Network] score  | B 0 / B 0 | last 0 | sound Sound-on | exit quit | network overlap", Do("tap NoADS"));
        Play(); Miss(); Miss(); Do("tap No");
        // With ads removed, game overs no longer raise Over_Number.
        Assert.Equal(0, PlayerPrefs.GetInt("Over_Number"));
    }
}
