/*
 * Destroys the assigned wall object when any trigger collider enters this one.
 */
using TMPro;
using UnityEngine;

public class Button : MonoBehaviour
{
    public GameObject wall;

    private void OnTriggerEnter2D(Collider2D col)
    {
        Destroy(wall);
    }
}
