/*
 * Toggles a pause overlay with the Cancel button: pausing shows the menu and sets Time.timeScale
 * to 0, and resuming hides it and restores 1. The public static isPaused flag holds the state for
 * any script. Leaving for the menu or restarting calls Resume first.
 */
using UnityEngine;
using UnityEngine.SceneManagement;


public class PauseMenu : MonoBehaviour
{
    /// <summary>
    /// Static, so it keeps its value across scene loads; Resume resets it.
    /// </summary>
    public static bool isPaused = false;

    [Header("System")]
    public GameObject pauseMenuUI;
    

    void Update()
    {
        if (Input.GetButtonDown("Cancel"))
        {
            if (isPaused)
            {
                Resume();
            }
            else 
            {
                Pause();
            }

        }
    }
    public void Resume()
    {
        Debug.Log("Resume");
        pauseMenuUI.SetActive(false);
        Time.timeScale = 1f;
        isPaused = false;
    }

    public void Pause()
    {
        Debug.Log("Pause");
        pauseMenuUI.SetActive(true);
        Time.timeScale = 0f;
        isPaused = true; 
    }

    public void LoadMenu()
    {
        Resume();
        SceneManager.LoadScene("menu");
    }

    public void QuitGame()
    {
        Debug.Log("Quitting game...");
        Application.Quit();
    }

    public void Restart()
    {
        // Resume first, as LoadMenu does, so the restarted game does not stand still.
        Resume();
        SceneManager.LoadScene("game");
    }
}
