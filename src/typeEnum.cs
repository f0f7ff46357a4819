/*
 * Enumerates item categories: normal, heal, item parts, weapons, bullets, light.
 */
using UnityEngine;

public enum typeEnum
{
    Normal,
    Heal,
    ItemPart,
    Weapon,
    Bullets,
    Light

}
