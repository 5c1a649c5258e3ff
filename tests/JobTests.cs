/*
 * Plays the start and play scenes through SceneTest's typed commands. It checks ads, the exit
 * prompt, scene changes, sound, swipes, scrolling and scoring, the death panel, pause, sharing and
 * store links. Results are read from object positions, animator states, PlayerPrefs, static
 * counters and captured console output, so a changed panel offset or log line breaks these tests.
 */
using System.Linq;
using System.Text.RegularExpressions;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests : SceneTest
{
    [Fact]
    public void StartMenuShowsTheInterstitialAndTheExitPrompt()
    {
        // InterstitialAd.shown is static and keeps counting across tests, so each check compares
        // against the count taken before the action.
        int shown = InterstitialAd.shown;
        Load("start");
        Assert.Equal(shown + 1, InterstitialAd.shown);
        Assert.False(Admob.bannerView.showing);
        // Escape moves canvasInfoExit between x 0 and x 20, btnNoQuit sets x 20, and btnQuit sets
        // Engine.quit.
        Do("key escape");
        Assert.Equal(0, At("canvasInfoExit").x);
        Do("click btnNoQuit");
        Assert.Equal(20, At("canvasInfoExit").x);
        Do("key escape");
        Assert.Equal(0, At("canvasInfoExit").x);
        Do("key escape");
        Assert.Equal(20, At("canvasInfoExit").x);
        Do("click btnQuit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void ButtonsAndBackNavigateBetweenScenes()
    {
        Load("start");
        // At 1.4 s after btnPlay the loadLv2Close animator is already "close" but level 0 is still
        // loaded; level 1 arrives by 1.6 s.
        Do("click btnPlay", "wait 1.4");
        Assert.Equal("close", Find("loadLv2Close").GetComponent<Animator>().state);
        Assert.Equal(0, Application.loadedLevel);
        Do("wait 0.2");
        Assert.Equal(1, Application.loadedLevel);
        GameObject player = Find("Player");
        // Repeat from the pause menu reloads level 1 with a new Player object and must put
        // timeScale back to 1, which pausing had set to 0.
        Do("click btnPause", "click btnRepeat");
        Assert.Equal(1, Application.loadedLevel);
        Assert.NotSame(player, Find("Player"));
        Assert.Equal(1f, Time.timeScale);
        Do("click btnRank", "wait 1.6");
        Assert.Equal(2, Application.loadedLevel);
        // Escape in the rank scene returns to level 0 only after more than 0.4 s and by 0.6 s.
        Do("key escape", "wait 0.4");
        Assert.Equal(2, Application.loadedLevel);
        Do("wait 0.2");
        Assert.Equal(0, Application.loadedLevel);
        Do("click btnPlay", "wait 1.6", "click btnHome");
        Assert.Equal(0, Application.loadedLevel);
    }

    [Fact]
    public void SoundButtonsMuteAndUnmute()
    {
        Load("start");
        Assert.True(Find("btnSound").GetComponent<Image>().enabled);
        Assert.False(Find("btnMute").GetComponent<Image>().enabled);
        Assert.True(Find("StartController").GetComponent<AudioSource>().isPlaying);
        // A "sound" pref of 1 means muted: btnMute becomes the visible image and, after a reload,
        // the start music is not playing.
        Do("click btnSound");
        Assert.Equal(1, PlayerPrefs.GetInt("sound"));
        Assert.False(Find("btnSound").GetComponent<Image>().enabled);
        Assert.True(Find("btnMute").GetComponent<Image>().enabled);
        Load("play");
        // Output is cleared so that only lines written by these play-scene actions are searched
        // for " once".
        output.GetStringBuilder().Clear();
        Do("click btnPause", "click btnRePause", "swipe up", "swipe down", "collide Player box");
        Assert.DoesNotContain(" once", output.ToString());
        Load("start");
        Assert.True(Find("btnMute").GetComponent<Image>().enabled);
        Assert.False(Find("StartController").GetComponent<AudioSource>().isPlaying);
        Do("click btnMute");
        Assert.Equal(0, PlayerPrefs.GetInt("sound"));
        Assert.True(Find("btnSound").GetComponent<Image>().enabled);
    }

    [Fact]
    public void SwipesJumpAndSlideAndLandingRuns()
    {
        Load("play");
        Player player = Find("Player").GetComponent<Player>();
        Animator animator = Find("Player").GetComponent<Animator>();
        // A down swipe gives "slide", lowers the player to pY1 and sets the 1.7 by 0.59 collider.
        // Landing while sliding keeps "slide".
        Do("swipe down");
        Assert.Equal("slide", animator.state);
        Assert.Equal(player.pY1, At("Player").y);
        Assert.Equal(new Vector2(1.7f, 0.59f), Find("Player").GetComponent<BoxCollider2D>().size);
        Do("collide Player ground");
        Assert.Equal("slide", animator.state);
        // An up swipe gives "jump", puts the player at pY with the 0.79 by 1.53 collider and adds
        // exactly one force, which points up. The next landing gives "run".
        Do("swipe up");
        Assert.Equal("jump", animator.state);
        Assert.Equal(player.pY, At("Player").y);
        Assert.Equal(new Vector2(0.79f, 1.53f), Find("Player").GetComponent<BoxCollider2D>().size);
        Assert.True(Find("Player").GetComponent<Rigidbody2D>().forces.Single().y > 0);
        Do("collide Player ground");
        Assert.Equal("run", animator.state);
    }

    [Fact]
    public void WorldScrollsScoresAndRecyclesObstacles()
    {
        Load("play");
        // cameraGap is taken now so the camera's follow distance can be checked after the player
        // is moved.
        float worldX = At("World").x, cameraGap = At("Main Camera").x - At("Player").x;
        Do("wait 1");
        // At the starting score the world moves 5 units per second, so one second moves it about
        // 5.
        Assert.Equal(worldX - 5f, At("World").x, 2);
        Assert.Equal(At("World").x, At("bg").x, 2);
        int score = int.Parse(Find("Point").GetComponent<Text>().text);
        // The score is about twice the world's travel to the left. For example, x = -5.0 allows a
        // score of 9 or 10.
        Assert.InRange(score, (int)(-At("World").x * 2) - 1, (int)(-At("World").x * 2));
        Vector3 box = At("bgBox");
        // A LoopBox trigger moves bgBox ahead by 36 minus 0.1 and gives it one of the two heights
        // -1.57 or -0.8.
        Do("trigger LoopBox bgBox");
        Assert.Equal(box.x + 36 - 0.1f, At("bgBox").x, 2);
        Assert.Contains(At("bgBox").y, new[] { -1.57f, -0.8f });
        float check = At("bgCheck").x;
        Do("trigger LoopBox bgCheck");
        // bgCheck is moved ahead by 2560 minus 0.1.
        Assert.Equal(check + 2560 - 0.1f, At("bgCheck").x, 1);
        Find("Player").transform.Translate(new Vector3(3, 0, 0));
        Do("wait 0.02");
        Assert.Equal(cameraGap, At("Main Camera").x - At("Player").x, 3);
        score = int.Parse(Find("Point").GetComponent<Text>().text);
        // With no saved prefs, any score counts as the high score, so going home stores it.
        Do("click btnHome");
        Assert.Equal(score, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void DeathAfterANewHighScoreAsksForTheName()
    {
        // A saved name prefills fieldName when death comes after a new high score. With empty
        // prefs any score is new, so CanvasMenu moves to y 21.5.
        PlayerPrefs.SetString("name", "Ann");
        Load("play");
        Do("wait 0.5", "collide Player box");
        Assert.Equal("dead", Find("Player").GetComponent<Animator>().state);
        Assert.True(Find("Player").GetComponent<Player>().death);
        Do("wait 0.2");
        Assert.Equal(21.5f, At("CanvasMenu").y);
        Assert.Equal("Ann", Find("fieldName").GetComponent<InputField>().text);
    }

    [Fact]
    public void PauseByButtonAndByBackKey()
    {
        Load("play");
        // Pausing by button puts CanvasPause at x -16.7 and CanvasBlack at y 0, stops time and
        // saves "true". During the wait the world must not move.
        Do("click btnPause");
        Assert.Equal(-16.7f, At("CanvasPause").x);
        Assert.Equal(0, At("CanvasBlack").y);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("true", PlayerPrefs.GetString("pause"));
        float worldX = At("World").x;
        Do("wait 1");
        Assert.Equal(worldX, At("World").x);
        Do("click btnRePause");
        Assert.Equal(0, At("CanvasPause").x);
        Assert.Equal(100, At("CanvasBlack").y);
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal("false", PlayerPrefs.GetString("pause"));
        // Escape pauses too, but puts CanvasPause at x -10. A second escape resumes play.
        Do("key escape");
        Assert.Equal(-10f, At("CanvasPause").x);
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("true", PlayerPrefs.GetString("pause"));
        Do("key escape");
        Assert.Equal(0, At("CanvasPause").x);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void ShareSendsOneTextIntentAtATime()
    {
        Load("start");
        // Two calls in the same frame must start only one intent. A call on a later frame starts
        // the second intent.
        Find("StartController").GetComponent<Click>().btnShare();
        Find("StartController").GetComponent<Click>().btnShare();
        Engine.Frame();
        Do("click StartController.btnShare");
        // Each match captures the store link sent as EXTRA_TEXT in a startActivity line.
        var started = Regex.Matches(output.ToString(), @"startActivity\(.*setAction\(ACTION_SEND\); setType\(text/plain\); putExtra\(EXTRA_TEXT, (https://play.google.com/store/apps/details\?id=[^)\s]+)\)");
        Assert.Equal(2, started.Count);
        Assert.EndsWith("StickmanRun", started[0].Groups[1].Value);
        Assert.EndsWith("MousePunch", started[1].Groups[1].Value);
    }

    [Fact]
    public void GameLinksOpenTheStore()
    {
        Load("start");
        // Each game link is logged through Application.OpenURL with its store address.
        Do("click btnGameBirdLink", "click btnGameMouseLink");
        Assert.Contains("[Application.OpenURL] https://play.google.com/store/apps/details?id=com.QUALETRO.BackBird", output.ToString());
        Assert.Contains("[Application.OpenURL] https://play.google.com/store/apps/details?id=com.qualetro.MousePunch", output.ToString());
    }

    [Fact]
    public void ExitInfoPanelOpensAndCloses()
    {
        Load("start");
        // btnRemoveAds moves canvasInfoExit to x 19, and btnBack moves it to x 0.
        Do("click btnRemoveAds");
        Assert.Equal(19, At("canvasInfoExit").x);
        Do("click btnBack");
        Assert.Equal(0, At("canvasInfoExit").x);
    }

    [Fact]
    public void BannerShowsInPlayOnlyAndEachSceneLoadsAnInterstitial()
    {
        Load("start");
        InterstitialAd startAd = Admob.interstitial;
        Assert.False(Admob.bannerView.showing);
        // Loading play shows the banner and gives Admob a new interstitial that is already loaded.
        Load("play");
        Assert.True(Admob.bannerView.showing);
        Assert.NotSame(startAd, Admob.interstitial);
        Assert.True(Admob.interstitial.IsLoaded());
        int shown = InterstitialAd.shown;
        // An ad that is not loaded must not be shown, so the shown count stays the same.
        Admob.interstitial = new InterstitialAd("not loaded");
        Admob.showInterBanner();
        Assert.Equal(shown, InterstitialAd.shown);
        Load("start");
        Assert.False(Admob.bannerView.showing);
    }
}
