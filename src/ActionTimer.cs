/*
 * Fills a progress bar while the player holds E at a machine. When the bar is full, it turns the
 * player's negative thoughts into positive ones. It is driven only by PlayerInteract flags:
 * isCounting and hasNegativeThoughts keep it running. Any frame that fails the check resets the
 * timer, clears isCounting and hides timerHandler.
 */
using UnityEngine;

public class ActionTimer : MonoBehaviour
{
    [SerializeField] private GameObject timerBar;
    public GameObject timerHandler;
    public PlayerInteract pInteract;

    public float maxTime;
    public float minTime;

    private float timer;

    private void Awake()
    {
        // The bar is the first child of this object's first child, and its X scale shows the
        // progress.
        timerBar = gameObject.transform.GetChild(0).GetChild(0).gameObject;
        timer = minTime;

        timerHandler.SetActive(false);
    }

    public void SetSize(float sizeNormalized)
    {
        timerBar.transform.localScale = new Vector3(sizeNormalized, 1.0f);
    }

    // Update is called once per frame
    void Update()
    {
        if(timer <= maxTime && timerHandler && pInteract.isCounting && pInteract.hasNegativeThoughts)
        {
            // The timer grows by a fixed step each frame, not scaled by frame time. With minTime 0
            // and maxTime 1, the bar fills in about 100 frames.
            timer += 0.01f;
            SetSize(timer);
             if(timer >= maxTime)
            {
                Debug.Log("Item Process Succesful");
                // Clearing hasNegativeThoughts makes the next frame take the reset branch.
                pInteract.hasNegativeThoughts = false;
                pInteract.hasPositiveThoughts = true;
                pInteract.negativeThoughts.SetActive(false);
                pInteract.positiveThoughts.SetActive(true);
                
            }
        }
        else
        {
            timer = minTime;
            pInteract.isCounting = false;
            timerHandler.SetActive(false);
        }
    }
}
