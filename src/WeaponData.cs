/*
 * Serializable settings for one weapon level; weaponType indexes shoot sounds, reserve ammo and
 * reload times, and currentAmmo changes during play.
 */
using UnityEngine;


[System.Serializable]
public class WeaponData
{
    [Header("General")]
    public int weaponType;

    [Header("GFX")]
    public Sprite gfx;
    public Vector3 firePointPosition;

    [Header("Stats")]
    public int damage;
    public int currentAmmo;
    public int maxAmmo;
    public float attackRate;
    public float bulletSpeed;
    public float rotationSpeed;
}
