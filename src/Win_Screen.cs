/*
 * On start, Start calls GameEnd with 1, the only sender value that sets the main text.
 */
using TMPro;
using UnityEngine;

public class Win_Screen : MonoBehaviour
{
    public float timeRemaining = 10;
    public bool timerIsRunning;
    public TextMeshProUGUI mainText;
    void Start()
    {
        GameEnd(1);
    }

    void GameEnd(int sender)
    {
        if (sender == 1)
        {
            mainText.text = "Test";
        }
    }
}
