// Namespaces of third-party assets that the game's files name in a using but call nothing from.
namespace BNG { }
namespace DarkTonic.MasterAudio { }
namespace DG.Tweening { }
namespace CreativeSpore.SuperTilemapEditor { }
