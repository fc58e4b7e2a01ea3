/*
 * Each frame this moves the gun to the alien's position, clamped to the arena bounds. It then
 * picks a firing direction from the side of the origin the alien is on, and fires a Bullet on the
 * shoot key once the cooldown has run out. Update sets direction and firedFrom, and Shoot reads
 * them to set the bullet's impactWall to the collider on the far side, which is where Bullet
 * stops.
 */
using UnityEngine;

/// <summary>
/// Shadows the alien inside the arena and fires across the arena from there.
/// </summary>
public class Gun : MonoBehaviour
{
    public Transform Alien;
    public Vector2 direction;
    public KeyCode shootKey;
    public GameObject bulletPrefab;
    /// <summary>
    /// Decremented once per Update that gets past the side check, so it is measured in frames, not
    /// seconds.
    /// </summary>
    public int cooldown = 5000;
    public int currentCooldown;
    public int firedFrom;
    public float up = 18f;
    public float down = -17f;
    public float left = -40.5f;
    public float right = 39f;
    // Update is called once per frame
    void Update()
    {
        //main gun wall movement
        Vector3 newPosition = Vector3.zero;
        // Converts the alien to screen fractions centred on zero, e.g. two thirds across the width
        // gives x of about 0.17, so the signs of x and y pick the quadrant.
        Vector2 screenPosition = Camera.main.WorldToScreenPoint(Alien.position);
        Vector2 screen = new Vector2(screenPosition.x / Screen.width, screenPosition.y / Screen.height);
        screen = screen - new Vector2(0.5f, 0.5f);
        // The quadrant decides which edges to clamp to; position is clamped to up/down/left/right
        // so the gun stays inside the border.
        if (screen.x > 0 && screen.y > 0)
        {
            newPosition = new Vector3(Mathf.Min(right, Alien.position.x), Mathf.Min(up, Alien.position.y), 0.0f);
        }
        if (screen.x > 0 && screen.y < 0)
        {
            newPosition = new Vector3(Mathf.Min(right, Alien.position.x), Mathf.Max(down, Alien.position.y), 0.0f);
        }
        if (screen.x < 0 && screen.y < 0)
        {
            newPosition = new Vector3(Mathf.Max(left, Alien.position.x), Mathf.Max(down, Alien.position.y), 0.0f);
        }
        if (screen.x < 0 && screen.y > 0)
        {
            newPosition = new Vector3(Mathf.Max(left, Alien.position.x), Mathf.Min(up, Alien.position.y), 0.0f);
        }
        // If the alien lies exactly on a screen centre line, no branch matches and the gun goes to
        // the world origin.
        transform.position = newPosition;

        //bullet creation and side of shooting
        if (Alien.position.x < 0 && Alien.position.y < up && Alien.position.y > down)
        {
            // The alien on the left within the vertical band fires right; the first matching
            // branch wins, so the left and right sides take priority over top and bottom.
            direction = Vector2.right;
            firedFrom = 1;
        }
        else if (Alien.position.x > 0 && Alien.position.y < up && Alien.position.y > down)
        {
            direction = Vector2.left;
            firedFrom = 2;
        }
        else if (Alien.position.y < 0 && Alien.position.x < right && Alien.position.x > left)
        {
            direction = Vector2.up;
            firedFrom = 3;
        }
        else if (Alien.position.y > 0 && Alien.position.x < right && Alien.position.x > left)
        {
            direction = Vector2.down;
            firedFrom = 4;
        }
        else
        {
            // Outside every band, such as a corner or exactly on an axis, nothing fires and the
            // cooldown does not tick down.
            return;
        }

        if (Input.GetKeyDown(shootKey) && currentCooldown < 1)
        {
            Shoot();
            currentCooldown = cooldown;
        }

        if (currentCooldown > 0)
        {
            currentCooldown--;
        }
    }
    void Shoot()
    {
        GameObject bullet = Instantiate(bulletPrefab);
        bullet.transform.position = transform.position;
        bullet.GetComponent<Bullet>().direction = direction;
        // Each side maps to the collider opposite it, e.g. firedFrom 1 (left side, firing right)
        // stops at BulletCollider2.
        if (firedFrom == 2)
        {
            bullet.GetComponent<Bullet>().impactWall = "BulletCollider1";
        }
        if (firedFrom == 1)
        {
            bullet.GetComponent<Bullet>().impactWall = "BulletCollider2";
        }
        if (firedFrom == 4)
        {
            bullet.GetComponent<Bullet>().impactWall = "BulletCollider3";
        }
        if (firedFrom == 3)
        {
            bullet.GetComponent<Bullet>().impactWall = "BulletCollider4";
        }
    }
}
