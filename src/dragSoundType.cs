/*
 * Serializable enum choosing default or once drag sound behavior.
 */
using System;
using UnityEngine;
[Serializable]
public enum dragSoundType
{
    Default,
    Once
}
