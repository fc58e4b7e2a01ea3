/*
 * Drives one player in the tag-and-collect round: key input is added to the body's velocity, and
 * the result is then scaled by dampenening. A collision with a Player-tagged object swaps tagged
 * status, and a tagged player collects Point triggers. The point counters and IsEnabled are
 * static, so all instances share them; Start resets them, and a win sends AlienWon or AstroWon and
 * clears IsEnabled, freezing every instance. The alien wins on its 30th point, and the other side
 * wins once the alien can no longer reach 30.
 */
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerControls2 : MonoBehaviour
{
    public KeyCode moveUp = KeyCode.W;
    public KeyCode moveDown = KeyCode.S;
    public KeyCode moveLeft = KeyCode.A;
    public KeyCode moveRight = KeyCode.D;
    public float speed = 10.0f;

    private Rigidbody2D rb2d;
    /// <summary>
    /// Scales velocity each frame after input is added; velocity settles where v = (v + speed) *
    /// dampenening, e.g. 0.5 with speed 10 settles at 10.
    /// </summary>
    public float dampenening;

    public bool IsIt;
    public bool isAlien;

    public SpriteRenderer spriteRenderer;
    public Sprite notTagged;
    public Sprite isTagged;

    public int tagCooldown = 100;
    public int currentTagCooldown;

    public TextMeshProUGUI alienScoreText;
    public TextMeshProUGUI astroScoreText;
    public static int alienPointsCollected = 0;
    public static int astroPointsCollected = 0;
    /// <summary>
    /// Shared by every instance and reset in Start; the score texts show 53 as the total and 30 as
    /// the alien's target.
    /// </summary>
    public static int pointsRemaining = 53;

    [Range(0f, 1f)] public float volume_alien_point = 0.5f;
    [Range(0f, 1f)] public float volume_astro_point = 0.5f;
    [Range(0f, 1f)] public float volume_tag = 0.5f;
    public AudioSource audioSource_alien_point;
    public AudioSource audioSource_astro_point;
    public AudioSource audioSource_tag;

    /// <summary>
    /// Incremented on wins but never reset here, so they persist across scene loads.
    /// </summary>
    public static int alienScore;
    public static int astroScore;

    public GameObject scoreManager;

    public static bool IsEnabled = true;

    void Start()
    {
        // Re-enables all instances, because a win in the previous round left the shared flag
        // false.
        IsEnabled = true;

        astroScoreText.SetText("0/53", true);
        alienScoreText.SetText("0/30", true);
        pointsRemaining = 53;
        alienPointsCollected = 0;
        astroPointsCollected = 0;
        rb2d = GetComponent<Rigidbody2D>();
        // The alien always starts tagged; other players keep the IsIt value set in the inspector.
        if (isAlien)
        {
            IsIt = true;
        }
        if (IsIt)
        {
            spriteRenderer.sprite = isTagged;

        }
        else
        {
            spriteRenderer.sprite = notTagged;
        }


    }
    void Update()
    {
        if (!IsEnabled)
        {
            return;
        }
        Vector2 velocity = rb2d.velocity;
        if (Input.GetKey(moveUp))
        {
            velocity.y = speed;
        }
        else if (Input.GetKey(moveDown))
        {
            velocity.y = -speed;
        }
        else
        {
            velocity.y = 0.0f;
        }



        if (Input.GetKey(moveRight))
        {
            velocity.x = speed;
        }
        else if (Input.GetKey(moveLeft))
        {
            velocity.x = -speed;
        }
        else
        {
            velocity.x = 0.0f;
        }

        if (currentTagCooldown > 0)
        {
            currentTagCooldown--;
        }

        // Key velocity is added to the current velocity and then damped, so movement keeps some
        // momentum instead of stopping at once.
        rb2d.velocity += velocity;
        rb2d.velocity *= dampenening;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        if (!IsEnabled) {
            return; 
        }
        // When the other player runs this too, both flip their status and pass the tag across; the
        // cooldown, 100 frames by default, blocks further flips while they are still touching.
        if (collision.gameObject.CompareTag("Player") && currentTagCooldown < 1)
        {
            audioSource_tag.PlayOneShot(audioSource_tag.clip, volume_tag);
            IsIt = !IsIt; //did collide swap tagged status
            currentTagCooldown = tagCooldown;
            if (IsIt)
            {
                spriteRenderer.sprite = isTagged;

            }
            else
            {
                spriteRenderer.sprite = notTagged;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D collision)
    {
        if (!IsEnabled)
        {
            return;
        }
        //victory condition
        if (collision.gameObject.CompareTag("Point") && IsIt)
        {
            // Only a tagged player collects, and pointsRemaining drops whichever side picks the
            // point up.
            Destroy(collision.gameObject);
            pointsRemaining--;
            if (isAlien)
            {
                audioSource_astro_point.PlayOneShot(audioSource_astro_point.clip, volume_astro_point);
                alienPointsCollected += 1;
                alienScoreText.SetText("{0}/30", alienPointsCollected);
                // The 30th point ends the round.
                if (alienPointsCollected > 29)
                {
                    alienScore++;
                    scoreManager.SendMessage("AlienWon");
                    IsEnabled = false;

                }
            }
            else
            {
                audioSource_alien_point.PlayOneShot(audioSource_alien_point.clip, volume_alien_point);
                astroPointsCollected += 1;
                // The other side wins once the points left cannot lift the alien to 30, e.g. with
                // the alien at 10 it needs 20, so the win comes when pointsRemaining falls to 19.
                if (30 - alienPointsCollected > pointsRemaining)
                {
                    astroScore++;
                    scoreManager.SendMessage("AstroWon");
                    IsEnabled = false; //stop player 2 controls
                }
            }
            // The second figure is pointsRemaining minus 30 minus the alien's points, e.g. 40 left
            // with the alien at 5 shows 5; it updates on pickups by either side.
            astroScoreText.SetText("{0}/{1}", astroPointsCollected, pointsRemaining - 30 - alienPointsCollected);


        }

    }
}
