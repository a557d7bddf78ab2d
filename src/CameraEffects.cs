/*
 * Runs the intro view: it starts the scene at half time scale, shows only StartView when
 * showStarUpAnim is set and hides the pause button. Holding the mouse button or reaching point 4
 * of imo switches to the shooter and gun cameras, restores normal time, activates every
 * Wolf-tagged AttackerMovement and destroys this object.
 */
using UnityEngine;

public class CameraEffects : MonoBehaviour
{
    public Camera StartView, ShooterView, GunView;
    public GameObject pauseBtn;
    public static bool showStarUpAnim = true,destroy;

    public hoMove imo;
    // Use this for initialization
    void Start()
    {
        Time.timeScale = 0.5f;
        StartView.camera.enabled = false;
        if (CameraEffects.showStarUpAnim)
        {
            StartView.camera.enabled = true;
            ShooterView.camera.enabled = false;
            GunView.camera.enabled = false;
            ShooterView.GetComponent<AudioListener>().enabled = false;
            StartView.GetComponent<AudioListener>().enabled = true;
        }
        if (destroy)
        {
            Destroy(gameObject);
        }
        pauseBtn.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKey(KeyCode.Mouse0))//Skip anim
            SwitchToMainCamera();
    }

    void FixedUpdate()
    {
        // Reaching currentPoint 4 of imo ends the intro without input.
        if (imo.currentPoint >= 4)
        {
            SwitchToMainCamera();
        }
    }

    void SwitchToMainCamera() //Swiches to gun camera
    {
        ShooterView.GetComponent<AudioListener>().enabled = true;
        StartView.GetComponent<AudioListener>().enabled = false;
        AttackerMovement.showObjective = false;
        Time.timeScale = 1;
        ShooterView.camera.enabled = true;
        GunView.camera.enabled = true;
        StartView.camera.enabled = false;
        pauseBtn.SetActive(true);
        GameObject[] targets = GameObject.FindGameObjectsWithTag("Wolf");
        foreach (GameObject Wolf in targets)
        {// Start wolf when Animation gets done
            Wolf.GetComponent<AttackerMovement>().ActivateMe();
        }
        // Destroying this object keeps Update and FixedUpdate from running the switch and
        // reactivating the wolves again.
        Destroy(gameObject);
    }
}
