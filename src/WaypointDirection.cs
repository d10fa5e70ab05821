/*
 * Four compass directions a waypoint leads to, passed to the map's location change.
 */
using UnityEngine;

public enum WaypointDirection
{
    North,
    East,
    South,
    West
}
