/*
 * Handles a bullet on the prey: plays hit audio when StartScript.Dearsound is set, starts
 * TargetMovement's death sequence, then runs the base handling.
 */
using UnityEngine;

public class Hit_Animal : AS_BulletHiter
{
    TargetMovement tm;

    void Start()
    {
        tm = gameObject.GetComponent<TargetMovement>();
    }

    public override void OnHit(RaycastHit hit, AS_Bullet bullet)
    {
        if (StartScript.Dearsound)
            AddAudio(hit.point);
        tm.AnimalDeath();
        base.OnHit(hit, bullet);
    }
}
