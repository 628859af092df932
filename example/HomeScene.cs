// The start: does Unity's part for the home scene. It builds the scene in code, as the scene file would,
// runs its frames and takes the buttons' clicks as lines from standard input.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

public class HomeScene
{
    public HomeMan home;
    public IAPManager iap;

    // The scene as the scene file holds it: the home screen's HomeMan and the shop's IAPManager.
    public static HomeScene Build()
    {
        HomeScene scene = new HomeScene();
        HomeMan home = new GameObject("HomeMan").AddComponent<HomeMan>();
        home.SlideAnim = Panel("SlidePanel");
        home.OptAnim = Panel("OptionsPanel");
        home.InfoAnim = Panel("InfoPanel");
        home.bgmPrefab = Host.Prefab("bgs");
        home.bgmPrefab.AddComponent<AudioSource>();
        home.master = new AudioMixer("Music", "sfxs");
        home.sfxImage = new GameObject("SfxButton").AddComponent<Image>();
        home.MusicImage = new GameObject("MusicButton").AddComponent<Image>();
        home.restxt = new GameObject("ResultText").AddComponent<Text>();
        home.strgsEng = new string[] { "PLAY", "OPTIONS", "MUSIC", "SOUND", "LANGUAGE" };
        home.strgsTr = new string[] { "OYNA", "AYARLAR", "MÜZİK", "SES", "DİL" };
        home.txts = new Text[home.strgsEng.Length];
        for (int i = 0; i < home.txts.Length; i++)
        {
            home.txts[i] = new GameObject("Label" + i).AddComponent<Text>();
            home.txts[i].text = home.strgsEng[i];
        }
        home.comst = new string[96];
        for (int i = 0; i < home.comst.Length; i++)
        {
            home.comst[i] = "W" + (i / 24 + 1) + "L" + (i % 24 + 1);
        }
        home.comstates = new int[96];
        scene.home = home;

        scene.iap = new GameObject("IAPManager").AddComponent<IAPManager>();
        scene.iap.resultText = new GameObject("PurchaseText").AddComponent<Text>();
        scene.iap.RemoveAdsButton = new GameObject("RemoveAdsButton");
        return scene;
    }

    static Animation Panel(string name)
    {
        Animation panel = new GameObject(name).AddComponent<Animation>();
        panel.AddClip("LvlsInAnim", 0.7f);
        panel.AddClip("LvlsOutAnim", 0.7f);
        return panel;
    }

    // A button's click, such as "Lang" or "TurnnAch 3", or "Escape" for the back key; false for an unknown line.
    public bool Click(string line)
    {
        string[] words = line.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 1 && words[0] == "Escape")
        {
            Host.Press(KeyCode.Escape);
            return true;
        }
        foreach (MonoBehaviour behaviour in new MonoBehaviour[] { home, iap })
        {
            MethodInfo method = behaviour.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (method == null)
            {
                continue;
            }
            List<object> args = new List<object>();
            foreach (ParameterInfo parameter in method.GetParameters())
            {
                int value;
                if (parameter.ParameterType != typeof(int) || words.Length <= args.Count + 1 || !int.TryParse(words[args.Count + 1], out value))
                {
                    return false;
                }
                args.Add(value);
            }
            if (words.Length != args.Count + 1)
            {
                return false;
            }
            method.Invoke(behaviour, args.ToArray());
            return true;
        }
        return false;
    }

    // The scene as a player sees it.
    public string Describe()
    {
        List<string> labels = new List<string>();
        foreach (Text label in home.txts)
        {
            labels.Add(label.text);
        }
        GameObject music = GameObject.Find("bgs(Clone)");
        float musicLevel, sfxLevel;
        home.master.GetFloat("Music", out musicLevel);
        home.master.GetFloat("sfxs", out sfxLevel);
        return "  texts: " + string.Join(" | ", labels) + "\n"
            + "  restxt: \"" + home.restxt.text + "\"  resultText: \"" + iap.resultText.text + "\"\n"
            + "  music icon " + home.MusicImage.color + ", sfx icon " + home.sfxImage.color + "\n"
            + "  slide panel " + Clip(home.SlideAnim) + ", options panel " + Clip(home.OptAnim) + ", info panel " + Clip(home.InfoAnim) + "\n"
            + "  music " + (music && music.GetComponent<AudioSource>().isPlaying ? "plays" : "is silent") + ", mixer Music " + musicLevel + " dB, sfxs " + sfxLevel + " dB\n"
            + "  remove-ads button " + (iap.RemoveAdsButton.activeSelf ? "shown" : "hidden");
    }

    static string Clip(Animation panel)
    {
        return panel.current == null ? "still" : panel.current.name + " at speed " + panel.current.speed;
    }

    static void Main()
    {
        Host.Reset();
        HomeScene scene = HomeScene.Build();
        Host.Frame();
        Console.WriteLine(scene.Describe());
        string line;
        while (Host.running && (line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "")
            {
                continue;
            }
            Console.WriteLine("> " + line);
            if (!scene.Click(line))
            {
                Console.WriteLine("unknown: " + line);
                continue;
            }
            Host.Frame();
            string seen = scene.Describe();
            Console.WriteLine(seen);
            for (int i = 0; i < 3 * Application.targetFrameRate && Host.running; i++)
            {
                Host.Frame();
            }
            if (scene.Describe() != seen)
            {
                Console.WriteLine("three seconds later:\n" + scene.Describe());
            }
        }
    }
}
