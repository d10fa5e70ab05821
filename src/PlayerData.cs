/*
 * Serializable snapshot of player progress, weapons, map counters and settings; the Header
 * attributes only group fields in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class PlayerData
{
    [Header("General")]
    public int money;
    
    [Header("Player")]
    public int armorLevel;
    public int currentHealth;
    public int maxHealth;
    public int currentHealthPotion;

    [Header("Player Weapon")]
    public bool hasPistol;
    public bool hasMachineGun;
    public bool hasShotGun;
    public bool hasRifle;

    public int pistolLevel;
    public int machineGunLevel;
    public int shotGunLevel;
    public int rifleLevel;

    public int[] ammunition;

    [Header("Map")]
    public int mapLengthCurrent;
    public int currentMovesToTrader;
    public int currentMovesToNextDifficultLvl;

    [Header("Settings (Screen)")]
    public int resolutionHeight;
    public int resolutionWidth;
    public int quality;
    public bool fullscreen;

    [Header("Settings (Volume)")]
    public float volumeSound;
    public float volumeMusic;

    [Header("Settings (Language)")]
    public string lang = "Rus/"; // Variables for the language of the game
    public void SetDefaultValues()
    {
        money = 0;
        armorLevel = 0;
        currentHealth = 100;
        maxHealth = 100;
        currentHealthPotion = 0;

        hasPistol = true;
        hasMachineGun = false;
        hasShotGun = false;
        hasRifle = false;

        pistolLevel = 0;
        // Weapons not owned start at level -1 alongside their false ownership flag, while the
        // owned pistol starts at 0.
        machineGunLevel = -1;
        shotGunLevel = -1;
        rifleLevel = -1;

        // Four ammunition slots, only the first starting with rounds.
        ammunition = new int[] { 48, 0, 0, 0 };
        mapLengthCurrent = 0;
        currentMovesToTrader = 0;
        currentMovesToNextDifficultLvl = 0;

        // Resolution defaults to the screen's current resolution at the moment defaults are set,
        // not a fixed value.
        resolutionHeight = Screen.currentResolution.height;
        resolutionWidth = Screen.currentResolution.width;
        quality = 4;
        fullscreen = true;

        volumeSound = -10;
        volumeMusic = -10;

        lang = "Rus/";
    }
}
