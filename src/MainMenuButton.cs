/*
 * Menu button that spawns the music player prefab only when no clone exists. On click it loads the
 * Game scene if named ButtonStart, and otherwise quits.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainMenuButton : MonoBehaviour
{
    public GameObject player;


    private void Awake()
    {
        if(GameObject.Find("MusicPlayer(Clone)") == null && player != null)
        {
            Instantiate(player);
        }
    }

    private void OnMouseDown()
    {
        if(name == "ButtonStart")
        {
            SceneManager.LoadScene("Game");
        }
        else
        {
            Application.Quit();
        }
    }
}
