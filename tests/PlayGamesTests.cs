/*
 * Tests HomeMan's Play Games sign-in and achievements. GPlaygames signs in and stores the "logged"
 * pref. AchUI signs in and then unlocks achievements derived from saved level prefs. TurnnAch
 * counts a run of eight turns in order. Each test calls Open before using home, because home reads
 * the scene that Open builds.
 */
using System.Linq;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class PlayGamesTests : SceneTest
{
    [Fact]
    public void GPlaygamesSignsInAndRemembersIt()
    {
        Open();
        home.GPlaygames();

        Assert.Equal("logged in", home.restxt.text);
        Assert.Equal(1, PlayerPrefs.GetInt("logged"));
    }

    [Fact]
    public void AFailedSignInSaysSoForTwoSeconds()
    {
        PlayGamesPlatform.Instance.localUser.failsSignIn = true;
        Open();
        home.GPlaygames();
        Assert.Equal("connection failed", home.restxt.text);
        Assert.Equal(0, PlayerPrefs.GetInt("logged"));
        // At 30 frames a second this runs 63 frames, just past the two seconds the message stays.
        Run(2.1f);
        Assert.Equal("", home.restxt.text);

        // The sign-in still fails here, so AchUI shows the failure and reports nothing.
        home.AchUI();
        Assert.Equal("connection failed", home.restxt.text);
        Assert.DoesNotContain("Achievements unlocked", output.ToString());
    }

    [Fact]
    public void GPlaygamesWhenSignedInSaysLoggedInWithoutAskingAgain()
    {
        Open();
        home.GPlaygames();
        home.restxt.text = "";
        // If GPlaygames asked again, this failure would change the text, so the earlier sign-in is
        // what the assertion checks.
        PlayGamesPlatform.Instance.localUser.failsSignIn = true;
        home.GPlaygames();

        Assert.Equal("logged in", home.restxt.text);
    }

    [Fact]
    public void AchUISignsInReportsClearedAndPerfectWorldsAndShowsThem()
    {
        for (int level = 1; level <= 24; level++)
        {
            // World 1 is cleared but not perfect, because its level 24 is 1. World 2 is cleared
            // and perfect. World 4 counts as cleared with only level 24 set.
            PlayerPrefs.SetInt("W1L" + level, level == 24 ? 1 : 2);
            PlayerPrefs.SetInt("W2L" + level, 2);
        }
        PlayerPrefs.SetInt("W4L24", 1);
        PlayerPrefs.SetInt("HexaTurner", 1);
        Open();
        home.AchUI();

        // Order sorts the ids, so the comparison ignores the order they were reported in.
        Assert.Equal(new string[] { "ACHIEVEMENT_ID_HEXA_TURNER", "ACHIEVEMENT_ID_WORLD_1_CLEARED", "ACHIEVEMENT_ID_WORLD_2_CLEARED", "ACHIEVEMENT_ID_WORLD_2_PERFECT", "ACHIEVEMENT_ID_WORLD_4_CLEARED" },
            PlayGamesPlatform.Instance.unlocked.Order());
        Assert.Contains("Achievements unlocked: ", output.ToString());
    }

    [Fact]
    public void TurningEightInOrderWhenSignedInReportsHexaTurner()
    {
        Open();
        home.GPlaygames();
        for (int i = 0; i < 8; i++)
        {
            home.TurnnAch(i);
        }

        Assert.Contains("ACHIEVEMENT_ID_HEXA_TURNER", PlayGamesPlatform.Instance.unlocked);
        Assert.Contains("Analytics event: HexaTurner", output.ToString());
    }

    [Fact]
    public void HexaTurnerIsSavedWhenSignedOutAndReportedAtTheNextAchievementsCall()
    {
        Open();
        for (int i = 0; i < 8; i++)
        {
            home.TurnnAch(i);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("HexaTurner"));
        Assert.Empty(PlayGamesPlatform.Instance.unlocked);

        home.AchUI();
        Assert.Contains("ACHIEVEMENT_ID_HEXA_TURNER", PlayGamesPlatform.Instance.unlocked);
    }

    [Fact]
    public void ANumberOutOfOrderStartsTheCountAgain()
    {
        Open();
        // The 5 after 3 breaks the run, and the 4 to 7 that follow do not start from 0, so eight
        // in order is never reached.
        foreach (int turn in new int[] { 0, 1, 2, 3, 5, 4, 5, 6, 7 })
        {
            home.TurnnAch(turn);
        }
        Assert.Equal(0, PlayerPrefs.GetInt("HexaTurner"));

        for (int i = 0; i < 8; i++)
        {
            home.TurnnAch(i);
        }
        Assert.Equal(1, PlayerPrefs.GetInt("HexaTurner"));
    }
}
