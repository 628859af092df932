/*
 * Checks the home menu's buttons: the slide to the levels scene, the mail and web links, the
 * options and info panels sliding in and out, and the back key. Panels move by playing a clip at
 * speed 1 or, backward, at -1. Timing is checked by running game time past the 0.7 s clips and the
 * scene's delays. The printed output shows what OpenURL, LoadScene and Quit were asked to do.
 */
using System.Linq;
using System.Net;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void LoadLvlsSlidesOutThenLoadsTheLevelsAfterASecond()
    {
        Open();
        home.LoadLvls();
        Assert.Equal(2, PlayerPrefs.GetInt("From"));
        AssertPlays(home.SlideAnim, "LvlsOutAnim", -1);
        // Played backward, the clip starts at 0.7, its end, and runs down to its start.
        Assert.Equal(0.7f, home.SlideAnim.current.time);
        Run(0.9f);
        Assert.True(Host.running);
        // The load waits about a second: 0.9 s is too early, and 1.1 s in all is enough.
        Run(0.2f);

        Assert.Contains("Load scene: Lvls", output.ToString());
        Assert.False(Host.running);
    }

    [Fact]
    public void EmailUsOpensAnEscapedMailWithTheDevice()
    {
        Open();
        home.EmailUs();

        // The subject's slash appears as %2F, spaces as %20 and the line break as %0A.
        Assert.Contains("Open URL: mailto:support@studio.example?subject=FEEDBACK%2FQUESTION&body=Please%20Enter%20your%20message%20here%0A", output.ToString());
        Assert.Contains("Model%3A%20" + WebUtility.UrlEncode(SystemInfo.deviceModel).Replace("+", "%20"), output.ToString());
        // Spaces must appear as %20, never as the "+" that WebUtility.UrlEncode gives.
        Assert.DoesNotContain("+", output.ToString());
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Open();
        home.Eric();
        home.Fb();
        home.Tw();
        home.Rate();

        Assert.Equal("Open URL: http://www.soundtracks.example|Open URL: https://www.facebook.com/examplestudio/|Open URL: https://twitter.com/examplestudio|"
            + "Open URL: market://details?id=com.examplestudio.hexaturn", string.Join("|", output.ToString().Split('\n').Where(line => line.StartsWith("Open URL"))));
    }

    [Fact]
    public void OptionsSlideInAfterTheSlidePanelAndBack()
    {
        Open();
        home.OpenCloseOptions();
        AssertPlays(home.SlideAnim, "LvlsOutAnim", -1);
        // The options panel waits for the slide panel's clip, so it starts only after 0.8 s, which
        // is past the 0.7 s clip.
        Assert.Null(home.OptAnim.current);
        Run(0.8f);
        AssertPlays(home.OptAnim, "LvlsInAnim", 1);

        home.OpenCloseOptions();
        AssertPlays(home.OptAnim, "LvlsInAnim", -1);
        Run(0.8f);
        AssertPlays(home.SlideAnim, "LvlsOutAnim", 1);
    }

    [Fact]
    public void AClickWhilePanelsMoveIsIgnored()
    {
        Open();
        home.OpenCloseOptions();
        Run(0.3f);
        home.OpenCloseOptions();
        Run(0.5f);

        // The second click came 0.3 s in, while the panels were moving, so after 0.8 s in all the
        // options panel is still in.
        AssertPlays(home.OptAnim, "LvlsInAnim", 1);
    }

    /// <summary>
    /// Opens the scene and lets the options panel finish sliding in, since 0.8 s is past the 0.7 s
    /// clips.
    /// </summary>
    void OpenOptions()
    {
        Open();
        home.OpenCloseOptions();
        Run(0.8f);
    }

    [Fact]
    public void InfoSlidesInAfterTheOptionsAndBack()
    {
        OpenOptions();
        home.OpenCloseInfo();
        AssertPlays(home.OptAnim, "LvlsOutAnim", -1);
        Run(0.8f);
        AssertPlays(home.InfoAnim, "LvlsInAnim", 1);

        home.OpenCloseInfo();
        AssertPlays(home.InfoAnim, "LvlsInAnim", -1);
        Run(0.8f);
        AssertPlays(home.OptAnim, "LvlsOutAnim", 1);
    }

    [Fact]
    public void EscapeClosesInfoThenOptionsThenQuits()
    {
        OpenOptions();
        home.OpenCloseInfo();
        Run(0.8f);

        // A press counts only for the next frame, so Frame follows each Press; each Escape closes
        // the topmost open panel.
        Host.Press(KeyCode.Escape);
        Host.Frame();
        AssertPlays(home.InfoAnim, "LvlsInAnim", -1);
        Run(0.8f);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        AssertPlays(home.OptAnim, "LvlsInAnim", -1);
        Run(0.8f);
        // With no panel left open, the third Escape quits.
        Assert.True(Host.running);
        Host.Press(KeyCode.Escape);
        Host.Frame();

        Assert.Contains("The game quits.", output.ToString());
        Assert.False(Host.running);
    }
}
