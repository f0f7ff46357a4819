/*
 * Serializable container holding the list of localization items.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

[System.Serializable]
public class LocalizationData {
    public List<LocalizationItem> items;
}
