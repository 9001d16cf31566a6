/*
 * Controls one player from its configured keys. Four movement flags, which path and wall triggers
 * and the PlayerCollider children open and close, decide which directions Update may move in. The
 * sprite follows the direction moved, except while the cooldown sprite is shown. A spikeball hit
 * kills the player: it scores the others through GameManager, stops the player and plays the death
 * animation. A wave shows the first child for a set duration and is followed by a cooldown before
 * the next one.
 */
using UnityEngine;
using UnityEngine.UI;

public class Players : MonoBehaviour
{
    /// <summary>
    /// Units per second. Freeze and GameManager write 0 to halt the player and 25 to let it move
    /// again.
    /// </summary>
    public float speed;
    public float expansiveWaveDuration;
    public float expansiveWaveCooldown;
    public KeyCode left;
    public KeyCode right;
    public KeyCode up;
    public KeyCode down;
    public KeyCode wave;
    public Sprite idleSprite;
    public Sprite movingLeft;
    public Sprite movingRight;
    public Sprite movingUp;
    public Sprite movingDown;
    public Sprite cooldownSprite;
    /// <summary>
    /// False from the start of a wave until its cooldown ends.
    /// </summary>
    private bool canExpansiveWave;
    private SpriteRenderer mySpriteRendererComponent;
    /// <summary>
    /// GameManager reads this to count survivors. It is cleared on a spikeball hit.
    /// </summary>
    public bool isAlive;
    public Image myDisplay;

    /// <summary>
    /// Set by the triggers here and by PlayerCollider children. All four start false, so the player
    /// can move only after entering a path trigger.
    /// </summary>
    public bool canMoveLeft { get; set; }
    public bool canMoveRight { get; set; }
    public bool canMoveUp { get; set; }
    public bool canMoveDown { get; set; }

    // Start is called before the first frame update
    void Start()
    {
        mySpriteRendererComponent = GetComponent<SpriteRenderer>();
        canExpansiveWave = true;
        isAlive = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (isAlive)
        {
            // Only one direction moves per frame, checked in the order left, right, up, down.
            if (canMoveLeft && Input.GetKey(left))
            {
                Move(-1, 0);

                // The cooldown sprite stays until enableExpansiveWave swaps it back, so moving
                // does not hide the cooldown.
                if (mySpriteRendererComponent.sprite != cooldownSprite)
                {
                    mySpriteRendererComponent.sprite = movingLeft;
                }
            }
            else if (canMoveRight && Input.GetKey(right))
            {
                Move(1, 0);

                if (mySpriteRendererComponent.sprite != cooldownSprite)
                {
                    mySpriteRendererComponent.sprite = movingRight;
                }
            }
            else if (canMoveUp && Input.GetKey(up))
            {
                Move(0, 1);

                if (mySpriteRendererComponent.sprite != cooldownSprite)
                {
                    mySpriteRendererComponent.sprite = movingUp;
                }
            }
            else if (canMoveDown && Input.GetKey(down))
            {
                Move(0, -1);

                if (mySpriteRendererComponent.sprite != cooldownSprite)
                {
                    mySpriteRendererComponent.sprite = movingDown;
                }
            }
            else
            {
                if (mySpriteRendererComponent.sprite != cooldownSprite)
                {
                    mySpriteRendererComponent.sprite = idleSprite;
                }
            }

            if (Input.GetKeyDown(wave))
            {
                if (canExpansiveWave)
                {
                    ExpansiveWave(expansiveWaveDuration);
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D obj)
    {
        // Wave triggers change nothing here.
        if (obj.gameObject.tag != "wave")
        {
            // Entering a path opens both directions on its axis. Entering a wall closes one
            // direction.
            if (obj.CompareTag("HorizontalPath"))
            {
                canMoveLeft = true;
                canMoveRight = true;
            }

            else if (obj.CompareTag("VerticalPath"))
            {
                canMoveDown = true;
                canMoveUp = true;
            }

            else if (obj.CompareTag("leftWall"))
            {
                canMoveLeft = false;
            }

            else if (obj.CompareTag("rightWall"))
            {
                canMoveRight = false;
            }

            else if (obj.CompareTag("upWall"))
            {
                canMoveUp = false;
            }

            else if (obj.CompareTag("downWall"))
            {
                canMoveDown = false;
            }

            else if (obj.CompareTag("Spikeball"))
            {
                transform.GetChild(5).gameObject.SetActive(false);
                // Passing the name lets UpdateScores leave this player out, and each other player
                // still alive gains a point.
                GameManager.myGameManager.UpdateScores(this.gameObject.name);
                speed = 0;
                GetComponent<CircleCollider2D>().enabled = false;
                GetComponent<Animator>().enabled = true;
                GetComponent<Animator>().SetBool("isDead", true);
                isAlive = false;
                myDisplay.gameObject.SetActive(false);
            }
        }
    }

    void OnTriggerExit2D(Collider2D obj)
    {
        if (obj.gameObject.tag != "wave")
        {
            // Leaving a path closes both directions on its axis, even one that a wall trigger or
            // PlayerCollider had set.
            if (obj.gameObject.tag == "HorizontalPath")
            {
                canMoveRight = false;
                canMoveLeft = false;
            }

            else if (obj.gameObject.tag == "VerticalPath")
            {
                canMoveDown = false;
                canMoveUp = false;
            }

            else if (obj.CompareTag("leftWall"))
            {
                canMoveLeft = true;
            }

            else if (obj.CompareTag("rightWall"))
            {
                canMoveRight = true;
            }

            else if (obj.CompareTag("upWall"))
            {
                canMoveUp = true;
            }

            else if (obj.CompareTag("downWall"))
            {
                canMoveDown = true;
            }
        }
    }

    void Move(float x, float y)
    {
        // For example, at speed 25 a 0.02 second frame moves the player 0.5 units.
        transform.Translate(new Vector3(x, y, 0f)* speed * Time.deltaTime);
    }

    /// <summary>
    /// Public so that items can trigger a wave of any length. The wave child stays active for the
    /// given duration, and the cooldown starts only after it ends; a wave still pending is replaced.
    /// </summary>
    public void ExpansiveWave(float duration)
    {
        CancelInvoke("ChildDeactivate");
        CancelInvoke("enableExpansiveWave");
        canExpansiveWave = false;
        GetComponent<Animator>().enabled = true;
        transform.GetChild(0).gameObject.SetActive(true);

        Invoke("ChildDeactivate", duration);
    }

    void ChildDeactivate()
    {
        // A dead player's Animator keeps playing the death.
        GetComponent<Animator>().enabled = !isAlive;
        transform.GetChild(0).gameObject.SetActive(false);
        mySpriteRendererComponent.sprite = cooldownSprite;

        Invoke("enableExpansiveWave", expansiveWaveCooldown);
    }

    void enableExpansiveWave()
    {
        // Ends the cooldown, and restoring the idle sprite lets Update change the sprite again.
        canExpansiveWave = true;
        mySpriteRendererComponent.sprite = idleSprite;
    }
}
