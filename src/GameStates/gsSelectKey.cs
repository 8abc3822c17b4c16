/*
 * Asks each player in turn to press the key that will be theirs, then moves to gsCheckPlayers.
 * KeyPressed, which fires while HandleEvents polls SDL, stores the pressed key for the player at
 * activePlayer and advances the index. Draw prompts the player at that index by name. Update
 * switches state once the index reaches PlayerManager.Count. CleanUp must unsubscribe the handler
 * registered in the constructor.
 */
using System;
using System.Drawing;
using SdlDotNet;
using BlindShark.GameElements;

namespace BlindShark.GameStates
{
    public class gsSelectKey : GameState
    {
        private Surface sCadre;
        private SdlDotNet.Font fMessage;
        private Surface sMessage;
        /// <summary>
        /// Starts at 0 and rises by one per key press, so the next press goes to the next player,
        /// until every player has a key.
        /// </summary>
        private int activePlayer;
        private KeyboardEventHandler keyPressed;
        
        public gsSelectKey()
        {
            sCadre = new Surface(new Size(400, 300));
            fMessage = new SdlDotNet.Font("fonts/comicbd.ttf", 14);
                        
            //handle events
            keyPressed = new KeyboardEventHandler(KeyPressed);
            Events.KeyboardDown += keyPressed;
        }
        
        public void Draw()
        {
            sCadre.Fill(Color.Black);

            string name = PlayerManager.GetName(activePlayer);
            name += " : Pressez votre touche ...";
            sMessage = fMessage.Render(name, Color.White);
            sCadre.Blit(sMessage, new Point(15, 40));

            ScreenManager.MainScreen.Blit(sCadre, new Point(200, 150));
        }
        
        public void KeyPressed(object sender, KeyboardEventArgs e)
        {
            // Presses that arrive after the last player has chosen, but before Update changes
            // state, are ignored. For example, with 2 players the first two presses set players 0
            // and 1, and a third does nothing.
            if (activePlayer < PlayerManager.Count)
            {
                PlayerManager.SetKey(activePlayer, e.Key);
                activePlayer++;
            }
        }

        public void CleanUp()
        {
            Events.KeyboardDown -= keyPressed;
        }
        public void HandleEvents()
        {
            Events.Poll();
        }
        public void Init() { }
        
        public void Update()
        {
            // Equality is enough because KeyPressed never moves the index past Count. With zero
            // players, the state switches on the first Update.
            if (activePlayer == PlayerManager.Count)
            {
                GameStateManager.ChangeState(new gsCheckPlayers());
            }
        }
    }
}
