/*
 * Declares enums for animation wrap modes and for static, normal or flickering lamps.
 */
using UnityEngine;

public enum wrapModes
{
    Default,
    Once,
    Loop,
    PingPong,
    ClampForever
}
public enum m_lampType
{
    Static,
    Normal,
    Flickering
}
