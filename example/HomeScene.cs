// The start: does Unity's part for the home scene. It builds the scene in code, as the scene file would,
// runs its frames and takes the buttons' clicks as lines from standard input.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

/// <summary>
/// Stands in for the scene file and the player's input: Build places the objects, Click calls the
/// behaviours' public methods, and Describe reads back what they show.
/// </summary>
public class HomeScene
{
    public HomeMan home;
    public IAPManager iap;

    // The scene as the scene file holds it: the home screen's HomeMan and the shop's IAPManager.
    public static HomeScene Build()
    {
        HomeScene scene = new HomeScene();
        // A GameObject made with a name is placed in the scene at once, so the host's next frame
        // runs this behaviour's Start and Update.
        HomeMan home = new GameObject("HomeMan").AddComponent<HomeMan>();
        home.SlideAnim = Panel("SlidePanel");
        home.OptAnim = Panel("OptionsPanel");
        home.InfoAnim = Panel("InfoPanel");
        // Host.Prefab keeps this object out of the scene, so Describe looks instead for
        // "bgs(Clone)", the name Object.Instantiate gives a copy of it.
        home.bgmPrefab = Host.Prefab("bgs");
        home.bgmPrefab.AddComponent<AudioSource>();
        home.master = new AudioMixer("Music", "sfxs");
        home.sfxImage = new GameObject("SfxButton").AddComponent<Image>();
        home.MusicImage = new GameObject("MusicButton").AddComponent<Image>();
        home.restxt = new GameObject("ResultText").AddComponent<Text>();
        home.strgsEng = new string[] { "PLAY", "OPTIONS", "MUSIC", "SOUND", "LANGUAGE" };
        // Parallel to strgsEng: index i holds the same label in Turkish, and txts is sized from
        // these arrays.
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
            // Four worlds of 24 levels: i = 28 gives 28/24+1 = 2 and 28%24+1 = 5, so "W2L5"; i =
            // 95 gives "W4L24".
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
        // words[0] is read below, so the line must not be blank, and Main skips blank lines;
        // repeated spaces give no empty words.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (line.Trim() == "Escape")
        {
            // The key reaches Input.GetKeyDown only on the next Host.Frame, which Main runs after
            // a true result.
            Host.Press(KeyCode.Escape);
            return true;
        }
        int number = 0;
        bool withNumber = words.Length == 2 && int.TryParse(words[1], out number);
        foreach (MonoBehaviour behaviour in new MonoBehaviour[] { home, iap })
        {
            // DeclaredOnly keeps the search to public methods written on HomeMan or IAPManager, so
            // inherited ones such as Invoke can't be clicked.
            MethodInfo method = behaviour.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            // One word needs a method with no parameters, and a word with a number needs one int
            // parameter; "TurnnAch x" fails because it is two words without a number. home is
            // searched before iap.
            if (method != null && words.Length == (withNumber ? 2 : 1) && method.GetParameters().Length == words.Length - 1
                && method.GetParameters().All(parameter => parameter.ParameterType == typeof(int)))
            {
                method.Invoke(behaviour, withNumber ? new object[] { number } : null);
                return true;
            }
        }
        return false;
    }

    // The scene as a player sees it.
    public string Describe()
    {
        // Null unless a live, active copy of the music prefab exists; Object's implicit bool turns
        // null into false below.
        GameObject music = GameObject.Find("bgs(Clone)");
        float musicLevel, sfxLevel;
        home.master.GetFloat("Music", out musicLevel);
        home.master.GetFloat("sfxs", out sfxLevel);
        return "  texts: " + string.Join(" | ", home.txts.Select(label => label.text)) + "\n"
            + "  restxt: \"" + home.restxt.text + "\", resultText: \"" + iap.resultText.text + "\", remove-ads button " + (iap.RemoveAdsButton.activeSelf ? "shown" : "hidden") + "\n"
            + "  panels: slide " + Clip(home.SlideAnim) + ", options " + Clip(home.OptAnim) + ", info " + Clip(home.InfoAnim) + "\n"
            + "  music " + (music && music.GetComponent<AudioSource>().isPlaying ? "plays" : "is silent") + ", icon " + home.MusicImage.color + ", mixer " + musicLevel
            + " dB; sfx icon " + home.sfxImage.color + ", mixer " + sfxLevel + " dB";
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
            // One frame lets Update see a pressed Escape; work queued with Invoke runs only on a
            // later frame.
            Host.Frame();
            string seen = scene.Describe();
            Console.WriteLine(seen);
            // Three seconds of game time at 30 fps (90 frames of 1/30 s); with targetFrameRate
            // still at -1 no frames run, and the loop stops once the scene ends.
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
