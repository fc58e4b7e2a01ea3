/*
 * Receives AlienWon and AstroWon messages, raises that side's static win count, and swaps the
 * gameplay view for the end screen showing both totals and the winner's banner. The counts are
 * static, so they carry across scene loads; Start hides the end screen on each load.
 */
using TMPro;
using UnityEngine;
public class Score_Manager : MonoBehaviour
{
    public TextMeshProUGUI mainAlienScore;
    public TextMeshProUGUI mainAstroScore;
    public GameObject gameEnd;
    public GameObject gamePlay;
    public GameObject alienWon;
    public GameObject astroWon;

    public static int alienScore;
    public static int astroScore;


    // Start is called before the first frame update
    void Start()
    {
        gameEnd.SetActive(false);
    }

    public void AlienWon()
    {
        // Every message counts, so repeated AlienWon calls in one round add more than one win.
        alienScore++;
        UIsetup(); //local scoreboard
        alienWon.SetActive(true);

    }

    public void AstroWon()
    {
        astroScore++;
        UIsetup();
        astroWon.SetActive(true);
    }

    public void UIsetup()
    {
        mainAlienScore.SetText("{0}", alienScore);
        mainAstroScore.SetText("{0}", astroScore);
        gameEnd.SetActive(true);
        gamePlay.SetActive(false);
    }
}
