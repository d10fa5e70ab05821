/*
 * A MonoBehaviour with empty Start and Update, so attaching it adds no behaviour.
 */
using UnityEngine;
using UnityEngine.UI;

public class DrawMessage : MonoBehaviour
{
    void Start()
    {
        
    }

    void Update()
    {
        
    }
}
