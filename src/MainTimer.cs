/*
 * Drains a sanity bar over time. When it empties, the game ends as a loss: the result is recorded
 * through PlayerInteract and the end scene at index 2 is loaded.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainTimer : MonoBehaviour
{
    public Text timer;
    public float countdown;
    public GameObject sanity;
    public Image sanityImage;
    public PlayerInteract pInteract;

    private void Awake()
    {
        sanity = gameObject.transform.GetChild(0).GetChild(0).GetChild(0).gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        if(countdown >= 0.0f && pInteract.isGameOverW == false && pInteract.isGameOverL == false)
        {
            // The countdown drops by a fixed step each frame. From 1.0 it takes 10,000 frames to
            // reach zero, and the bar turns red once it falls to 0.3.
            countdown -= 0.0001f;
            SetSize(countdown);

            if(countdown <= 0.3f)
            {
                sanityImage.color = Color.red;
            }
        }

        // This check sits outside the guard above, so it runs every frame the countdown is at or
        // below zero, whatever the game-over flags say.
        if(countdown <= 0.0f)
        {
            pInteract.isGameOverL = true;
            pInteract.onGameOver(false);
            SceneManager.LoadScene(2);
        }
        
    }

    public void SetSize(float sizeNormalized)
    {
        sanity.transform.localScale = new Vector3(sizeNormalized, 1.0f);
    }
}
