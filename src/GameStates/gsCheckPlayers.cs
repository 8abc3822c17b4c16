/*
 * Waits until every player still in play has pressed their buzzer key before a track starts. The
 * constructor records which players need checking in checkedPlayers, and KeyPressed marks each
 * player whose key matches. Draw lists the status of each inGame player. Once every entry is true,
 * Update replaces this state with gsCountDown.
 */
using System.Drawing;
using SdlDotNet;
using BlindShark.GameElements;

namespace BlindShark.GameStates
{
    /// <summary>
    /// This class checks that all the players are present
    /// </summary>
    public class gsCheckPlayers: GameState
    {
        Surface sCadre;
        SdlDotNet.Font fMessage;
        Surface sMessage;
        bool[] checkedPlayers;
        KeyboardEventHandler keyPressed;

        public gsCheckPlayers()
        {
            sCadre=new Surface(new Size(400,300));
            // Indices match PlayerManager's player indices, so the array must be sized from that
            // same list.
            checkedPlayers=new bool[PlayerManager.Count];
            for(int i=0;i<PlayerManager.Count;i++)
            {
                // Players who are not inGame start as already checked, so they never hold up the
                // check.
                if(PlayerManager.GetState(i)==PlayerState.inGame)
                    checkedPlayers[i]=false;
                else
                    checkedPlayers[i]=true;
            }
            fMessage=new SdlDotNet.Font("fonts/comicbd.ttf", 14);
            keyPressed=new KeyboardEventHandler(KeyPressed);
            Events.KeyboardDown+=keyPressed;
        }

        /// <summary>
        /// Draw the inner cadre
        /// </summary>
        public void Draw()
        {
            string message="";
            sCadre.Fill(Color.Black);
            for(int i=0;i<PlayerManager.Count;i++)
            {
                if(PlayerManager.GetState(i)==PlayerState.inGame)
                {
                    message=PlayerManager.GetName(i);
                    if(checkedPlayers[i])
                        message+=" : Présence Vérifiée ... OK";
                    else
                        message+=" : Vérification de la présence en cours ...";
                    sMessage=fMessage.Render(message, Color.White);
                    // Rows are placed by player index, so a player who is not inGame leaves a
                    // 40-pixel gap instead of closing it up; for example, player 2 is always drawn
                    // at y=80.
                    sCadre.Blit(sMessage, new Point(15, 40*i));
                }
            }
            ScreenManager.MainScreen.Blit(sCadre, new Point(200, 150));
        }

        /// <summary>
        /// Check the pressed key
        /// </summary>
        /// <param name="sender">inherited parameter</param>
        /// <param name="e">specifies the key pressed</param>
        public void KeyPressed(object sender, KeyboardEventArgs e)
        {
            for(int i=0;i<PlayerManager.Count;i++)
            {
                // If several players share a key, one press marks all of them.
                if(e.Key==PlayerManager.GetKey(i))
                    checkedPlayers[i]=true;
            }
        }

        /// <summary>
        /// Take out the event
        /// </summary>
        public void CleanUp()
        {
            Events.KeyboardDown-=keyPressed;
        }

        public void HandleEvents()
        {
            Events.Poll();
        }

        public void Init()
        {
        }

        /// <summary>
        /// Go to the next stage if all players are here
        /// </summary>
        public void Update()
        {
            // This is a logical AND across the array. With no players the array is empty, so end
            // stays true and the state moves on at once.
            bool end=true;
            foreach(bool b in checkedPlayers)
                end &=b;
            if(end)
                GameStateManager.ChangeState(new gsCountDown());
        }

    }
}
