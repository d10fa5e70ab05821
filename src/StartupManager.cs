/*
 * Waits frame by frame until localization reports ready, then three more seconds, then loads the
 * menu scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartupManager : MonoBehaviour
{
    IEnumerator Start()
    {
        while(!LocalizationManager.instance.GetIsReady())
        {
            yield return null;
        }

        yield return new WaitForSeconds(3);

        SceneManager.LoadScene("menu");

    }
}
