/*
 * Shows the end-of-game screen with the winners' names, and any key press ends the game. The
 * constructor subscribes KeyPressed to the static SDL keyboard-down event, so CleanUp must run to
 * remove it. HandleEvents polls SDL, which is what lets that handler fire. Draw builds everything
 * on a 400x300 frame and blits it at (200,150) on the main screen.
 */
using System.Drawing;
using SdlDotNet;
using BlindShark.GameElements;

namespace BlindShark.GameStates
{
    public class gsEndGame : GameState
    {
        private Surface sCadre;
        private SdlDotNet.Font fMessage;
        private Surface sMessage;
        private KeyboardEventHandler keyPressed;
    
        public gsEndGame()
        {
            sCadre = new Surface(new Size(400, 300));
            fMessage = new SdlDotNet.Font("fonts/comicbd.ttf", 18);
            
            //handle events
            keyPressed = new KeyboardEventHandler(KeyPressed);
            Events.KeyboardDown += keyPressed;
        }

        public void Draw()
        {
            // The frame is cleared to black and rebuilt from scratch on every Draw.
            sCadre.Fill(Color.Black);

            // More than one winner gets the plural heading; one winner or none gets the singular.
            if (PlayerManager.Winners.Count > 1)
            {
                sMessage = fMessage.Render("Les Vainqueurs sont ...", Color.White);
            }
            else
            {
                sMessage = fMessage.Render("Le Vainqueur est ...", Color.White);
            }
            sCadre.Blit(sMessage);

            // j starts at 1 so names sit at y=30, 60, 90 under the heading at y=0; a tenth name
            // would start at y=300, the frame's bottom edge.
            int j = 1;
            foreach (Player player in PlayerManager.Winners)
            {
                sMessage = fMessage.Render(player.Name, Color.White);
                sCadre.Blit(sMessage, new Point(30, 30 * j));
                j++;
            }

            ScreenManager.MainScreen.Blit(sCadre, new Point(200, 150));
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
        
        public void KeyPressed(object sender, KeyboardEventArgs e)
        {
            // Any key at all ends the game, not one specific key.
            GameStateManager.Quit();
        }
    }
}
