/*
 * Exit marker with direction, open flag and sprites; ChangeGFX picks the sprite by index.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour
{
    [Header("General")]
    public WaypointDirection waypointDirection;
    public bool isOpen;
    public Sprite[] waypointGFX;

    public void ChangeGFX(int value)
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = waypointGFX[value];
    }

}
