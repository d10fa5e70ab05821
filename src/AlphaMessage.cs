/*
 * Fades a text and an image out by scaling their alpha every frame, then disables both once the
 * alpha field reaches zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class AlphaMessage : MonoBehaviour {

    public float alpha;
    public Text textMessage;
    public Image imageMessage;
    public float textMessageAlpha;
    public float imageMessageAlpha;

    private void Awake()
    {
        textMessageAlpha = 1;
        imageMessageAlpha = 0.5f;
    }

    private void Update()
    {
        if (enabled == true && alpha > 0)
        {
            // The factor compounds each frame: at alpha 50 the text alpha goes 1, 0.5, 0.25, so it
            // fades far faster than alpha's 1.5-per-second drop.
            textMessageAlpha = textMessageAlpha * (alpha / 100);
            imageMessageAlpha = imageMessageAlpha * (alpha / 100);
            alpha -= 1.5f*Time.deltaTime;
            textMessage.color = new Color(1,1,1,textMessageAlpha);
            imageMessage.color = new Color(0.726f, 0.209f, 0.209f, imageMessageAlpha);
        }
        else
        {
            textMessage.enabled = false;
            imageMessage.enabled = false;
        }
        
    }




}
