/*
 * Shows each level as open or locked from stored mission flags, and loads the scene for a chosen
 * level. Each level button turns off the interstitial ad flag, starts the large activity spinner
 * and loads a scene by build index. It also records the chosen level number in a static field.
 */
using UnityEngine;

public class UILevelSelection : MonoBehaviour {
    int levelFactor;
    public GameObject[] levelActive, levelLocked;
    /// <summary>
    /// Static, so the chosen level number is still readable after the scene changes.
    /// </summary>
    public static int levelNav;
    public StartScript ss;
    public static string missionKey = "Mission";

    void Start()
    {
        levelNav = 0;
        // Level i+1 is open only if key "Mission" + (i+1) holds "True". A missing key leaves it
        // locked. levelLocked must be at least as long as levelActive.
        for (int i = 0; i < levelActive.Length; i++)
        {
            if (PlayerPrefs.HasKey(missionKey + (i + 1)))
            {
                bool b = PlayerPrefs.GetString(missionKey + (i + 1)) == "True";
                levelActive[i].SetActive(b);
                levelLocked[i].SetActive(!b);
            }
            else
            {
                levelActive[i].SetActive(false);
                levelLocked[i].SetActive(true);
            }
        }
    }

    void BtnLevel1_Click()
    {
        Load();
        // levelFactor is only given its default of 0 here, so level 1 loads build index 1.
        Application.LoadLevel(levelFactor + 1);
        levelNav = 1;
    }
    void BtnLevel2_Click()
    {
        Load();
        Application.LoadLevel(levelFactor + 2);
        levelNav = 2;
    }

    void BtnLevel3_Click()
    {
        Load();
        Application.LoadLevel(levelFactor + 3);
        levelNav = 3;
    }

    void BtnLevel4_Click()
    {
        Load();
        Application.LoadLevel(levelFactor + 4);
        levelNav = 4;
    }
    void BtnLevel5_Click()
    {
        Load();
        Application.LoadLevel(levelFactor + 5);
        levelNav = 5;
    }
    void BtnLevel6_Click()
    {

        Load();
        Application.LoadLevel(levelFactor + 6);
        levelNav = 6;
    }
    void BtnBack_Click()
    {
        ss.ToggleLevel();
    }


    void Load()
    {
        AdsManager.showAdmobInsterstitial = false;
        Handheld.SetActivityIndicatorStyle(AndroidActivityIndicatorStyle.Large);
        Handheld.StartActivityIndicator();
    }

}
