// Stand-in for SdlDotNet over SDL 1.2: raises the game's keyboard events from SDL's event queue.
using System;
using Tao.Sdl;

namespace SdlDotNet
{
    public delegate void KeyboardEventHandler(object sender, KeyboardEventArgs e);

    /// <summary>
    /// A key press, with the character it types (0 for none)
    /// </summary>
    public class KeyboardEventArgs : EventArgs
    {
        private Key key;
        private char unicode;

        public KeyboardEventArgs(Key key, char unicode)
        {
            this.key = key;
            this.unicode = unicode;
        }

        public Key Key
        {
            get { return key; }
        }

        public char Unicode
        {
            get { return unicode; }
        }
    }

    /// <summary>
    /// SDL's events
    /// </summary>
    public static class Events
    {
        public static event KeyboardEventHandler KeyboardDown;

        /// <summary>
        /// Reads all waiting events and raises KeyboardDown for each key press
        /// </summary>
        public static void Poll()
        {
            Sdl.SDL_Event e;
            while (Sdl.SDL_PollEvent(out e) != 0)
            {
                KeyboardEventHandler handler = KeyboardDown;
                if (e.type == Sdl.SDL_KEYDOWN && handler != null)
                    handler(null, new KeyboardEventArgs((Key)e.key.keysym.sym, (char)e.key.keysym.unicode));
            }
        }
    }
}
