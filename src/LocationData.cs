/*
 * Serializable location record whose four ways and two flags are stored as ints.
 */
using UnityEngine;

[System.Serializable]
public class LocationData
{
    [Header("Ways")]
    public int north;
    public int east;
    public int south;
    public int west;

    [Header("Location")]
    public int isPeacefull;
    public int isEmpty;
}
