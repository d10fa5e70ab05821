/*
 * Fades a black Image from opaque to clear over about one second (alpha 0.75 after 0.25 s), then
 * destroys its own GameObject.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShadowAlpha : MonoBehaviour
{
    public float time;
    public bool status;
    public Image self;
    
    void Awake()
    {
        status = true;
        self.color = new Color(0,0,0,1f);
    }

    void Update()
    {
        if (time < 1 && status)
        {
            time += Time.deltaTime;
            self.color = new Color(0,0,0,1 - time);
        }
        else
        {
            status = false;
            Destroy(this.gameObject);
        }
    }
}
