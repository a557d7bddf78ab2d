/*
 * Kills this animal when something tagged Wolf or Bullet hits it. The hit stops its path movement,
 * plays the death clip and spawns blood at the contact point. Four seconds later death() sets a
 * flag and removes the object.
 */
using UnityEngine;

public class animalDeath : MonoBehaviour
{
    public GameObject blood;
    
    void OnCollisionEnter(Collision collision)
    {
        print("Zebra : " + collision.collider.tag);
        if (collision.gameObject.tag == "Wolf" || collision.gameObject.tag=="Bullet")
        {
            gameObject.GetComponent<iMove>().Stop();
            // Clearing the path keeps iMove from resuming the route.
            gameObject.GetComponent<iMove>().pathContainer = null;
            gameObject.GetComponent<moveToPath>().StopAllCoroutines();
            ContactPoint contact = collision.contacts[0];
            // Rotates the blood so its up axis follows the surface normal at the hit point.
            Quaternion rot = Quaternion.FromToRotation(Vector3.up, contact.normal);
            animation.Play("death", PlayMode.StopAll);
            Instantiate(blood, contact.point, rot);
            // The pending RunNow in moveToPath checks this flag, which keeps a killed animal from
            // starting to run.
            TargetMovement.GoatDeathAnimation = true;
            Invoke("death", 4);
        }
    }

    void death()
    {
        TargetMovement.WolfAttack = true;
        Destroy(gameObject);
    }
}
