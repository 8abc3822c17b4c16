// Stand-in for SdlDotNet over SDL 1.2: a TrueType font through SDL_ttf.
using System;
using System.Collections.Generic;
using System.Drawing;
using Tao.Sdl;

namespace SdlDotNet
{
    /// <summary>
    /// A font file at one size
    /// </summary>
    public class Font
    {
        //each file and size is opened once, however many Font objects ask for it
        private static Dictionary<string, IntPtr> opened = new Dictionary<string, IntPtr>();

        private IntPtr handle;

        public Font(string file, int size)
        {
            string name = file + ":" + size;
            if (!opened.TryGetValue(name, out handle))
            {
                if (SdlTtf.TTF_WasInit() == 0)
                    SdlTtf.TTF_Init();
                handle = SdlTtf.TTF_OpenFont(file, size);
                if (handle == IntPtr.Zero)
                    throw new InvalidOperationException(Sdl.SDL_GetError());
                opened.Add(name, handle);
            }
        }

        /// <summary>
        /// The text, in UTF-8, drawn in that colour on a transparent surface
        /// </summary>
        public Surface Render(string text, Color color)
        {
            return new Surface(SdlTtf.TTF_RenderUTF8_Blended(handle, text,
                new Sdl.SDL_Color(color.R, color.G, color.B)), true);
        }
    }
}
