/*
 * Entry point that registers four players with fixed buzzer keys, opens the window, shows the
 * title screen and runs the frame loop until a state calls GameStateManager.Quit.
 */
using System;
using System.Windows.Forms;
using BlindShark.GameStates;
using Gulix;
using Gulix.Audio;
using SdlDotNet;
using BlindShark.GameElements;

namespace BlindShark
{
    /// <summary>
    /// The main program
    /// </summary>
    public class MainProgram
    {
        [STAThread]
        static void Main()
        {
            //Player manager & players
            PlayerManager.AddPlayer(new Player("player1.xml"));
            PlayerManager.AddPlayer(new Player("player2.xml"));
            PlayerManager.AddPlayer(new Player("player3.xml"));
            PlayerManager.AddPlayer(new Player("player4.xml"));
            // Keys are set by list index, so these calls must come after the AddPlayer calls
            // above.
            PlayerManager.SetKey(0, Key.N);
            PlayerManager.SetKey(1, Key.B);
            PlayerManager.SetKey(2, Key.V);
            PlayerManager.SetKey(3, Key.C);

            //initialization of the game manager
            GameStateManager.Init();
            // GameStateManager.Init opens the window and must run first, because the title
            // screen's constructor draws to MainScreen.
            GameStateManager.ChangeState(new gsTitleScreen());

            while (GameStateManager.Running)
            {
                GameStateManager.HandleEvents();
                GameStateManager.Update();
                GameStateManager.Draw();
                ClockManager.Tick();
            }
            
            GameStateManager.CleanUp();
        }
    }

}
