/*
 * Checks game rules: the scroll speed for each score band, the interstitial on every third death,
 * and the plain dead panel when no new high score is reached.
 */
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RuleTests : SceneTest
{
    [Fact]
    public void MoveBgKeepsTheSpeedForTheScore()
    {
        Load("play");
        Transform world = Find("World").transform;
        foreach (var (score, speed) in new[] { (50, 5f), (150, 5.5f), (250, 6f), (650, 8f), (750, 8.5f), (950, 9f) })
        {
            // The score is twice the world's leftward offset, so x = -score/2 sets it. For
            // example, score 150 gives x = -75 and an expected speed of 5.5 per second. The first
            // wait lets the speed update before the frame that is measured.
            world.position = new Vector3(-score / 2f, 0, 0);
            Do("wait 0.02");
            float before = world.position.x;
            Do("wait 0.02");
            Assert.Equal(speed * Engine.step, before - world.position.x, 4);
        }
    }

    [Fact]
    public void InterstitialShowsOnEveryThirdDeathOnly()
    {
        Load("play");
        int shown = InterstitialAd.shown;
        // Across six deaths the ad count rises only on the third and the sixth.
        foreach (int expected in new[] { 0, 0, 1, 1, 1, 2 })
        {
            Do("collide Player box", "click btnRepeat");
            Assert.Equal(shown + expected, InterstitialAd.shown);
        }
    }

    [Fact]
    public void WithoutANewHighScoreDeathShowsTheDeadPanel()
    {
        // With a high score of 1000 this run cannot beat it, so isHighScore stays 0 and the dead
        // panel copies the current points.
        PlayerPrefs.SetInt("HighScore", 1000);
        Load("play");
        Do("wait 0.5", "collide Player box", "wait 0.3");
        Assert.Equal(0, At("CanvasMenu").y);
        Assert.Equal(Find("Point").GetComponent<Text>().text, Find("pointWhenDead").GetComponent<Text>().text);
        Assert.Equal(0, PlayerPrefs.GetInt("isHighScore"));
    }
}
