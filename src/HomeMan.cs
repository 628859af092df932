/*
 * Runs the home menu. On start it signs in to Google Play Games if an earlier sign-in was saved,
 * restores music and effect volumes from PlayerPrefs into an AudioMixer, picks Turkish or English
 * text, and loads saved level states to report achievements. Button handlers toggle sound, switch
 * language, slide the options and info panels, open external links and load the levels scene. The
 * panels share the Opting, Infoing and moving flags. A toggle is refused while moving is true, and
 * an Invoke 0.7 seconds later clears it and plays the second half of the transition.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Audio;
using GooglePlayGames;
using GooglePlayGames.BasicApi;
using UnityEngine.Analytics;

public class HomeMan : MonoBehaviour
{
    //Menu animations
    public Animation SlideAnim,  OptAnim, InfoAnim;
    //Bgm
    public GameObject bgmPrefab;
    public AudioMixer master;
    /// <summary>
    /// Found or created from bgmPrefab while music is on; fadeOut stops it and destroys its
    /// GameObject.
    /// </summary>
    private AudioSource bgm;
    //Sfx
    private int musicLevel, sfxLevel;
    public Image sfxImage, MusicImage;
    //Language
    public Text[] txts;
    /// <summary>
    /// strgsTr and strgsEng are matched to txts by index and must be at least as long. comst holds
    /// the PlayerPrefs keys whose values fill comstates entry for entry.
    /// </summary>
    public string[] strgsTr, strgsEng, comst;
    /// <summary>
    /// CompPCheck reads indices 0 to 95 as four blocks of 24, so the array needs at least 96
    /// entries.
    /// </summary>
    public int[] comstates;
    /// <summary>
    /// Counts TurnnAch calls made in the order 0, 1, 2 and so on.
    /// </summary>
    public int tAch;
    /// <summary>
    /// 0 means no choice saved yet, 1 shows strgsTr, 2 shows strgsEng.
    /// </summary>
    private int lang;
    public Text restxt;
    /// <summary>
    /// moving stays true for the 0.7 seconds between a panel toggle and its follow-up animation.
    /// </summary>
    bool Infoing, Opting, musicMuted, moving;

    // Start is called before the first frame update
    void Start()
    {
        PlayGamesPlatform.Activate();

        Application.targetFrameRate = 30;

        // Missing keys read as 0, so on first launch both music and effects start on.
        musicLevel = PlayerPrefs.GetInt("Music");
        sfxLevel = PlayerPrefs.GetInt("sfx");

        // A value of 2, stored by LoadLvls, picks LvlsOutAnim; any other value picks LvlsInAnim.
        if (PlayerPrefs.GetInt("From") == 2)
        {
            SlideAnim.Play("LvlsOutAnim");
        }
        else
        {
            SlideAnim.Play("LvlsInAnim");
        }

        // The fades store only 0 or -80, so anything below -3 counts as muted.
        if (musicLevel < -3)
        {
            musicMuted = true;
        }
        else
        {
            musicMuted = false;
        }

        // Applied even when muted, so a stored -80 keeps the music group silent.
        master.SetFloat("Music", musicLevel);

        if (!musicMuted)
        {
            // Instantiated copies are named after the prefab plus "(Clone)", so this finds an
            // earlier copy of bgmPrefab and reuses it instead of starting a second one. fadeIn
            // repeats the same check.
            if (!GameObject.Find("bgs(Clone)"))
            {
                GameObject bg = Instantiate(bgmPrefab, transform.position, transform.rotation) as GameObject;
                bgm = bg.GetComponent<AudioSource>();
            }
            else
            {
                GameObject bg = GameObject.Find("bgs(Clone)");
                bgm = bg.GetComponent<AudioSource>();
            }
        }

        // The darker grey marks a sound that is on, the lighter one a sound that is off.
        sfxImage.color = sfxLevel == 0 ? new Color32(105, 105, 105, 255) : new Color32(168, 167, 165, 255);
        MusicImage.color = !musicMuted ? new Color32(105, 105, 105, 255) : new Color32(168, 167, 165, 255);

        lang = PlayerPrefs.GetInt("LangState");
        // A saved 1 only needs the Turkish strings applied; a saved 2 leaves the texts as they
        // are.
        if (lang == 1)
        {
            CheckLang();
        }
        else if (lang == 0)
        {
            // With lang still 0, Lang takes its else branch: lang becomes 1, 1 is saved and the
            // Turkish strings are shown. Any other system language saves 2, so this detection runs
            // only while nothing is saved.
            if (Application.systemLanguage == SystemLanguage.Turkish)
            {
                Lang();
            }
            else
            {
                lang = 2;
                PlayerPrefs.SetInt("LangState", 2);
            }
        }

        // Reset so the value only affects the start that follows right after it was set.
        PlayerPrefs.SetInt("From", 0);

        for (int i = 0; i < comstates.Length; i++)
        {
            comstates[i] = PlayerPrefs.GetInt(comst[i]);
        }

        // Sign-in runs automatically only after an earlier success has saved "logged" as 1.
        if (PlayerPrefs.GetInt("logged") == 1)
        {
            GPlaygames();
        }

        // Reports nothing unless the user is already authenticated here; AchUI calls it again
        // after a successful sign-in.
        CompPCheck();
    }

    public void GPlaygames()
    {
        if (!Social.localUser.authenticated)
        {

            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    // Saving the flag lets Start sign in automatically on later launches.
                    if (PlayerPrefs.GetInt("logged") == 0)
                    {
                        PlayerPrefs.SetInt("logged", 1);
                    }
                    restxt.text = "logged in";
                }
                else
                {
                    restxt.text = "connection failed";
                    Invoke("Cleartxt", 2f);
                }
            });
        }
        else
        {
            restxt.text = "logged in";
        }
    }

    public void AchUI()
    {

        if (!Social.localUser.authenticated)
        {

            // CompPCheck runs before the list opens, so achievements earned while signed out are
            // reported first.
            Social.localUser.Authenticate((bool success) =>
            {
                if (success)
                {
                    CompPCheck();
                    Social.ShowAchievementsUI();
                }
                else
                {
                    restxt.text = "connection failed";
                    Invoke("Cleartxt", 2f);
                }
            });
        }
        else
        {
            Social.ShowAchievementsUI();
        }
    }
    void Cleartxt()
    {
        restxt.text = string.Empty;
    }

    /// <summary>
    /// Sends 100 percent progress for every achievement whose condition holds, each time it is
    /// called.
    /// </summary>
    void CompPCheck()
    {
        if (Social.localUser.authenticated)
        {
            #region LvlAchManagement
            // A value of at least 1 at the last index of a block (23, 47, 71, 95) sends that
            // block's cleared achievement.
            if (comstates[23] >= 1)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_WORLD_1_CLEARED", 100.0, (bool result) =>
                {
                    Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
                });
            }

            if (comstates[47] >= 1)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_WORLD_2_CLEARED", 100.0, (bool result) =>
                {
                    Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
                });
            }

            if (comstates[71] >= 1)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_WORLD_3_CLEARED", 100.0, (bool result) =>
                {
                    Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
                });
            }

            if (comstates[95] >= 1)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_WORLD_4_CLEARED", 100.0, (bool result) =>
                {
                    Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
                });
            }

            // Each loop walks one 24-entry block and stops at the first value of 1 or less. Only
            // if every value is above 1 does it reach the last index and report. Example: if
            // comstates[10] is 1, the loop breaks at i = 10 and nothing is reported for this
            // block.
            for (int i = 0; i < 24; i++)
            {
                if (comstates[i] > 1)
                {
                    if (i == 23)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_WORLD_1_PERFECT", 100.0, (bool result) =>
                        {
                            Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
                        });
                    }
                }
                else
                {
                    break;
                }
            }
            for (int i = 24; i < 48; i++)
            {
                if (comstates[i] > 1)
                {
                    if (i == 47)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_WORLD_2_PERFECT", 100.0, (bool result) =>
                        {
                            Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
                        });
                    }
                }
                else
                {
                    break;
                }
            }
            for (int i = 48; i < 72; i++)
            {
                if (comstates[i] > 1)
                {
                    if (i == 71)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_WORLD_3_PERFECT", 100.0, (bool result) =>
                        {
                            Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
                        });
                    }
                }
                else
                {
                    break;
                }
            }
            for (int i = 72; i < 96; i++)
            {
                if (comstates[i] > 1)
                {
                    if (i == 95)
                    {
                        Social.ReportProgress("ACHIEVEMENT_ID_WORLD_4_PERFECT", 100.0, (bool result) =>
                        {
                            Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
                        });
                    }
                }
                else
                {
                    break;
                }
            }
            #endregion LvlAchManagement

            // TurnnAch stores this when its sequence finishes while signed out, so the achievement
            // is sent here once signed in.
            if (PlayerPrefs.GetInt("HexaTurner") == 1)
            {
                Social.ReportProgress("ACHIEVEMENT_ID_HEXA_TURNER", 100.0, (bool result) =>
                {
                    Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
                });
            }

        }
    }

    // Update is called once per frame
    void Update()
    {
        // With options open, Escape closes the info panel if it is open and otherwise the options;
        // with options closed it quits the application.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (Opting)
            {
                if (Infoing)
                {
                    OpenCloseInfo();
                }
                else
                {
                    OpenCloseOptions();
                }
            }
            else
            {
                Application.Quit();
            }
        }
    }

    public void LoadLvls()
    {
        PlayerPrefs.SetInt("From", 2);
        // One second lets the reversed slide play before the scene changes.
        Invoke("LoadingLvl", 1f);

        SlideAnim["LvlsOutAnim"].speed = -1;
        SlideAnim["LvlsOutAnim"].time = SlideAnim["LvlsOutAnim"].length;
        SlideAnim.Play("LvlsOutAnim");
    }
    void LoadingLvl()
    {
        SceneManager.LoadScene("Lvls");
    }

    /// <summary>
    /// Flips between 1 and 2 and saves the choice; any value other than 1, including 0, switches to
    /// Turkish.
    /// </summary>
    public void Lang()
    {
        if (lang == 1)
        {
            lang = 2;
            PlayerPrefs.SetInt("LangState", 2);
            CheckLang();
        }
        else
        {

            lang = 1;
            PlayerPrefs.SetInt("LangState", 1);
            CheckLang();
        }
    }
    /// <summary>
    /// Only 1 and 2 change text, so with lang 0 the scene's texts stay untouched.
    /// </summary>
    void CheckLang()
    {
        // tr
        if (lang == 1)
        {
            for (int i = 0; i < txts.Length; i++)
            {
                txts[i].text = strgsTr[i];
            }
        }
        // eng
        else if (lang == 2)
        {
            for (int i = 0; i < txts.Length; i++)
            {
                txts[i].text = strgsEng[i];
            }
        }
    }

    /// <summary>
    /// Stopping running coroutines first keeps a fade-in and a fade-out from driving the mixer at
    /// once when pressed mid-fade.
    /// </summary>
    public void MusicOnf()
    {
        if (musicMuted)
        {
            StopAllCoroutines();
            StartCoroutine(fadeIn());
        }
        else
        {
            StopAllCoroutines();
            StartCoroutine(fadeOut());
        }
    }
    IEnumerator fadeIn()
    {
        // Set before the fade runs, so a second press during it starts fadeOut.
        musicMuted = false;

        if (!GameObject.Find("bgs(Clone)"))
        {
            GameObject bg = Instantiate(bgmPrefab, transform.position, transform.rotation) as GameObject;
            bgm = bg.GetComponent<AudioSource>();
        }
        else
        {
            GameObject bg = GameObject.Find("bgs(Clone)");
            bgm = bg.GetComponent<AudioSource>();
        }
        MusicImage.color = new Color32(105, 105, 105, 255);

        float currentSound;
        master.GetFloat("Music", out currentSound);
        // Starting from at most -35 dB instead of the stored -80 shortens the rise. Example: from
        // -80, clamped to -35 and rising 40 dB per second, it passes -2 after about 0.83 seconds.
        if (currentSound <= -35)
        {
            currentSound = -35;
        }
        while (currentSound < -2f)
        {
            currentSound += Time.deltaTime * 40;
            master.SetFloat("Music", currentSound);
            yield return new WaitForSeconds(0);
        }
        // Snaps to exactly 0 once the loop stops above -2, and saves that as the on level.
        master.SetFloat("Music", 0);
        PlayerPrefs.SetInt("Music", 0);
    }
    IEnumerator fadeOut()
    {
        musicMuted = true;

        float currentSound;
        master.GetFloat("Music", out currentSound);
        // From 0 the drop to -40 lasts 1 second (40 dB at 40 dB per second); from -35 or lower it
        // lasts about 0.13 seconds.
        if (currentSound <= -35)
        {
            currentSound = -35;
        }
        MusicImage.color = new Color32(168, 167, 165, 255);
        while (currentSound > -40f)
        {
            currentSound -= Time.deltaTime * 40;
            master.SetFloat("Music", currentSound);
            yield return new WaitForSeconds(0);
        }
        // Start reads this saved -80 back as muted because it is below -3.
        master.SetFloat("Music", -80);
        PlayerPrefs.SetInt("Music", -80);
        bgm.Stop();
        Destroy(bgm.gameObject);
    }

    public void SfxOnf()
    {
        // A stored 0 switches to -80, and any other value switches to 0.
        sfxLevel = sfxLevel == 0 ? -80 : 0;
        master.SetFloat("sfxs", sfxLevel);
        PlayerPrefs.SetInt("sfx", sfxLevel);

        if (sfxLevel == 0)
            sfxImage.color = new Color32(105, 105, 105, 255);
        else
            sfxImage.color = new Color32(168, 167, 165, 255);
    }

    /// <summary>
    /// Builds a mailto link whose subject and body, including device model and OS, are URL-escaped
    /// before the mail app opens.
    /// </summary>
    public void EmailUs()
    {

        string email = "support@studio.example";
        string subject = MyEscapeURL("FEEDBACK/QUESTION");
        string body = MyEscapeURL("Please Enter your message here" + "\n" + "\n" + "\n" + "\n" + "________" + "\n" + "\n" + "Model: " + SystemInfo.deviceModel + "\n" + "\n" + "OS: " + SystemInfo.operatingSystem + "\n" + "\n" + "________");
        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }
    string MyEscapeURL(string url)
    {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }

    public void Eric()
    {
        Application.OpenURL("http://www.soundtracks.example");
    }

    public void Fb()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio/");
    }
    public void Tw()
    {
        Application.OpenURL("https://twitter.com/examplestudio");
    }
    public void Rate()
    {
        // The market scheme opens the app's page in the Android store app.
        Application.OpenURL("market://details?id=com.examplestudio.hexaturn");
    }

    public void OpenCloseOptions()
    {
        // Ignored while a previous toggle's 0.7 second wait is still running.
        if (!moving)
        {
            if (!Opting)
            {
                Opting = true;
                moving = true;

                // Opening plays SlideAnim's LvlsOutAnim backward, then OptAnims plays the options
                // clip forward.
                SlideAnim["LvlsOutAnim"].speed = -1;
                SlideAnim["LvlsOutAnim"].time = SlideAnim["LvlsOutAnim"].length;
                SlideAnim.Play("LvlsOutAnim");
                Invoke("OptAnims", 0.7f);
            }
            else
            {
                Opting = false;
                moving = true;

                // Closing plays the options clip backward, then OptAnims plays SlideAnim forward
                // again.
                OptAnim["LvlsInAnim"].speed = -1;
                OptAnim["LvlsInAnim"].time = OptAnim["LvlsInAnim"].length;
                OptAnim.Play("LvlsInAnim");
                Invoke("OptAnims", 0.7f);
            }
        }
    }
    /// <summary>
    /// Called 0.7 seconds after OpenCloseOptions; clears moving and picks the forward clip by the
    /// new value of Opting.
    /// </summary>
    void OptAnims()
    {
        if (Opting)
        {
            moving = false;
            OptAnim["LvlsInAnim"].speed = 1;
            OptAnim["LvlsInAnim"].time = 0;
            OptAnim.Play("LvlsInAnim");
        }
        else
        {
            moving = false;
            SlideAnim.Play("LvlsOutAnim");

            SlideAnim["LvlsOutAnim"].speed = 1;
            SlideAnim["LvlsOutAnim"].time = 0;
        }
    }

    /// <summary>
    /// Same two-step pattern as OpenCloseOptions, with OptAnim sliding away and InfoAnim sliding
    /// in; it shares the moving flag.
    /// </summary>
    public void OpenCloseInfo()
    {
        if (!moving)
        {
            if (!Infoing)
            {
                Infoing = true;
                moving = true;

                OptAnim["LvlsOutAnim"].speed = -1;
                OptAnim["LvlsOutAnim"].time = OptAnim["LvlsOutAnim"].length;
                OptAnim.Play("LvlsOutAnim");
                Invoke("InfoAnims", 0.7f);
            }
            else
            {
                Infoing = false;
                moving = true;

                InfoAnim["LvlsInAnim"].speed = -1;
                InfoAnim["LvlsInAnim"].time = InfoAnim["LvlsInAnim"].length;
                InfoAnim.Play("LvlsInAnim");
                Invoke("InfoAnims", 0.7f);
            }
        }
    }
    /// <summary>
    /// Follow-up for OpenCloseInfo, picking the forward clip by the new value of Infoing.
    /// </summary>
    void InfoAnims()
    {
        if (Infoing)
        {
            moving = false;
            InfoAnim["LvlsInAnim"].speed = 1;
            InfoAnim["LvlsInAnim"].time = 0;
            InfoAnim.Play("LvlsInAnim");
        }
        else
        {
            moving = false;
            OptAnim.Play("LvlsOutAnim");

            OptAnim["LvlsOutAnim"].speed = 1;
            OptAnim["LvlsOutAnim"].time = 0;
        }
    }
    /// <summary>
    /// Counts a run of calls whose argument equals the current count; a mismatched argument resets
    /// it to 0. Example: calls with 0, 1, 2 leave tAch at 3, and a call with 5 then resets it. The
    /// eighth matching call, with 7, reaches 8.
    /// </summary>
    public void TurnnAch(int an)
    {
        if (an == tAch)
        {
            tAch++;
            if (tAch == 8)
            {
                // When not signed in, the flag saved in PlayerPrefs lets CompPCheck report the
                // achievement later.
                if (Social.localUser.authenticated)
                {
                    Social.ReportProgress("ACHIEVEMENT_ID_HEXA_TURNER", 100.0, (bool result) =>
                    {
                        Debug.Log(result ? "Reported achievement" : "Failed to report achievement");
                    });
                    Analytics.CustomEvent("HexaTurner");
                }
                else
                {
                    PlayerPrefs.SetInt("HexaTurner", 1);
                }
            }
        }
        else
        {
            tAch = 0;
        }
    }
}
