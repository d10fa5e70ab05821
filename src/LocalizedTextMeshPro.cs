/*
 * Sets this object's TextMeshPro text to the localized value for key and index.
 */
using UnityEngine.UI;
using TMPro;
using UnityEngine;

public class LocalizedTextMeshPro : MonoBehaviour
{

    private Text text;
    public string key;

    public int index;

    void Start()
    {
        // Skipped when localization isn't ready yet; SetText must then be called later.
        if (LocalizationManager.instance && LocalizationManager.instance.GetIsReady())
        {
            SetText();
        }
    }

    public void SetText()
    {
        GetComponent<TextMeshProUGUI>().text = LocalizationManager.instance.GetLocalizedValue(key, index);
    }
}
