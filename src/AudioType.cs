/*
 * Serializable enum with two audio play modes, Once and Switch.
 */
using UnityEngine;
using DarkTonic.MasterAudio;
[System.Serializable]
public enum AudioType
{
    Once,
    Switch
}
