// Stand-in for SdlDotNet over SDL 1.2: opens the game's window.
using System;
using Tao.Sdl;

namespace SdlDotNet
{
    /// <summary>
    /// SDL's video
    /// </summary>
    public static class Video
    {
        /// <summary>
        /// Opens a window of that size and returns its surface
        /// </summary>
        public static Surface SetVideoModeWindow(int width, int height)
        {
            if (Sdl.SDL_InitSubSystem(Sdl.SDL_INIT_VIDEO) != 0)
                throw new InvalidOperationException(Sdl.SDL_GetError());
            IntPtr screen = Sdl.SDL_SetVideoMode(width, height, 32, Sdl.SDL_SWSURFACE);
            // The answer screen needs the character each key types.
            Sdl.SDL_EnableUNICODE(1);
            return new Surface(screen, false);
        }
    }
}
