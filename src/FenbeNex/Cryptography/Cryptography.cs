// The namespace that FenbeNex.Configuration names in a using; nothing in it is called.
namespace FenbeNex.Cryptography { }
