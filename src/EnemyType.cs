/*
 * Enumerates the three enemy kinds: melee, shooter and mage.
 */
using UnityEngine;

public enum EnemyType
{
    Melee,
    Shooter,
    Mage
}
