using SdlDotNet;

namespace BlindShark
{
    /// <summary>
    /// A singleton class used to manage the game's screen
    /// </summary>
    public sealed class ScreenManager
    {
        //display info
        private Surface screen;
        private int width;
        private int height;
        private bool bInitialized;

        //the singleton variable
        private static ScreenManager instance = new ScreenManager();

        /// <summary>
        /// Resolution has been selected ?
        /// </summary>
        public static void Initialized()
        {
            instance.Init();
        }

        //accessors
        public static int Width
        {
            get { return instance.width; }
            set 
            {
                // Ignored once the window is open. The size can only change before Initialized.
                if(!instance.bInitialized) 
                    instance.width = value; 
            }
        }

        public static int Height
        {
            get { return instance.height; }
            set 
            {
                 if(!instance.bInitialized) 
                     instance.height = value; 
            }
        }

        public static Surface MainScreen
        {
            get { return instance.screen;}
        }

        //constructor
        private ScreenManager()
        {
            // Default window size, used unless Width or Height is set first.
            width = 800;
            height = 600;
            bInitialized = false;
        }

        //real method to initialize the game
        //hides the default constructor
        private void Init()
        {
            if (!bInitialized)
            {
                // Opens the window only once. MainScreen is null until this runs.
                screen = Video.SetVideoModeWindow(width, height);
                bInitialized = true;
            }
        }
    }
}
