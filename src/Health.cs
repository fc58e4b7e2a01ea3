/*
 * Receives TakeDamage by message from bullets, shows the health left, and sends AlienWon to the
 * score manager when health reaches zero or below.
 */
using TMPro;
using UnityEngine;

public class Health : MonoBehaviour
{
    public GameObject HealthText;
    public TextMeshProUGUI healthText;
    public GameObject TimerDisplay;
    public GameObject scoreManager;
    public int health = 100;

    public void TakeDamage(int damage)
    {
        health -= damage;
        healthText.text = health.ToString();
        if (health <= 0)
        {
            scoreManager.SendMessage("AlienWon");
        }
    }
}
