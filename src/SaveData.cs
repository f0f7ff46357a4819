/*
 * Serializable player position, rotation and two integer lists: inventory and keys.
 */
using System.Collections.Generic;
using UnityEngine;


[System.Serializable]
public class SaveData
{
	public Vector3 position;
	public Quaternion rotation;

	public List<int> inventory;

    public List<int> Key;
}
