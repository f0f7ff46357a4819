/*
 * Serializable enum naming two storage locations: game data and the documents folder.
 */
using System;
using FenbeNex.Cryptography;

namespace FenbeNex.Configuration {
    [Serializable]
    public enum FilePath { GameDataPath, DocumentsPath }
}
