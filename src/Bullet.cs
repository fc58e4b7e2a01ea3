using UnityEngine;

public class Bullet : MonoBehaviour
{
    /// <summary>
    /// Added to the position each frame, so travel is frame-rate dependent: speed 0.5 moves half a
    /// unit per frame.
    /// </summary>
    public Vector3 direction;
    public string impactWall;
    [SerializeField, Range(0f, 10f)] public  float speed;
    public int damage;
    public bool impact = false;

    private void Update()
    {
        if (!impact)
        {
            transform.position += direction * speed;
        }
        
    }

    private void OnTriggerEnter2D(Collider2D other)
    {
        // Stops on the player tagged "Player1" or on the wall named by impactWall, which the gun
        // sets to the side opposite where it fired; a bullet that has already hit deals no more.
        if (!impact && (other.tag == "Player1" || other.tag == impactWall))
        {
            // Deals the damage field; objects without TakeDamage are ignored.
            other.SendMessage("TakeDamage", damage, SendMessageOptions.DontRequireReceiver);
            GetComponent<Animator>().SetTrigger("Explode");
            impact = true;
            // Halts movement and waits two seconds so the explosion animation can play before
            // removal.
            Invoke("Boom", 2f);

        }
    }

    void Boom()
    {
        Destroy(this.gameObject);
    }

}
