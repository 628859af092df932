using System;
using System.Globalization;
using System.IO;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

// The stand-ins keep static state as Unity does, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game anew: fresh prefs, stand-ins and scene, on an English system, with the console read.
public abstract class SceneTest
{
    protected static readonly Color32 on = new Color32(105, 105, 105, 255);
    protected static readonly Color32 off = new Color32(168, 167, 165, 255);

    protected readonly StringWriter output = new StringWriter();
    protected HomeScene scene;

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Host.Reset();
        PlayGamesPlatform.Instance.Reset();
        StandInStore.paying = false;
        StandInStore.unavailable = false;
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        Console.SetOut(output);
    }

    protected HomeMan home { get { return scene.home; } }
    protected IAPManager iap { get { return scene.iap; } }

    // Builds the home scene as the start does and runs its first frame.
    protected void Open()
    {
        scene = HomeScene.Build();
        Host.Frame();
    }

    protected void Run(float seconds)
    {
        for (int i = 0; i < seconds * 30; i++)
        {
            Host.Frame();
        }
    }

    protected float Level(string name)
    {
        float level;
        Assert.True(home.master.GetFloat(name, out level));
        return level;
    }

    protected static void AssertPlays(Animation panel, string clip, float speed)
    {
        Assert.Equal(clip, panel.current.name);
        Assert.Equal(speed, panel.current.speed);
    }
}
