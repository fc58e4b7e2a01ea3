/*
 * Applies one small up-and-right force to its Rigidbody2D at Start.
 */
using UnityEngine;

public class startmenu : MonoBehaviour
{
    private Rigidbody2D rb2d;
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        rb2d.AddForce(new Vector2(0.02f, 0.02f), ForceMode2D.Force);
    }
}
