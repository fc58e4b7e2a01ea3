using UnityEngine;

public class rotation : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            Vector2 MousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            // A zero-length ray just tests the point under the cursor; only this object's collider
            // rotates it.
            RaycastHit2D hitInfo = Physics2D.Raycast(MousePos, Vector2.zero, 0);
            if (hitInfo.collider != null && hitInfo.collider.gameObject == gameObject)
            {
                hitInfo.collider.transform.Rotate(new Vector3(0, 0, 90));
            }
        }
    }
}
