/*
 * Moves a Rigidbody2D from four keys and replaces its velocity every frame, so the body stops as
 * soon as the keys are released.
 */
using UnityEngine;

public class PlayerControls1 : MonoBehaviour
{
    public KeyCode moveUp = KeyCode.W;
    public KeyCode moveDown = KeyCode.S;
    public KeyCode moveLeft = KeyCode.A;
    public KeyCode moveRight = KeyCode.D;
    public float speed = 10.0f;

    private Rigidbody2D rb2d;
    // Start is called before the first frame update
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
    }

    // Update is called once per frame
    void Update()
    {
        Vector2 velocity = rb2d.velocity;
        // Up beats down and right beats left when both are held; holding one key on each axis sets
        // speed on both, so diagonal motion is about 1.41 times faster.
        if (Input.GetKey(moveUp))
        {
            velocity.y = speed;
        }
        else if (Input.GetKey(moveDown))
        {
            velocity.y = -speed;
        }
        else
        {
            velocity.y = 0.0f;
        }

        

        if (Input.GetKey(moveRight))
        {
            velocity.x = speed;
        }
        else if (Input.GetKey(moveLeft))
        {
            velocity.x = -speed;
        }
        else
        {
            velocity.x = 0.0f;
        }
        rb2d.velocity = velocity;
    }
}
