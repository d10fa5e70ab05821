/*
 * Keeps its object alive across scene loads with DontDestroyOnLoad.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    void Awake()
    {
        DontDestroyOnLoad(gameObject);
    }
}
