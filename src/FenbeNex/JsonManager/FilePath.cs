/*
 * Serializable enum naming three storage locations: game data, game saves and documents.
 */
using System;
using UnityEngine;
using System.Security;
using Newtonsoft.Json;

namespace FenbeNex.JsonManager {
    [Serializable]
    public enum FilePath { GameDataPath, GameSavesPath, DocumentsPath }
}
