/*
 * The main playing state draws the background and one sprite per player, plays the current track,
 * and turns buzzer presses into answering turns. It stays at the bottom of GameStateManager's
 * stack while overlays are pushed on top: gsSelectKey after the first timer call, gsAnswering on a
 * buzz, and gsChangeTrack when the music ends. While an overlay is present, bActive is false and
 * KeyPressed ignores keys.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using Gulix.Audio;
using SdlDotNet;
using BlindShark.GameElements;

namespace BlindShark.GameStates
{
    /// <summary>
    /// The main game state in which the players play
    /// </summary>
	public class gsInGame : GameState
	{
        /// <summary>
        /// Gate for KeyPressed. The KeyboardDown subscription stays active while overlays are
        /// shown, so this flag is what keeps buzzes from reaching the game then.
        /// </summary>
        bool bActive;
        
        //the images
        private Surface background;
        private Surface player;
        private Surface playerGreen;
        private Surface playerRed;
        private Surface[] avatars;

        private KeyboardEventHandler keyPressed;
        private EndMusicEventHandler endMusic;

		public gsInGame()
		{
            keyPressed = new KeyboardEventHandler(KeyPressed);
            Events.KeyboardDown += keyPressed;
            
            //Load images
            InitBackground();
            player = new Surface("gfx/JoueurStandard.png");
            playerGreen = new Surface("gfx/JoueurGreen.png");
            playerRed = new Surface("gfx/JoueurRed.png");
            // Holds one avatar per player in PlayerManager's index order, each stretched to 80x80
            // to fit the slot at (35,37) of every sprite.
            avatars = new Surface[PlayerManager.Count];
            for (int i = 0; i < PlayerManager.Count; i++)
                avatars[i] = new Surface("avatars/" + PlayerManager.GetAvatar(i)).Stretch(new Size(80, 80));
            bActive = true;

            AudioEngine.Initialize();
            AudioEngine.PlayMusic(GameManager.CurrentTrack.Filename);
            endMusic = new EndMusicEventHandler(EndMusic);
            AudioEngine.EndMusic+=endMusic;

            //add a timer for the next elements
            ClockManager.AddTimeEvent(new TimeEvent(1, 1f, new TimeEvent.Call(Initialized)));
		}

        private void InitBackground()
        {
            background = new Surface("gfx/background.png");
            background = background.Stretch(ScreenManager.MainScreen.Size);
        }

        public void CleanUp()
        {
            // Both handlers must be detached because the events are static. Without this, this
            // instance's handlers would keep firing after a new gsInGame is created from the title
            // screen.
            Events.KeyboardDown-=keyPressed;
            AudioEngine.EndMusic-=endMusic;
            background.Dispose();
            foreach (Surface avatar in avatars)
                avatar.Dispose();
            AudioEngine.Deinitialize();
        }

        public void HandleEvents()
        {
            Events.Poll();
        }

        public void Update()
        {
            // Update runs only while this state is on top of the stack. Keys are therefore
            // re-enabled only after every overlay has been popped or changed away.
            bActive = true;
            //if no one is answering
            if (PlayerManager.Answering == -1)
			{
                //resume the music if paused
				if(AudioEngine.MusicPaused)
					AudioEngine.PauseMusic();
			}

            AudioEngine.Update();
        }

        public void Draw()
        {
            //we first draw the background
            ScreenManager.MainScreen.Blit(background);

            //draw the avatars
            for (int i = 0; i < PlayerManager.Count; i++)
            {
                Surface avatar = avatars[i];
                // Sprites are spaced 190 pixels apart and centred on x=325. With 4 players, x =
                // 325-285+190*i gives 40, 230, 420 and 610. The y value aligns each sprite with
                // the bottom of the screen.
                Point position = 
                    new Point(
                    325 - (95 * (PlayerManager.Count - 1)) + (i * 190),
                    ScreenManager.Height - player.Height);
                
                if (PlayerManager.GetState(i) == PlayerState.inGame)
				{
   					// The same sprite surface is reused for every player in this state, so its
   					// avatar slot is blacked out before this player's avatar is drawn over the
   					// previous one.
   					player.Fill(new Rectangle(35, 37, avatar.Width, avatar.Height), Color.Black);
					player.Blit(avatar, new Point(35, 37));
					ScreenManager.MainScreen.Blit(player, position); 
				}
                else if (PlayerManager.GetState(i) == PlayerState.answering)
                {
                    playerGreen.Fill(new Rectangle(35, 37, avatar.Width, avatar.Height), Color.Black);
                    playerGreen.Blit(avatar, new Point(35, 37));
                    ScreenManager.MainScreen.Blit(playerGreen, position);
                }
                else
                {
                    playerRed.Fill(new Rectangle(35, 37, avatar.Width, avatar.Height), Color.Black);
                    playerRed.Blit(avatar, new Point(35, 37));
                    ScreenManager.MainScreen.Blit(playerRed, position);
                }
                
                //the player's name
                SdlDotNet.Font namesFont = new SdlDotNet.Font("fonts/comicbd.ttf", 14);
                Surface namesSurface = namesFont.Render(PlayerManager.GetName(i), Color.Aquamarine);
                // Centres the name in a 94x24 box at offset (28,160) of the sprite. For example, a
                // 60-pixel-wide name gives nPos.X=(94-60)/2=17, so the name starts 45 pixels in.
                // The score below is centred the same way in a 25x25 box at (62,128).
                Point nPos =
                    new Point((94 - namesSurface.Rectangle.Width) / 2,
                    (24 - namesSurface.Rectangle.Height) / 2);
                ScreenManager.MainScreen.Blit(namesSurface, new Point(position.X + 28 + nPos.X, position.Y + 160 + nPos.Y));

                //the player's score
                SdlDotNet.Font scorerFont = new SdlDotNet.Font("fonts/comicbd.ttf", 15);
                Surface scorerSurface = scorerFont.Render(PlayerManager.GetScore(i).ToString(), Color.AntiqueWhite);
                Point sPos =
                    new Point((25 - scorerSurface.Rectangle.Width) / 2,
                    (25 - scorerSurface.Rectangle.Height) / 2);
                ScreenManager.MainScreen.Blit(scorerSurface, new Point(position.X + 62 + sPos.X, position.Y + 128 + sPos.Y));
            }
            
        }

        public void Init()
        {
        }

        public void KeyPressed(object sender, KeyboardEventArgs e)
        {
            if (bActive)
            {
                //quit the game
                if (e.Key == Key.Q)
                {
                    // ChangeState first calls this state's CleanUp, which detaches its handlers
                    // and deinitializes the audio.
                    GameStateManager.ChangeState(new gsTitleScreen());
                    return;
                }
                //buzz if an answer is not waiting
                // Buzzing is only possible while nobody is answering, and only for players still
                // inGame.
                if (PlayerManager.Answering == -1)
                {
                    for (int i = 0; i < PlayerManager.Count; i++)
                    {
                        if (e.Key == PlayerManager.GetKey(i) && PlayerManager.GetState(i) == PlayerState.inGame)
                        {
                            // Marking the player answering makes PlayerManager.Answering return
                            // this index, which blocks further buzzes. The break means only the
                            // first matching player, by index, buzzes.
                            PlayerManager.SetState(i, PlayerState.answering);
                            AudioEngine.PauseMusic();
                            //display the answering interface
                            GameStateManager.PushState(new gsAnswering());
                            bActive = false;
                            break;
                        }
                    }
                }
            }
        }

        //initialization method
        private void Initialized()
        {
            // Called once, because the timer's repeat count is 1. The track stays paused while
            // gsSelectKey is shown.
            AudioEngine.PauseMusic();
            GameStateManager.PushState(new gsSelectKey());
            bActive = false;
        }

        //the method that is called when the music ends
        private void EndMusic(object sender, EventArgs e)
		{
            GameStateManager.PushState(new gsChangeTrack());
            bActive = false;
        }
	}
}
