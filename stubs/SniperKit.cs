// Small replacement for the sniper kit: the view's controller, touch areas, gun and bullet, with only
// the members the scripts call. Screen positions are pixels from the bottom left.
using System;
using UnityEngine;

/// <summary>Turns the view by a drag, walks it and lets it jump from the height it starts at.</summary>
public class FPSController : MonoBehaviour
{
    public float sensitivity = 72, speed = 5, jumpSpeed = 5, gravity = 10;
    float yaw, pitch, ground, rise;

    void Start()
    {
        ground = transform.position.y;
    }

    /// <summary>A drag of one screen height turns the view by sensitivity degrees.</summary>
    public void Aim(Vector2 direction)
    {
        yaw += direction.x * sensitivity;
        pitch = Math.Clamp(pitch - direction.y * sensitivity, -89, 89);
        transform.rotation = Quaternion.Euler(pitch, yaw, 0);
    }

    public void Move(Vector3 direction)
    {
        transform.position += Quaternion.Euler(0, yaw, 0) * direction.normalized * speed * Time.deltaTime;
    }

    public void Jump(bool jump)
    {
        if (jump && transform.position.y <= ground) rise = jumpSpeed;
        rise -= gravity * Time.deltaTime;
        Vector3 position = transform.position;
        position.y = Math.Max(ground, position.y + rise * Time.deltaTime);
        transform.position = position;
    }
}

/// <summary>A touch area of the screen, read from the pointer once a frame.</summary>
public class TouchScreenVal
{
    Rect area;
    bool dragging, touching;
    Vector2 last, start;

    public TouchScreenVal(Rect area)
    {
        this.area = area;
    }

    Vector2 Pointer() { return new Vector2(Input.mousePosition.x, Input.mousePosition.y); }

    bool Held() { return Input.GetMouseButton(0) && area.Contains(Pointer()); }

    public bool OnTouchPress()
    {
        return Input.GetMouseButtonDown(0) && area.Contains(Pointer());
    }

    /// <summary>The pointer's move since the last frame while held in the area; normalize gives it in screen heights.</summary>
    public Vector2 OnDragDirection(bool normalize)
    {
        Vector2 move = new Vector2();
        if (Held() && dragging) move = Pointer() - last;
        dragging = Held();
        last = Pointer();
        return normalize ? move / Screen.height : move;
    }

    /// <summary>Where the pointer is from where the touch began; normalize gives it in screen heights.</summary>
    public Vector2 OnTouchDirection(bool normalize)
    {
        if (!Held()) touching = false;
        else if (!touching)
        {
            touching = true;
            start = Pointer();
        }
        Vector2 move = touching ? Pointer() - start : new Vector2();
        return normalize ? move / Screen.height : move;
    }
}

/// <summary>Fires bullets from the view along its aim; Zoom toggles the scope.</summary>
public class GunHanddle : MonoBehaviour
{
    public float zoomFieldOfView = 20, normalFieldOfView = 60;

    public void Shoot()
    {
        GameObject bullet = new GameObject("Bullet");
        bullet.tag = "Bullet";
        bullet.transform.position = transform.position + transform.forward;
        bullet.transform.rotation = transform.rotation;
        bullet.AddComponent<Collider>().radius = 0.2f;
        bullet.AddComponent<AS_Bullet>();
        audio.Play();
    }

    public void Zoom()
    {
        camera.fieldOfView = camera.fieldOfView == normalFieldOfView ? zoomFieldOfView : normalFieldOfView;
    }
}

/// <summary>Flies on each fixed step; the first collider it meets gets OnHit if it has an AS_BulletHiter.</summary>
public class AS_Bullet : MonoBehaviour
{
    public float speed = 100, lifeTime = 3;

    void Start()
    {
        Destroy(gameObject, lifeTime);
    }

    void FixedUpdate()
    {
        transform.position += transform.forward * speed * Time.deltaTime;
    }

    void OnCollisionEnter(Collision collision)
    {
        AS_BulletHiter hiter = collision.gameObject.GetComponent<AS_BulletHiter>();
        if (hiter)
        {
            RaycastHit hit = new RaycastHit();
            hit.point = collision.contacts[0].point;
            hiter.OnHit(hit, this);
        }
        Destroy(gameObject);
    }
}

public class AS_BulletHiter : MonoBehaviour
{
    public virtual void OnHit(RaycastHit hit, AS_Bullet bullet)
    {
    }

    /// <summary>Plays the hit sound where the bullet struck: a printed line here.</summary>
    public void AddAudio(Vector3 point)
    {
        print("hit sound at " + point);
    }
}
