/*
 * Reloads the active scene by its build index when RestartGame is called, restarting the current
 * level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class Restart : MonoBehaviour
{
    public void RestartGame()
    {
        print("restart");
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
