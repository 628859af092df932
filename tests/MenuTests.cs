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
        Assert.Equal(0.7f, home.SlideAnim.current.time);
        Run(0.9f);
        Assert.True(Host.running);
        Run(0.2f);

        Assert.Contains("Load scene: Lvls", output.ToString());
        Assert.False(Host.running);
    }

    [Fact]
    public void EmailUsOpensAnEscapedMailWithTheDevice()
    {
        Open();
        home.EmailUs();

        string url = output.ToString();
        Assert.Contains("Open URL: mailto:support@studio.example?subject=FEEDBACK%2FQUESTION&body=Please%20Enter%20your%20message%20here%0A", url);
        Assert.Contains(WebUtility.UrlEncode("Model: " + SystemInfo.deviceModel).Replace("+", "%20"), url);
        Assert.Contains(WebUtility.UrlEncode("OS: " + SystemInfo.operatingSystem).Replace("+", "%20"), url);
        Assert.DoesNotContain("+", url);
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Open();
        home.Eric();
        home.Fb();
        home.Tw();
        home.Rate();

        Assert.Equal("Open URL: http://www.soundtracks.example\nOpen URL: https://www.facebook.com/examplestudio/\n"
            + "Open URL: https://twitter.com/examplestudio\nOpen URL: market://details?id=com.examplestudio.hexaturn\n",
            output.ToString().Substring(output.ToString().IndexOf("Open URL")).Replace("\r", ""));
    }

    [Fact]
    public void OptionsSlideInAfterTheSlidePanelAndBack()
    {
        Open();
        home.OpenCloseOptions();
        AssertPlays(home.SlideAnim, "LvlsOutAnim", -1);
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

        AssertPlays(home.OptAnim, "LvlsInAnim", 1);
    }

    [Fact]
    public void InfoSlidesInAfterTheOptionsAndBack()
    {
        Open();
        home.OpenCloseOptions();
        Run(0.8f);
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
        Open();
        home.OpenCloseOptions();
        Run(0.8f);
        home.OpenCloseInfo();
        Run(0.8f);

        Host.Press(KeyCode.Escape);
        Host.Frame();
        AssertPlays(home.InfoAnim, "LvlsInAnim", -1);
        Run(0.8f);
        Host.Press(KeyCode.Escape);
        Host.Frame();
        AssertPlays(home.OptAnim, "LvlsInAnim", -1);
        Run(0.8f);
        Assert.True(Host.running);
        Host.Press(KeyCode.Escape);
        Host.Frame();

        Assert.Contains("The game quits.", output.ToString());
        Assert.False(Host.running);
    }
}
