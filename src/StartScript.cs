/*
 * Drives the main menu, which has three panels: the menu itself, a quit prompt and a level list.
 * ToggleQuit and ToggleLevel are the only code that switches panels, and the Escape key routes to
 * whichever fits the panel now open. Sound lives in the static Dearsound flag, shared with
 * UIEvents, and is applied through AudioListener.volume. Start loads the stored sound setting,
 * shows the menu panel, and begins showing the best stored level score.
 */
using UnityEngine;
using System.Collections;

public class StartScript : MonoBehaviour
{
    public bool Quit;
    public bool level;
    /// <summary>
    /// Static, so another scene can set it before loading this one; Start then opens the level list
    /// once and clears it.
    /// </summary>
    public static bool showLevels;
    /// <summary>
    /// Holds the sound setting from before the quit prompt muted audio, so closing the prompt can
    /// restore it.
    /// </summary>
    public bool soundwas = true;
    public GameObject quitPanel;
    public GameObject MenuPanel;
    public GameObject LevelPanel;
    public UILabel score;
    /// <summary>
    /// Prefix for score keys; UpdateScore appends 1 to 6.
    /// </summary>
    public static string levelScore = "levelcash";
    public static bool Dearsound = true;
    void Start()
    {
        // The screen stays on while the menu is open.
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        if (PlayerPrefs.HasKey(UIEvents.soundKey))
        {
            // Any stored text other than "True" counts as sound off.
            Dearsound = PlayerPrefs.GetString(UIEvents.soundKey) == "True";
        }
        soundwas = Dearsound;
        if (!Dearsound)
        {
            print("muting");
            AudioListener.volume = 0;
        }
        else
        {
            print("unmuting");
            AudioListener.volume = 1;
        }
        // ToggleQuit flips Quit to false and ToggleLevel flips level to false, so both calls end
        // with only the menu panel visible. ToggleQuit also restores Dearsound from soundwas,
        // which was just set.
        Quit = true;
        ToggleQuit();
        level = true;
        ToggleLevel();
        StartCoroutine("UpdateScore");
        if (showLevels)
        {
            ToggleLevel();
            showLevels = false;
        }
    }

    void Update()
    {
        // Time.timeScale is reset to 1 here in case it arrives at 0, as in a paused state, so the
        // menu runs at normal speed.
        if (Time.timeScale == 0f)
        {
            Time.timeScale = 1f;
            Time.fixedDeltaTime = 0.02f;
        }

        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // While the level list is open, Escape returns to the menu; otherwise it opens or
            // closes the quit prompt.
            if (!level)
            {
                ToggleQuit();
            }
            else
            {
                ToggleLevel();
            }
        }
    }

    public void ToggleQuit()
    {
        Quit = !Quit;
        // Opening the prompt saves the current setting and mutes; closing it puts the saved
        // setting back.
        if (Quit)
        {
            soundwas = Dearsound;
            Dearsound = false;
        }
        else
        {
            Dearsound = soundwas;
        }
        if (!Dearsound)
        {
            print("muting");
            AudioListener.volume = 0;
        }
        else
        {
            print("unmuting");
            AudioListener.volume = 1;
        }
        level = false;
        quitPanel.SetActive(Quit);
        MenuPanel.SetActive(!Quit);
        LevelPanel.SetActive(level);
    }

    public void ToggleLevel()
    {
        Quit = false;
        level = !level;
        quitPanel.SetActive(Quit);
        MenuPanel.SetActive(!level);
        LevelPanel.SetActive(level);
    }

    void Load()
    {
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
    }

    IEnumerator UpdateScore()
    {
        // Stays 0 if no score key exists, so the label then shows 0.
        int highScore = 0;
        for (int i = 1; i <= 6; i++)
        {
            if (PlayerPrefs.HasKey(levelScore + i))
            {
                int scores = PlayerPrefs.GetInt(levelScore + i);
                if (scores > highScore)
                {
                    highScore = scores;
                }
            }
            // A short wait between keys spreads the reads over several frames. Example: with
            // stored scores 120, none and 300, the label ends at 300.
            yield return new WaitForSeconds(0.01f);
        }
        score.text = string.Empty + highScore;
    }

}
