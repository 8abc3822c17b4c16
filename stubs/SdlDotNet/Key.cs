// Stand-in for SdlDotNet over SDL 1.2: the keys the game names, with SDL's key codes.
namespace SdlDotNet
{
    /// <summary>
    /// A key of the keyboard; any other SDL key code casts to it too
    /// </summary>
    public enum Key
    {
        Backspace = 8,
        Return = 13,
        B = 98,
        C = 99,
        N = 110,
        Q = 113,
        V = 118
    }
}
