/*
 * Collects the buzzing player's typed answer, draws it in a framed box over the game screen, and
 * judges it when Return is pressed. The constructor subscribes KeyPressed to Events.KeyboardDown
 * and CleanUp removes it, so keys reach this screen on every HandleEvents poll until CleanUp runs.
 * A right answer adds a point and replaces this screen with the track-change screen, while a wrong
 * one puts the player out and pops back to the screen beneath.
 */
using System.Drawing;
using SdlDotNet;
using BlindShark.GameElements;

namespace BlindShark.GameStates
{
    /// <summary>
    /// The player who buzzed types the title of the current track
    /// </summary>
    public class gsAnswering : GameState
    {
        private Surface sCadre;
        private SdlDotNet.Font fMessage;
        private Surface sMessage;
        private string sAnswer;
        private KeyboardEventHandler keyPressed;

        public gsAnswering()
        {
            sCadre = new Surface(new Size(400, 300));
            fMessage = new SdlDotNet.Font("fonts/comicbd.ttf", 18);
            sAnswer = "";

            //handle events
            keyPressed = new KeyboardEventHandler(KeyPressed);
            Events.KeyboardDown += keyPressed;
        }

        public void Draw()
        {
            // The frame is refilled black every Draw so that characters erased with Backspace
            // don't stay on screen.
            sCadre.Fill(Color.Black);

            sMessage = fMessage.Render(PlayerManager.GetName(PlayerManager.Answering) + " : Votre réponse ?", Color.White);
            sCadre.Blit(sMessage, new Point(15, 40));
            sMessage = fMessage.Render("> " + sAnswer, Color.Yellow);
            sCadre.Blit(sMessage, new Point(15, 100));
            sMessage = fMessage.Render("Entrée pour valider", Color.White);
            sCadre.Blit(sMessage, new Point(15, 250));

            ScreenManager.MainScreen.Blit(sCadre, new Point(200, 150));
        }

        /// <summary>
        /// Type the answer; Return submits it
        /// </summary>
        public void KeyPressed(object sender, KeyboardEventArgs e)
        {
            int p = PlayerManager.Answering;
            // Return and Backspace are tested first because they are control characters. Any other
            // key that types a printable character appends it, and keys that type none (Unicode 0)
            // are ignored.
            if (e.Key == Key.Return)
            {
                // The 0.2 tolerance lets small typing errors pass: the tests accept "Diapasom" for
                // "Diapason" but reject "Diapa" and an empty answer.
                if (GameManager.CurrentTrack.IsCorrect(sAnswer, 0.2f))
                {
                    //a point, and the change-track screen in place of this one
                    PlayerManager.SetScore(p, PlayerManager.GetScore(p) + 1);
                    GameStateManager.ChangeState(new gsChangeTrack());
                }
                else
                {
                    //this player can't buzz again on this track
                    PlayerManager.SetState(p, PlayerState.outGame);
                    GameStateManager.PopState();
                }
            }
            else if (e.Key == Key.Backspace)
            {
                // Backspace on an empty answer does nothing; otherwise "ab" becomes "a".
                if (sAnswer.Length > 0)
                    sAnswer = sAnswer.Substring(0, sAnswer.Length - 1);
            }
            else if (!char.IsControl(e.Unicode))
                sAnswer += e.Unicode;
        }

        public void CleanUp()
        {
            Events.KeyboardDown -= keyPressed;
        }
        public void HandleEvents()
        {
            Events.Poll();
        }
        public void Update() { }
        public void Init() { }
    }
}
