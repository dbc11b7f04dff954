/*
 * Holds the player's health, which starts at 5, along with its soul counts. Health is drawn as up
 * to five heart objects. Each entry into a trigger tagged MobHit costs one point and tints the
 * sprite red for 0.25 seconds. Once health reaches zero, the hit box and movement are disabled and
 * the sprite fades out. MobHealth5 adds one point of health when a mob dies.
 */
using UnityEngine;

public class CharacterStats : MonoBehaviour
{
    public int CharHealth;

    public int fireSouls;
    public int airSouls;
    public int waterSouls;
    public int earthSouls;
    public int darkSouls;

    public GameObject[] Hearts;
    public SpriteRenderer spriteRenderer;
    bool isHit = false;
    float timer = 0;
    bool isDead = false;

    Movement3 moveScript;

    GameObject playerCollider;

    // Use this for initialization
    void Start()
    {
        playerCollider = GameObject.Find("PlayerHitBox");

        moveScript = GetComponent<Movement3>();

        CharHealth = 5;
    }

    // Update is called once per frame
    void Update()
    {
        // Fetched again every frame, so it always uses whichever child sprite renderer is found at
        // that moment, such as after CharacterChange swaps sprite objects.
        spriteRenderer = GetComponentInChildren<SpriteRenderer>();

        if (isHit == true)
        {
            timer += Time.deltaTime;

            if (timer >= 0.25f)
            {
                spriteRenderer.color = new Color(255f, 255f, 255f);
                isHit = false;
                timer = 0;
            }
        }

        #region HealthUI
        ////hearts
        for (int i = 4; i >= 0; i--)
        {
            // With CharHealth 3, hearts 4 and 3 are hidden and 2, 1 and 0 are shown. Health above
            // 5 shows all five hearts, and Hearts must have at least five entries.
            if (CharHealth < (i + 1))
            {
                Hearts[i].SetActive(false);
            }
            else if (CharHealth > i)
            {
                Hearts[i].SetActive(true);
            }
        }
        #endregion

        #region PlayerStats
        // isDead is never cleared, so PlayerDeath runs on every later frame.
        if (CharHealth <= 0)
        {
            isDead = true;
        }

        if (isDead)
        {
            PlayerDeath();
        }
        #endregion
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.tag == "MobHit")
        {
            CharHealth--;

            spriteRenderer.color = new Color(255f, 0f, 0f);
            
            isHit = true;           
        }
    }

    void PlayerDeath()
    {
        playerCollider.SetActive(false);

        // Each frame moves the colour a fraction of the way toward transparent black, scaled by
        // the frame time, which gives a gradual fade.
        spriteRenderer.color = Color.Lerp(spriteRenderer.color, new Color(0f, 0f, 0f, 0f), Time.deltaTime * 1f);

        moveScript.enabled = false;
    }
}
