/*
 * Counts timeRemaining down by frame time and shows it as minutes and seconds. On reaching zero it
 * stops and sends AstroWon once, so the alien loses if time runs out.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using TMPro;

public class Timer : MonoBehaviour
{
    public float timeRemaining = 10;
    public bool timerIsRunning;
    public TextMeshProUGUI timeText;
    public GameObject TimerDisplay;
    public GameObject scoreManager;

    void Start()
    {
        timerIsRunning = true;

    }

    void Update()
    {
        if (timerIsRunning)
        {
            if (timeRemaining > 0)
            {
                timeRemaining -= Time.deltaTime;
                DisplayTime(timeRemaining);
            }
            else
            {
                timeRemaining = 0;
                timerIsRunning = false;
                scoreManager.SendMessage("AstroWon");
            }
        }
    }

    void DisplayTime(float timeToDisplay)
    {
        // Adding one shows the remaining time rounded up, e.g. 9.3 s shows 00:10 and 0.2 s still
        // shows 00:01.
        timeToDisplay += 1; //add fade time

        float minutes = Mathf.FloorToInt(timeToDisplay / 60);
        float seconds = Mathf.FloorToInt(timeToDisplay % 60);

        timeText.text = string.Format("{0:00}:{1:00}", minutes, seconds);
    }
}
