using System.IO;
using UnityEngine;

public class LocalizationManager : MonoBehaviour
{
    public static LocalizationManager instance;

    [Header("General")]
    [SerializeField] string fileName = "localization.json";
    [SerializeField] string missingTextString = "Текст не найден";

    LocalizationData localizationData;
    bool isReady = false;

    private void Awake()
    {
        // One manager is kept across scenes; a second one is removed.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    private void Start()
    {
        // The language is the saved one, so DataController has loaded it in its Awake.
        LoadLocalizedText(DataController.instance.data.lang);
    }

    public void LoadLocalizedText(string lang)
    {
        string path = Path.Combine(Application.streamingAssetsPath, lang + fileName);
        localizationData = JsonUtility.FromJson<LocalizationData>(File.ReadAllText(path));
        isReady = true;
        print("Localization loaded: " + localizationData.items.Length + " items");
    }

    public bool GetIsReady()
    {
        return isReady;
    }

    // Items is a plain array, so a key may stand several times: index picks among them.
    public string GetLocalizedValue(string key, int index)
    {
        int found = 0;
        foreach (LocalizationItem item in localizationData.items)
        {
            if (item.key == key)
            {
                if (found == index)
                {
                    return item.value;
                }
                found++;
            }
        }
        return missingTextString;
    }
}
