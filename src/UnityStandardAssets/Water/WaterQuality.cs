/*
 * Enumerates water rendering quality levels, Low 0 through High 2.
 */
using UnityEngine;
namespace UnityStandardAssets.Water {
    public enum WaterQuality {
        High = 2,
        Medium = 1,
        Low = 0
    }
}
