/*
 * Drives one attacking wolf. It roars in place until ActivateMe is called, then each physics step
 * measures the distance to target and walks, runs or bites by the threshold fields. Bullet hits
 * come through bulletHit, which plays a hit or death clip and adds reward to the static cash.
 * After the death clip, over checks the level's cash goal, saves cash plus score and either clears
 * level_b or sets FinishGame, which OnGUI shows as an end overlay. Static flags owned by
 * TargetMovement and pauseGame also stop movement.
 */
using UnityEngine;

public class AttackerMovement : MonoBehaviour
{
    public Transform target;
    public float moveSpeed = 3;
    public int rotationSpeed = 1;
    public int attackThreshold = 5;
    public int runThreshold = 25;
    public int chaseThreshold = 35;
    public int giveUpThreshold = 200;
    public float walkSpeed = 1.5f;
    public GUISkin guiSkin;
    public AudioClip roarSound, attackSound, deathSound;
    public int reward = 50;
    public int healthCount = 1;
    public float idleAfter = 5f;
    private bool amIActive = false;
    public bool showObjectives = true;
    public static bool showObjective = true;

    public static bool level_b = true;

    float SW;
    float SH;
    int highScore;

    public Texture Mission;

    public AnimationClip animation_roar;
    public AnimationClip animation_walk;
    public AnimationClip animation_run;
    public AnimationClip animation_bite;
    public AnimationClip animation_getHit;
    public AnimationClip animation_death;
    public AnimationClip animation_idle;

    public float DistanceCount;

    public UILabel guiScore;

    bool WolfFire = false; // If wolf got shot, to manage other animation clips while wolf is shot
    bool Attacking = false;

    public static bool WolfFired = false, FinishGame = false;

    public static int cash = 0, score = 0;
    void Awake()
    {
        showObjective = showObjectives;
        // These statics are shared by every wolf and outlive scene loads, so each Awake resets
        // them; score is left alone so a running total carries over.
        FinishGame = false;
        level_b = true;
        WolfFired = false;
        cash = 0;
        SW = Screen.width;
        SH = Screen.height;

        UpdateScore();
    }

    void Start()
    { // Wolf starts roaring when activated
        animation[animation_roar.name].speed = 0.5f;
        animation.Play(animation_roar.name);
        audio.clip = roarSound;
        audio.Play();
        audio.loop = true;
    }

    void UpdateScore()
    {
        // Only an empty score is reloaded, from the key of the previous level (levelNav - 1): if
        // level 2 saved 350, level 3 starts at 350 plus 0 cash.
        if (score == 0)
        {
            score = 0;
            // starts from level 1
            if (PlayerPrefs.HasKey(StartScript.levelScore + (UILevelSelection.levelNav - 1)))
                score = PlayerPrefs.GetInt(StartScript.levelScore + (UILevelSelection.levelNav - 1));

            guiScore.text = "" + (cash + score);
        }
    }

    void FixedUpdate()
    {
        if (pauseGame.p) //if pause: freeze wolf animation; a shot wolf keeps its hit or death clip
        {
            if (!WolfFire) AnimateWolf();
            return;
        }

        guiScore.text = "" + (cash + score);

        if (!TargetMovement.WolfAttack && amIActive) // Check if first animation is finished and things started
        {
            // Distance stops updating once the prey has died (WolfAttack) or while the wolf is
            // inactive, so DistanceCount keeps its last value.
            if (target != null)
                DistanceCount = (target.position - transform.position).magnitude;
            else
                Attacking = false;
        }
        // only animate while target(dear) is alive and not dead, and wolfs dont die
        if (!TargetMovement.GoatDeathAnimation && !WolfFire && !pauseGame.p && !TargetMovement.gameOver && target && amIActive)
        {
            // With the defaults: 25 < d ≤ 200 walks, 5 < d ≤ 25 runs, 0 < d ≤ 5 bites; beyond
            // giveUpThreshold or at exactly 0 none is called and the current clip keeps playing. A
            // wolf 30 units away walks, at 10 it runs, at 3 it bites.
            if (DistanceCount <= giveUpThreshold && DistanceCount > runThreshold) WalkTowardsTarget();
            else if (DistanceCount <= runThreshold && DistanceCount > attackThreshold) RunTowardsTarget();
            else if (DistanceCount <= attackThreshold && DistanceCount > 0) AttackNow();
        }
        else
        {
            // Once the prey is dead, the game is over or the target is gone, the wolf idles; a
            // wolf that has bitten keeps Attacking set and holds its last clip instead.
            if (!WolfFire && !Attacking && amIActive) AnimateWolf();
        }

    }
    /// <summary>
    /// Called by the intro camera for every Wolf-tagged object: stops the looping roar and lets
    /// FixedUpdate start chasing.
    /// </summary>
    public void ActivateMe()
    {
        audio.Stop();
        audio.loop = false;
        amIActive = true;
    }


