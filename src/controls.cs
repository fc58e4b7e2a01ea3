/*
 * Defines the Controls component with empty Start and Update methods, so it adds no behaviour.
 */
using UnityEngine;

public class Controls : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
