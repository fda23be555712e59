/*
 * Shows the win or loss panel on the end screen, chosen from the preference that
 * PlayerInteract.onGameOver writes. Restart reloads scene 0.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameOver : MonoBehaviour
{
    public Button restartButton;
    public GameObject win;
    public GameObject gameOver;

    private void Awake()
    {
        win.SetActive(false);
        gameOver.SetActive(false);
    }

    private void Start()
    {
        restartButton.onClick.AddListener(ChangeScene);
    }

    private void Update()
    {
        // This is checked every frame: 1 shows the win panel and 0 shows the loss panel. GetInt
        // returns 0 for a missing key, so no recorded result shows the loss panel.
        if (PlayerPrefs.GetInt("GameOverStatus") == 1)
        {
            win.SetActive(true);
        }
        else if (PlayerPrefs.GetInt("GameOverStatus") == 0)
        {
            gameOver.SetActive(true);
        }
    }

    private void ChangeScene()
    {
        SceneManager.LoadScene(0);
    }
}
