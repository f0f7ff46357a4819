/*
 * Declares the two aiming modes, Simple and Sniper, as an enum.
 */
using UnityEngine;


public enum Aim
{
    Simple,
    Sniper
}
