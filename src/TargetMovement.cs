/*
 * Moves the prey along targetPosition waypoints, choosing run, walk or idle from its distance to
 * enemy, and brings in a close-up attack camera within 5 units. Death comes from a Wolf-tagged
 * collision or an AnimalDeath call. It sets the static GoatDeathAnimation, which halts wolves and
 * prey, and 2.5 s later death sets WolfAttack, restores the gun view and removes the prey. Start
 * resets those statics because they outlive scene loads.
 */
using UnityEngine;

public class TargetMovement : MonoBehaviour
{
    public int targetIndex;
    public Transform[] targetPosition;

    public float runSpeed = 3.5f, walkSpeed = 3f;

    public int idleDistance = 50;
    public int alertDistance = 30;
    public int walkDistance = 25;
    public int runDistance = 20;
    public GameObject blood;

    public AudioClip runSound,
                     deathSound;

    public AnimationClip idleAnimation, alertAnimation,
                          walkAnimation, runAnimation,
                          deathAnimation;

    public Transform enemy;
    public float Distance_Count;
    public static bool GoatDeathAnimation, gameOver;
    bool amIAlive = true;

    Camera attackCam;
    GameObject gunCam;
    GameObject MainCam;

    public static bool WolfAttack = false;
    void Start()
    {
        WolfAttack = false;
        GoatDeathAnimation = false;
        gameOver = false;
        Distance_Count = (enemy.position - transform.position).magnitude;
        // Start needs enemy set and objects named attackCam, GunView and FPSCamera in the scene.
        attackCam = GameObject.Find("attackCam").GetComponent<Camera>();
        gunCam = GameObject.Find("GunView");
        MainCam = GameObject.Find("FPSCamera");
    }

    void FixedUpdate()
    {
        if (Time.timeScale == 0) Time.timeScale = 1;

        // With no enemy the distance is taken as runDistance, 20 by default, so the prey keeps
        // running.
        if (enemy != null)
            Distance_Count = (enemy.position - transform.position).magnitude;
        else
            Distance_Count = runDistance;

        // Being more than 500 units from the enemy sets level_b back on.
        if (Distance_Count > 500)
        {
            AttackerMovement.level_b = true;
        }

        // only move if dear alive and game not over
        if (!GoatDeathAnimation && !pauseGame.p && !gameOver)
        {
            if (targetIndex < targetPosition.Length)
            {
                // A waypoint within 1 unit counts as reached; the last one is kept as the target.
                if (Vector3.Distance(this.transform.position, targetPosition[targetIndex].position) <= 1 && targetIndex < targetPosition.Length - 1)
                {
                    targetIndex++;
                }
                else if (targetIndex == targetPosition.Length - 1) // last index
                {
                    if (Vector3.Distance(transform.position, targetPosition[targetIndex].position) < 1)
                    {// last index
                        animation.Play(idleAnimation.name, PlayMode.StopAll);
                    }
                }
            }
            else
            { // assign the last index position
                targetIndex = targetPosition.Length - 1;
            }

            // With the defaults: d ≤ 20 runs, 20 < d ≤ 25 walks, 25 < d < 50 keeps whatever clip
            // is playing, and d ≥ 50 switches to idle.
            if (Distance_Count <= runDistance)
            {
                // The run sound starts when no clip is playing, so it is not restarted every step.
                // Its pitch follows the time scale, with a floor of 0.5.
                if (!audio.isPlaying)
                {
                    audio.clip = runSound;
                    audio.Play();
                    audio.pitch = Time.timeScale;
                    if (audio.pitch < 0.5f)
                        audio.pitch = 0.5f;
                }
                animation.Play(runAnimation.name, PlayMode.StopAll);
                // The waypoint's own Transform is moved to the prey's height, so LookAt turns only
                // around the vertical axis.
                targetPosition[targetIndex].position = new Vector3(targetPosition[targetIndex].position.x, transform.position.y, targetPosition[targetIndex].position.z);
                this.transform.LookAt(targetPosition[targetIndex].position);
                this.transform.position = Vector3.MoveTowards(this.transform.position, targetPosition[targetIndex].position, Time.deltaTime * runSpeed);

                // attack cam
                if (Distance_Count <= 5)
                {
                    // Cameras and listeners switch only on the first close step; the camera then
                    // follows the prey every step at offset (-6, +5, +2) in world space.
                    if (!attackCam.enabled)
                    {
                        attackCam.enabled = true;
                        MainCam.GetComponent<AudioListener>().enabled = false;
                        attackCam.GetComponent<AudioListener>().enabled = true;
                        gunCam.SetActive(false);
                    }

                    attackCam.gameObject.transform.position = new Vector3(transform.position.x - 6, transform.position.y + 5, transform.position.z + 2);
                    attackCam.gameObject.transform.LookAt(this.transform);
                }

            }
            else if (Distance_Count <= walkDistance)
            {
                animation.Play(walkAnimation.name, PlayMode.StopAll);
                this.transform.LookAt(targetPosition[targetIndex].position);
                this.transform.position = Vector3.MoveTowards(this.transform.position, targetPosition[targetIndex].position, Time.deltaTime * walkSpeed);
            }
            if (Distance_Count >= idleDistance)
            {
                animation.Play(idleAnimation.name, PlayMode.StopAll);
            }
        }
        else if (amIAlive && GoatDeathAnimation)
        {
            animation.Play(idleAnimation.name, PlayMode.StopAll);
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Wolf")
        {

            // Blood spawns at the first contact point and is removed after 5 s; touching a wolf
            // also kills the prey.
            ContactPoint contact = collision.contacts[0];

            GameObject contactHole = (GameObject)Instantiate(blood, contact.point, collision.gameObject.transform.rotation);
            Destroy(contactHole, 5f);

            AnimalDeath();
        }
    }

    void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject.tag == "Wolf")
        {

            ContactPoint contact = collision.contacts[0];

            // Blood keeps spawning every physics step while contact lasts.
            GameObject contactHole = (GameObject)Instantiate(blood, contact.point, collision.gameObject.transform.rotation);
            Destroy(contactHole, 5f);
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject.tag == "Wolf")
        {

            ContactPoint contact = collision.contacts[0];

            GameObject contactHole = (GameObject)Instantiate(blood, contact.point, collision.gameObject.transform.rotation);
            Destroy(contactHole, 5f);
        }
    }

    /// <summary>
    /// Called by collisions and by the bullet handler: restores normal time, switches to the death
    /// sound and clip, and flags GoatDeathAnimation so wolves and movement stop at once; death
    /// follows after 2.5 s.
    /// </summary>
    public void AnimalDeath()
    {
        Time.timeScale = 1;
        Time.fixedDeltaTime = 0.02F * Time.timeScale;

        audio.Stop();
        audio.clip = deathSound;
        audio.Play();
        animation.Play(deathAnimation.name, PlayMode.StopAll);
        GoatDeathAnimation = true;
        amIAlive = false;
        Invoke("death", 2.5f);
    }

    void death()
    {
        // WolfAttack freezes each wolf's distance update, and the gun view returns as the attack
        // camera goes off.
        WolfAttack = true;
        attackCam.enabled = false;
        gunCam.SetActive(true);
        Destroy(gameObject, 0f);
    }
}
