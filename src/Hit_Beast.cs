/*
 * Passes a bullet on a wolf collider to its AttackerMovement, with the same audio and base
 * handling as the prey's handler.
 */
using UnityEngine;

public class Hit_Beast : AS_BulletHiter
{
    private AttackerMovement am;

    public void Start()
    {
        // A child collider uses its parent's AttackerMovement; a root object uses its own.
        if (gameObject.transform.parent != null)
        {
            am = gameObject.transform.parent.GetComponent<AttackerMovement>();
        }
        else
        {
            am = gameObject.GetComponent<AttackerMovement>();
        }
    }

    public override void OnHit(RaycastHit hit, AS_Bullet bullet)
    {
        if (StartScript.Dearsound)
            AddAudio(hit.point);
        am.bulletHit();
        base.OnHit(hit, bullet);
    }
}
