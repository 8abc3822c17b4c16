/*
 * Overlay pushed over the game when a track ends. Init resets every player to inGame and advances
 * the tracklist, and Draw then shows whether a new track was loaded or the list ran out. Any key
 * replaces this state with either gsEndGame or gsCheckPlayers. The keyboard handler subscribed in
 * the constructor stays attached until CleanUp, which GameStateManager.ChangeState calls before it
 * swaps in the next state.
 */
using System.Windows.Forms;
using System.Drawing;
using SdlDotNet;
using Gulix.Audio;
using BlindShark.GameElements;

namespace BlindShark.GameStates
{
	/// <summary>
	/// Change the current track
	/// </summary>
	public class gsChangeTrack : GameState
	{
		Surface sCadre;
		SdlDotNet.Font fMessage;
		Surface sMessage;
        KeyboardEventHandler keyPressed;

		public gsChangeTrack()
		{
			sCadre=new Surface(new Size(400,300));
			fMessage=new SdlDotNet.Font("fonts/comicbd.ttf",24);
            keyPressed=new KeyboardEventHandler(KeyPressed);
            Events.KeyboardDown+=keyPressed;
		}

		/// <summary>
		/// Draw a small cadre displaying the message
		/// </summary>
		public void Draw()
		{
			sCadre.Fill(Color.Black);

            if(GameManager.CurrentTrack!=null)
                sMessage = fMessage.Render("Nouveau morceau chargé !", Color.White);
            else
                sMessage=fMessage.Render("C'était le dernier morceau !",Color.White);
			sCadre.Blit(sMessage);
            sMessage = fMessage.Render("Appuyez sur une touche ...", Color.White);
            sCadre.Blit(sMessage, new Point(0, 50));
			ScreenManager.MainScreen.Blit(sCadre,new Point(200,150));
		}

		/// <summary>
		/// Exit without problems
		/// </summary>
		public void CleanUp()
		{
            Events.KeyboardDown-=keyPressed;
		}

		public void HandleEvents()
		{
            Events.Poll();            
		}

		public void Update()
		{
		}

		/// <summary>
		/// Go to the next track
		/// </summary>
		public void Init()
		{
            //reinitialise the state of all players
            for(int i=0;i<PlayerManager.Count;i++)
                PlayerManager.SetState(i, PlayerState.inGame);
            // Advancing here, in Init, means CurrentTrack already holds the new track, or null
            // after the last one, by the time Draw and KeyPressed read it.
            GameManager.ChangeTrack();
		}

        public void KeyPressed(object sender, KeyboardEventArgs e)
        {
            // Any key triggers this, because the key value is never inspected.
            if (GameManager.CurrentTrack == null)
                GameStateManager.ChangeState(new gsEndGame());
            else
            {
                GameStateManager.ChangeState(new gsCheckPlayers());
                AudioEngine.PlayMusic(GameManager.CurrentTrack.Filename, true);
            }
        }
	}
}
