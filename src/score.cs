using UnityEngine;

/// <summary>
/// Empty component; its lifecycle methods do nothing.
/// </summary>
public class score : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
