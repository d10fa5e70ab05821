using System.IO;
using UnityEngine;

public class DataController : MonoBehaviour
{
    public static DataController instance;

    [Header("Data")]
    public PlayerData data;
    [SerializeField] string fileName = "save.json";

    private void Awake()
    {
        // One controller is kept across scenes; a second one is removed.
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            Load();
        }
        else
        {
            Destroy(gameObject);
        }
    }

    string GetPath()
    {
        return Path.Combine(Application.persistentDataPath, fileName);
    }

    public void Load()
    {
        if (File.Exists(GetPath()))
        {
            data = JsonUtility.FromJson<PlayerData>(File.ReadAllText(GetPath()));
        }
        else
        {
            data = new PlayerData();
            data.SetDefaultValues();
        }

        // The values reach the game only when a game scene is loaded.
        if (Game.game)
        {
            Game.game.player.SetLoadedValues(data);
            Game.game.weaponManager.SetLoadedValues(data);
            Game.game.map.SetLoadedValues(data);
        }
    }

    public void Save()
    {
        if (Game.game)
        {
            data = Game.game.player.GetSavedValues(data);
            data = Game.game.weaponManager.GetSavedValues(data);
            data = Game.game.map.GetSavedValues(data);
        }

        WriteFile();
    }

    public void Reset()
    {
        data = new PlayerData();
        data.SetDefaultValues();
        WriteFile();
    }

    void WriteFile()
    {
        Directory.CreateDirectory(Application.persistentDataPath);
        File.WriteAllText(GetPath(), JsonUtility.ToJson(data, true));
        print("Saved to " + GetPath());
    }
}
