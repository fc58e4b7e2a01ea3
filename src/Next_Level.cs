/*
 * From scene 0 this loads index 1. From any other scene it draws index 1 or 2 until the draw
 * differs from the current scene, so from 1 it always goes to 2 and from 2 to 1.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Next_Level : MonoBehaviour
{
    public int scene;
    public int nextScene;

    public void NextLevel()
    {
        print("next level");
        scene = SceneManager.GetActiveScene().buildIndex;
        nextScene = SceneManager.GetActiveScene().buildIndex;
        if (scene != 0)
        {
            while (scene == nextScene)
            {
                nextScene = Random.Range(1, 3);
            }
            SceneManager.LoadScene(nextScene);
        }
        else
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex + 1);
        }
    }
}