    void WalkTowardsTarget()
    {
        // The slerp factor is rotationSpeed times the step; with rotationSpeed 1 and a 0.02 s step
        // the wolf turns 2% of the remaining angle per step.
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.position - transform.position), rotationSpeed * Time.deltaTime);
        animation.Play(animation_walk.name, PlayMode.StopAll);
        transform.position += transform.forward * walkSpeed * Time.deltaTime;
    }

    void AttackNow()
    {
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.position - transform.position), rotationSpeed * Time.deltaTime);
        animation.Play(animation_bite.name, PlayMode.StopAll);

        //play attackSound once
        if (!audio.isPlaying)
            audio.PlayOneShot(attackSound);

        // Attacking stays set after this, which keeps the idle branch in FixedUpdate from
        // replacing the bite.
        animation[animation_bite.name].speed = 0.5f;
        Attacking = true;
        transform.position += transform.forward * moveSpeed * Time.deltaTime;
    }

    void RunTowardsTarget()
    {
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(target.position - transform.position), rotationSpeed * Time.deltaTime);
        animation.Play(animation_run.name, PlayMode.StopAll);
        transform.position += transform.forward * moveSpeed * Time.deltaTime;
    }

    /// <summary>
    /// Serves as the delayed recovery after a non-fatal hit: clearing WolfFire and setting
    /// amIActive lets FixedUpdate move the wolf again.
    /// </summary>
    void AnimateWolf()
    {
        WolfFire = false;
        amIActive = true;
        animation.Play(animation_idle.name, PlayMode.StopAll);
    }


    public void bulletHit()
    {
        // A hit restores normal time and scales the physics step with it, giving 0.02 s at scale
        // 1.
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02F * Time.timeScale;

        WolfFire = true;
        amIActive = false;

        // With healthCount 1 the first hit kills. A surviving wolf plays getHit and returns to
        // idle after 2 s; a dying wolf takes no more reward.
        healthCount--;
        if (healthCount > 0)
        {
            audio.clip = deathSound;
            audio.Play();
            animation.Play(animation_getHit.name, PlayMode.StopAll);
            animation[animation_getHit.name].speed = 0.3f;
            Invoke("AnimateWolf", 2f);
        }
        else if (healthCount == 0)
        {
            audio.clip = deathSound;
            audio.Play();
            // A pending recovery from an earlier hit would otherwise switch the dying wolf back to
            // idle.
            CancelInvoke("AnimateWolf");
            Invoke("WolfDeath", 2.4f);
            animation.Play(animation_death.name, PlayMode.StopAll);
            animation[animation_death.name].speed = 0.5f;

            cash += reward;
            guiScore.text = "" + (cash + score);
            print("score,cash = " + score + "," + cash);
        }
    }

    void WolfDeath()
    {
        over();
        WolfFired = false;
        Destroy(gameObject, 0.05f);
    }

    /// <summary>
    /// Runs once per dead wolf. Goals: 100 for level 1, 200 for levels 2 and 3, 300 for levels 4
    /// and 5, 400 for level 6. Cash plus score is saved under this level's key, which UpdateScore
    /// reads as the next level's start; score 150 and cash 200 on level 2 saves 350.
    /// </summary>
    void over()
    {
        if (cash >= 100 && UILevelSelection.levelNav == 1)
        {
            PlayerPrefs.SetInt(StartScript.levelScore + UILevelSelection.levelNav, cash + score);
            print("score,cash = " + score + "," + cash);
            level_b = false;
        }
        else if (cash >= 200 && UILevelSelection.levelNav == 2)
        {
            PlayerPrefs.SetInt(StartScript.levelScore + UILevelSelection.levelNav, cash + score);
            print("score,cash = " + score + "," + cash);
            level_b = false;
        }
        else if (cash >= 200 && UILevelSelection.levelNav == 3)
        {
            PlayerPrefs.SetInt(StartScript.levelScore + UILevelSelection.levelNav, cash + score);
            print("score,cash = " + score + "," + cash);
            level_b = false;
        }
        else if (cash >= 300 && UILevelSelection.levelNav == 4)
        {
            PlayerPrefs.SetInt(StartScript.levelScore + UILevelSelection.levelNav, cash + score);
            print("score,cash = " + score + "," + cash);
            level_b = false;
        }
        else if (cash >= 300 && UILevelSelection.levelNav == 5)
        {
            PlayerPrefs.SetInt(StartScript.levelScore + UILevelSelection.levelNav, cash + score);
            print("score,cash = " + score + "," + cash);
            level_b = false;
        }
        else if (cash >= 400 && UILevelSelection.levelNav == 6)
        {
            PlayerPrefs.SetInt(StartScript.levelScore + UILevelSelection.levelNav, cash + score);
            print("score,cash = " + score + "," + cash);
            FinishGame = true;
        }
    }

    void OnGUI()
    {
        // Time scale 0 freezes play while the overlay shows; rectangles are fractions of the
        // screen size taken in Awake.
        if (FinishGame)
        {
            GUI.skin = guiSkin;
            Time.timeScale = 0;
            GUI.DrawTexture(new Rect(SW * 0.1f, SH * 0.15f, SW * 0.8f, SH * 0.7f), Mission);

            if (GUI.Button(new Rect(SW * 0.24f, SH * 0.45f, SW * 0.15f, SH * 0.23f), "", guiSkin.customStyles[4]))
            { // NEXT LEVEL
                Application.LoadLevel(Application.loadedLevel);
                cash = 0;
                Time.timeScale = 1;
                FinishGame = false;
                DistanceCount = 0;
            }
            if (GUI.Button(new Rect(SW * 0.6f, SH * 0.45f, SW * 0.15f, SH * 0.23f), "", guiSkin.customStyles[5]))
            {//OPENS LEVELSELECTION MENU
                Application.LoadLevel(0);
                Time.timeScale = 1;
                DistanceCount = 0;
                cash = 0;
                // score is cleared too, so the next Awake reloads it from PlayerPrefs.
                score = 0;
                FinishGame = false;
            }
        }
    }
}
