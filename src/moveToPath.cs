/*
 * Runs an animal's idle-to-flee sequence once per spawn. After alertAfter seconds it plays the
 * alert clip, and after runAfter seconds it starts iMove movement. Both delays default to 5.
 */
using UnityEngine;

public class moveToPath : MonoBehaviour {
    iMove im;
    public AnimationClip alertAnim;
    public float runAfter=5f;
    public int alertAfter = 5;
    void Start ()
    {
        im = gameObject.GetComponent<iMove>();
        Invoke("AlertNow", alertAfter);
        Invoke("RunNow", runAfter);
	}
	
	void RunNow()
    {

        // Skipped once a death animation has started.
        if (!TargetMovement.GoatDeathAnimation)
        {
            im.StartMove();
        }
    }
    void AlertNow()
    {
        if (alertAnim)
        {
            animation.Play(alertAnim.name, PlayMode.StopAll);
        }
    }
}
