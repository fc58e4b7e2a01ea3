/*
 * Ends the round on contact: a solid collision sends AlienWon, a trigger entry sends AstroWon, and
 * either one destroys the walls object.
 */
using UnityEngine;

public class astro_hitcheck : MonoBehaviour
{
    public GameObject scoreManager;
    public GameObject walls;

    private void OnCollisionEnter2D(Collision2D collision)
    {
        scoreManager.SendMessage("AlienWon");
        Destroy(walls);
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        scoreManager.SendMessage("AstroWon");
        Destroy(walls);
    }
}
