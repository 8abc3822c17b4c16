using SdlDotNet;

namespace BlindShark.GameElements
{
    /// <summary>
    /// A player taking part in the game
    /// </summary>
    public class Player
    {
        //the player's information
        private Profile profile;
        private PlayerState state;
        private int score;
        /// <summary>
        /// Until BuzzerKey is set, this holds the default Key value.
        /// </summary>
        private Key key;

        /// <summary>
        /// Constructor loading the player's profile
        /// </summary>
        /// <param name="filename">the profile file, in the profiles folder</param>
        public Player(string filename)
        {
            // The path is relative to the working directory. A profile that fails to read still
            // yields a Player, with null name or avatar.
            profile=new Profile("profiles\\"+filename);
            // Every new player starts active with a score of zero.
            state=PlayerState.inGame;
            score=0;
        }

        //accessors
        public string Name
        {
            get { return profile.Name; }
        }

        public string Description
        {
            get { return profile.Description; }
        }

        public string Avatar
        {
            get { return profile.PictureFile; }
        }

        public PlayerState State
        {
            get { return state; }
            set { state=value; }
        }

        public int Score
        {
            get { return score; }
            set { score=value; }
        }

        public Key BuzzerKey
        {
            get { return key; }
            set { key=value; }
        }
    }
}
