using System;
using Tao.Sdl;

namespace Gulix.Audio
{
    public delegate void EndMusicEventHandler(object sender, EventArgs e);

    /// <summary>
    /// A static class that plays the music with SDL_mixer
    /// </summary>
    public sealed class AudioEngine
    {
        //raised by Update once the music has played to its end
        public static event EndMusicEventHandler EndMusic;

        private static IntPtr music = IntPtr.Zero;
        //the music was started and its end not yet raised
        private static bool bPlaying;
        private static bool bPaused;

        /// <summary>
        /// Open the audio device
        /// </summary>
        public static void Initialize()
        {
            Sdl.SDL_InitSubSystem(Sdl.SDL_INIT_AUDIO);
            SdlMixer.Mix_OpenAudio(SdlMixer.MIX_DEFAULT_FREQUENCY, (short)SdlMixer.MIX_DEFAULT_FORMAT,
                SdlMixer.MIX_DEFAULT_CHANNELS, 1024);
        }

        /// <summary>
        /// Stop the music and close the device
        /// </summary>
        public static void Deinitialize()
        {
            StopMusic();
            SdlMixer.Mix_CloseAudio();
            Sdl.SDL_QuitSubSystem(Sdl.SDL_INIT_AUDIO);
        }

        private static void StopMusic()
        {
            // Freeing the music halts it.
            if (music != IntPtr.Zero)
                SdlMixer.Mix_FreeMusic(music);
            music = IntPtr.Zero;
            bPlaying = false;
            bPaused = false;
        }

        /// <summary>
        /// Play a file once from its start, in place of any music
        /// </summary>
        public static void PlayMusic(string file)
        {
            PlayMusic(file, false);
        }

        /// <summary>
        /// The same, and paused music starts at the next PauseMusic
        /// </summary>
        public static void PlayMusic(string file, bool paused)
        {
            StopMusic();
            music = SdlMixer.Mix_LoadMUS(file);
            SdlMixer.Mix_PlayMusic(music, 1);
            bPlaying = true;
            if (paused)
                PauseMusic();
        }

        /// <summary>
        /// Pause the playing music, or resume the paused one
        /// </summary>
        public static void PauseMusic()
        {
            if (bPaused)
                SdlMixer.Mix_ResumeMusic();
            else
                SdlMixer.Mix_PauseMusic();
            bPaused = !bPaused;
        }

        public static bool MusicPaused
        {
            get { return bPaused; }
        }

        /// <summary>
        /// Raise EndMusic once the music has played to its end
        /// </summary>
        public static void Update()
        {
            if (bPlaying && !bPaused && SdlMixer.Mix_PlayingMusic() == 0)
            {
                bPlaying = false;
                if (EndMusic != null)
                    EndMusic(null, EventArgs.Empty);
            }
        }
    }
}
