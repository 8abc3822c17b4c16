// Stand-in for SdlDotNet over SDL 1.2: an SDL surface, freed by Dispose or once collected.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using Tao.Sdl;

namespace SdlDotNet
{
    /// <summary>
    /// An image in memory, or the window itself
    /// </summary>
    public class Surface : IDisposable
    {
        //surfaces collected since the last Flip, freed there on the game's own thread
        private static List<IntPtr> collected = new List<IntPtr>();
        //the bytes of the surfaces made since the last collection: the collector doesn't see them
        private static long made;

        private IntPtr handle;
        private bool owned;

        /// <summary>
        /// Wraps an SDL surface; an owned one is freed with this object, the window's never
        /// </summary>
        internal Surface(IntPtr handle, bool owned)
        {
            if (handle == IntPtr.Zero)
                throw new InvalidOperationException(Sdl.SDL_GetError());
            this.handle = handle;
            this.owned = owned;
            if (!owned)
                GC.SuppressFinalize(this);
            made += 4L * Width * Height;
            if (made > 64 << 20)
            {
                made = 0;
                GC.Collect();
            }
        }

        public Surface(Size size)
            : this(Sdl.SDL_CreateRGBSurface(Sdl.SDL_SWSURFACE, size.Width, size.Height, 32, 0xFF0000, 0xFF00, 0xFF, 0), true)
        {
        }

        public Surface(string file)
            : this(SdlImage.IMG_Load(file), true)
        {
        }

        ~Surface()
        {
            lock (collected)
                collected.Add(handle);
        }

        public void Dispose()
        {
            if (owned)
            {
                Sdl.SDL_FreeSurface(handle);
                owned = false;
                GC.SuppressFinalize(this);
            }
        }

        //SDL_Surface's fields, read at their offsets: Tao.Sdl's struct doesn't match them on 64 bits
        private IntPtr Format
        {
            get { return Marshal.ReadIntPtr(handle, IntPtr.Size); }
        }

        public int Width
        {
            get { return Marshal.ReadInt32(handle, 2 * IntPtr.Size); }
        }

        public int Height
        {
            get { return Marshal.ReadInt32(handle, 2 * IntPtr.Size + 4); }
        }

        public Size Size
        {
            get { return new Size(Width, Height); }
        }

        public Rectangle Rectangle
        {
            get { return new Rectangle(Point.Empty, Size); }
        }

        private static Sdl.SDL_Rect ToSdl(Rectangle r)
        {
            return new Sdl.SDL_Rect((short)r.X, (short)r.Y, (short)r.Width, (short)r.Height);
        }

        public void Fill(Color color)
        {
            Fill(Rectangle, color);
        }

        public void Fill(Rectangle rectangle, Color color)
        {
            Sdl.SDL_Rect r = ToSdl(rectangle);
            Sdl.SDL_FillRect(handle, ref r, Sdl.SDL_MapRGB(Format, color.R, color.G, color.B));
        }

        public void Blit(Surface source)
        {
            Blit(source, Point.Empty);
        }

        public void Blit(Surface source, Point destination)
        {
            Sdl.SDL_Rect from = ToSdl(source.Rectangle);
            Sdl.SDL_Rect to = ToSdl(new Rectangle(destination, source.Size));
            Sdl.SDL_BlitSurface(source.handle, ref from, handle, ref to);
        }

        /// <summary>
        /// A new surface holding this one scaled to that size
        /// </summary>
        public Surface Stretch(Size size)
        {
            return new Surface(SdlGfx.zoomSurface(handle, (double)size.Width / Width,
                (double)size.Height / Height, SdlGfx.SMOOTHING_ON), true);
        }

        /// <summary>
        /// Shows the window's surface
        /// </summary>
        public void Update()
        {
            Sdl.SDL_UpdateRect(handle, 0, 0, 0, 0);
        }

        public void Flip()
        {
            Sdl.SDL_Flip(handle);
            lock (collected)
            {
                foreach (IntPtr p in collected)
                    Sdl.SDL_FreeSurface(p);
                collected.Clear();
            }
        }
    }
}
