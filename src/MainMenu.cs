/*
 * Menu button handlers that reset, load or save the shared DataController instance when one
 * exists, and switch to a named scene or quit the application.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainMenu : MonoBehaviour
{
    public void NewGame()
    {
        if (DataController.instance)
        {
            DataController.instance.Reset();
        }
    }

    public void Continue()
    {
        if (DataController.instance)
        {
            DataController.instance.Load();
        }
    }

    /// <summary>
    /// Loads the scene named by the caller, replacing the current one.
    /// </summary>
    public void PlayGame(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
    }

    public void QuitGame()
    {
        Debug.Log("QUIT!");
        Application.Quit();
    }

    public void ResetData()
    {
        DataController.instance.Reset();
    }

    public void SaveGame()
    {
        if (DataController.instance)
        {
            DataController.instance.Save();
        }
    }
}
