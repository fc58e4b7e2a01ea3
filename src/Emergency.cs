/*
 * Keyboard shortcuts for changing scenes, checked independently every frame: one key reloads the
 * active scene, one advances to another level, and three number keys load build indices 1, 2 and 3
 * directly.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Emergency : MonoBehaviour
{
    public KeyCode restart = KeyCode.LeftArrow;
    public KeyCode nextLevel = KeyCode.RightArrow;
    public KeyCode first = KeyCode.Alpha1;
    public KeyCode second = KeyCode.Alpha2;
    public KeyCode third = KeyCode.Alpha3;
    public int scene;

    private void Update()
    {
        if (Input.GetKeyDown(restart))
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
        }

        if (Input.GetKeyDown(nextLevel))
        {
            scene = SceneManager.GetActiveScene().buildIndex;
            if (scene != 0)
            {
                // Random.Range with int bounds excludes the upper bound, so this loads index 1 or
                // 2 and can reload the current scene.
                SceneManager.LoadScene(Random.Range(1, 3));
            }
            else
            {
                // From scene 0 this always goes to index 1.
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
            }

        }

        if (Input.GetKeyDown(first))
        {
            SceneManager.LoadScene(1);
        }

        if (Input.GetKeyDown(second))
        {
            SceneManager.LoadScene(2);
        }

        if (Input.GetKeyDown(third))
        {
            SceneManager.LoadScene(3);
        }

    }

}
