/*
 * Declares enums for a sound mode and for interact, grab or examine sprite kinds.
 */
using UnityEngine;

public enum SoundMode
{
    Default,
    Once
}
public enum spriteType
{
    Interact,
    Grab,
    Examine
}
