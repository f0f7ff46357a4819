/*
 * Enumerates weapon fire modes: none, semi, auto, burst and shotgun.
 */
using CreativeSpore.SuperTilemapEditor;
using UnityEngine;
using UnityEngine.UI;

public enum fireMode
{ 
    None,
	Semi,
	Auto,
	Burst,
	Shotgun
}
