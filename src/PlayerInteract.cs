/*
 * Holds the player's interaction state and drives the game loop. The player takes equipment to
 * gain negative thoughts, holds E at a machine until ActionTimer turns them positive, then serves
 * them to damage the enemy. collisionObject is the most recently touched interactable; the contact
 * callbacks set it and Update reads it when E is pressed. The public flags are shared: ActionTimer
 * reads isCounting and hasNegativeThoughts, MainTimer and playerMovement stop on the game-over
 * flags, and playerMovement also reads canClimb and collisionObject.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class PlayerInteract : MonoBehaviour
{
    public bool canClimb;
    /// <summary>
    /// This amount is taken off enemy health per serve. With health starting at 1.0, five serves
    /// bring it to about zero.
    /// </summary>
    private float damage;
    public GameObject collisionObject;

    public GameObject negativeThoughts;
    public GameObject positiveThoughts;

    public Items items;
    public Enemy enemy;

    public bool isCounting;
    public bool hasNegativeThoughts;
    public bool hasPositiveThoughts;
    public bool isGameOverW;
    public bool isGameOverL;

    void Awake()
    {
        damage = 0.2f;
        canClimb = false;

        isCounting = false;
        hasNegativeThoughts = false;
        hasPositiveThoughts = false;
        
        // Both thought bubbles start hidden. Update shows the negative one at pickup, and
        // ActionTimer swaps in the positive one.
        negativeThoughts.SetActive(false);
        positiveThoughts.SetActive(false);

        isGameOverW = false;
        isGameOverL = false;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Ladder")
        {
            collisionObject = collision.gameObject;
            canClimb = true;
        }

        if(collision.gameObject.tag == "Machine")
        {
            collisionObject = collision.gameObject;
        }

        if(collision.gameObject.tag == "Equipment")
        {
            // Sets canGet directly, without the availableCount check that Items applies in its own
            // trigger.
            items.canGet = true;
            collisionObject = collision.gameObject;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Ladder")
        {
            canClimb = false;
            // Re-enables the ladder's first child that climbing hid. ladderChildActive reads
            // collisionObject, which a serve point or equipment touched on the ladder may have
            // replaced or cleared, so it is pointed back at the ladder being left first.
            collisionObject = collision.gameObject;
            ladderChildActive(true);
            collisionObject = null;
        }
        
        if(collision.gameObject.tag == "Machine")
        {
            // As for the ladder: hide the timer of the machine being left, not of a later contact.
            collisionObject = collision.gameObject;
            machineTimerActive(false);
            collisionObject = null;
            isCounting = false;
        }

        if(collision.gameObject.tag == "Equipment")
        {
            items.canGet = false;
            collisionObject = null;
        }
    }

    /// <summary>
    /// Serve points are reached through collision callbacks rather than trigger callbacks.
    /// </summary>
    private void OnCollisionEnter2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Serve")
        {
            collisionObject = collision.gameObject;
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if(collision.gameObject.tag == "Serve")
        {
            collisionObject = null;
        }
    }


    /// <summary>
    /// Both helpers act on collisionObject's children and need it to be non-null. The ladder
    /// toggles its first child; the machine toggles its timer at the first child's first child.
    /// </summary>
    public void ladderChildActive(bool active)
    {
        collisionObject.transform.GetChild(0).gameObject.SetActive(active);
    }

    public void machineTimerActive(bool active)
    {
        collisionObject.transform.GetChild(0).GetChild(0).gameObject.SetActive(active);
    }

    /// <summary>
    /// Writes 1 for a win and 0 for a loss. GameOver reads this key in the end scene.
    /// </summary>
    public void onGameOver(bool isWin)
    {
        if(isWin == true)
        {
            PlayerPrefs.SetInt("GameOverStatus", 1);
        }
        else if (isWin == false)
        {
            PlayerPrefs.SetInt("GameOverStatus", 0);
        }
        
    }

    // Update is called once per frame
    void Update()
    {
        // Each E press acts only on the current contact, and its tag picks the step.
        if(Input.GetKeyDown(KeyCode.E) && collisionObject != null)
        {
            if(collisionObject.tag == "Machine" && hasNegativeThoughts == true)
            {
                // availableCount goes up at the machine and down at pickup and at serve.
                items.availableCount++;
                isCounting = true;
                machineTimerActive(true);
               
            }

            if(collisionObject.tag == "Equipment" && items.canGet == true)
            {
                hasNegativeThoughts = true;
                items.availableCount--;
                negativeThoughts.SetActive(true);
            }

            if(collisionObject.tag == "Serve" && hasPositiveThoughts == true)
            {
                hasPositiveThoughts = false;
                items.availableCount--;
                enemy.TakeDamage(damage);
                // The tolerance covers float rounding: 1.0 minus five steps of 0.2 can land
                // slightly above zero.
                if(enemy.currentHealth <= 0.01f)
                {
                    isGameOverW = true;
                    onGameOver(true);
                    SceneManager.LoadScene(2);
                }
                positiveThoughts.SetActive(false);
            }
        }

        // Releasing E at a machine stops counting and hides its timer, so E must be held until the
        // bar fills.
        if(Input.GetKeyUp(KeyCode.E) && collisionObject != null)
        {
            if (collisionObject.tag == "Machine")
            {
                isCounting = false;
                machineTimerActive(false);
            }
        }
        
    }
}
