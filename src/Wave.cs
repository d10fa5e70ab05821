/*
 * Serializable wave settings: a reward plus arrays of enemy prefabs, spawn rates and spawn counts.
 */
using UnityEngine;

[System.Serializable]
public class Wave
{
    public int reward;

    [Space]

    public GameObject[] enemy;
    public float[] spawnRates;
    public int[] spawnCount;
}
