/*
 * Checks how the home screen starts from saved prefs and from the system language, then checks its
 * language, music and sound switches. Each test sets PlayerPrefs or the UI culture before Open, so
 * these values are in place when the scene opens. The asserts then read the behaviour's fields,
 * the mixer levels, the prefs and the Play Games platform's unlocked set.
 */
using System.Globalization;
using GooglePlayGames;
using UnityEngine;
using Xunit;

public class HomeScreenTests : SceneTest
{
    [Fact]
    public void OpensWithMusicSoundPanelLanguageAndSignInFromPrefs()
    {
        PlayerPrefs.SetInt("From", 1);
        // "W2L5" is comst[28] (28/24+1 = 2, 28%24+1 = 5), so comstates[28] is expected to hold
        // this 2.
        PlayerPrefs.SetInt("W2L5", 2);
        // W3L24 is world 3's last level; together with "logged" set to 1, the world-3 achievement
        // is expected to be unlocked.
        PlayerPrefs.SetInt("W3L24", 1);
        PlayerPrefs.SetInt("logged", 1);
        Open();

        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal(0, Level("Music"));
        Assert.True(GameObject.Find("bgs(Clone)").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(on, home.MusicImage.color);
        Assert.Equal(on, home.sfxImage.color);
        AssertPlays(home.SlideAnim, "LvlsInAnim", 1);
        Assert.Equal(0, PlayerPrefs.GetInt("From"));
        // 2 stands for English and 1 for Turkish, as LangSwitchesBetweenTurkishAndEnglish shows.
        Assert.Equal(2, PlayerPrefs.GetInt("LangState"));
        Assert.Equal("PLAY", home.txts[0].text);
        Assert.Equal(2, home.comstates[28]);
        Assert.Equal("logged in", home.restxt.text);
        Assert.Equal(new string[] { "ACHIEVEMENT_ID_WORLD_3_CLEARED" }, PlayGamesPlatform.Instance.unlocked);
    }

    [Fact]
    public void OpensMutedSlidingOutAndInTurkishWhenThePrefsSaySo()
    {
        PlayerPrefs.SetInt("Music", -80);
        PlayerPrefs.SetInt("sfx", -80);
        PlayerPrefs.SetInt("From", 2);
        PlayerPrefs.SetInt("LangState", 1);
        Open();

        Assert.Equal(-80, Level("Music"));
        // Find gives null when no copy of the music prefab was made, and Object's implicit bool
        // turns that into false.
        Assert.False(GameObject.Find("bgs(Clone)"));
        Assert.Equal(off, home.MusicImage.color);
        Assert.Equal(off, home.sfxImage.color);
        AssertPlays(home.SlideAnim, "LvlsOutAnim", 1);
        Assert.Equal("OYNA", home.txts[0].text);
    }

    [Fact]
    public void OpensInTurkishOnATurkishSystem()
    {
        // "tr-TR" gives the two-letter name "tr", which Application.systemLanguage maps to
        // Turkish.
        CultureInfo.CurrentUICulture = new CultureInfo("tr-TR");
        Open();

        Assert.Equal("OYNA", home.txts[0].text);
        Assert.Equal(1, PlayerPrefs.GetInt("LangState"));
    }

    [Fact]
    public void LangSwitchesBetweenTurkishAndEnglish()
    {
        Open();
        home.Lang();
        Assert.Equal("OYNA", home.txts[0].text);
        Assert.Equal(1, PlayerPrefs.GetInt("LangState"));

        home.Lang();
        Assert.Equal("PLAY", home.txts[0].text);
        Assert.Equal(2, PlayerPrefs.GetInt("LangState"));
    }

    [Fact]
    public void MusicOnfFadesOutAndStopsThenFadesBackIn()
    {
        Open();
        home.MusicOnf();
        Run(0.5f);
        // Half a second into the fade the level is only part way down; after 1.1 s in all it is at
        // -80 dB and the music copy is gone.
        Assert.InRange(Level("Music"), -40, -1);
        Assert.Equal(off, home.MusicImage.color);
        Run(0.6f);
        Assert.Equal(-80, Level("Music"));
        Assert.Equal(-80, PlayerPrefs.GetInt("Music"));
        Assert.False(GameObject.Find("bgs(Clone)"));

        home.MusicOnf();
        // Turning music back on makes the copy at once, before any frame, while the level climbs
        // back over the next second.
        Assert.True(GameObject.Find("bgs(Clone)").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(on, home.MusicImage.color);
        Run(1);
        Assert.Equal(0, Level("Music"));
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
    }

    [Fact]
    public void SfxOnfTogglesTheMixerPrefAndIcon()
    {
        Open();
        home.SfxOnf();
        // Sound switches at once with no fade, unlike music.
        Assert.Equal(-80, Level("sfxs"));
        Assert.Equal(-80, PlayerPrefs.GetInt("sfx"));
        Assert.Equal(off, home.sfxImage.color);

        home.SfxOnf();
        Assert.Equal(0, Level("sfxs"));
        Assert.Equal(on, home.sfxImage.color);
    }
}
