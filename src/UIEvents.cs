/*
 * Handles the main menu buttons, which are found by name. Play forwards to the StartScript panel
 * switch. The sound button flips the shared StartScript.Dearsound flag, applies it to the listener
 * volume, saves it and swaps the on and off icons.
 */
using UnityEngine;

public class UIEvents : MonoBehaviour {

    public GameObject soundOn;
    public GameObject soundOff;
    public StartScript ss;

    public static string soundKey = "Sound";

    void Awake()
    {
        // Applies whatever Dearsound holds when this object wakes and writes it to the stored
        // setting.
        updateSoundButtons();
    }

    void PlayBtn_Click()
    {
        ss.ToggleLevel();
    }


    void ShareBtn_Click()
    {
        SocialNetworks.ShareURL("Sniper Beast Killer", "https://play.google.com/store/apps/details?id=com.example.sniper.beast.killer");
    }
    void MoreBtn_Click()
    {
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
    }

    void SoundBtn_Click()
    {
        StartScript.Dearsound = !StartScript.Dearsound;
        updateSoundButtons();
    }

    void updateSoundButtons()
    {        
        if (!StartScript.Dearsound)
        {
            print("muting");
            AudioListener.volume = 0f;
        }
        else
        {
            print("unmuting");
            AudioListener.volume = 1f;
        }
        // bool.ToString gives "True" or "False", which matches the "True" comparison in
        // StartScript.Start.
        PlayerPrefs.SetString(soundKey, StartScript.Dearsound.ToString());
        soundOff.SetActive(!StartScript.Dearsound);
        soundOn.SetActive(StartScript.Dearsound);
    }
}
