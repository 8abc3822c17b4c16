/*
 * Title state that paints a scaled logo once onto the screen surface, then waits for C to start a
 * game or Q to quit. Draw only calls MainScreen.Update, so the logo is never repainted; it stays
 * visible because InitBackground drew it straight onto MainScreen in the constructor.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using SdlDotNet;

namespace BlindShark.GameStates
{
    /// <summary>
    /// Title Screen
    /// </summary>
    public class gsTitleScreen : GameState
    {
        private Surface background;
        KeyboardEventHandler keyPressed;

        public gsTitleScreen()
        {
            keyPressed = new KeyboardEventHandler(KeyPressed);
            Events.KeyboardDown +=keyPressed;
            InitBackground();
        }

        private void InitBackground()
        {
            background = new Surface("gfx/logo.png");
            // Takes the smaller of the two scales so the logo fits within 70% of both screen
            // dimensions and keeps its aspect ratio. For example, a 400x400 logo on an 800x600
            // screen gives scale1=1.05 and scale2=1.4, so the logo becomes 420x420 at (190,90).
            float scale1 = (70f * ScreenManager.Height) / (100f * background.Height);
            float scale2 = (70f * ScreenManager.Width) / (100f * background.Width);
            float scale;
            if (scale1 < scale2)
                scale = scale1;
            else
                scale = scale2;
            Size s = new Size(Convert.ToInt32(background.Width * scale),
                Convert.ToInt32(background.Height * scale));
            background = background.Stretch(s);
            Point position = new Point(
                (ScreenManager.Width - background.Width) / 2,
                (ScreenManager.Height - background.Height) / 2);
            ScreenManager.MainScreen.Fill(Color.Black);
            ScreenManager.MainScreen.Blit(background, position);
        }

        public void CleanUp()
        {
            Events.KeyboardDown -= keyPressed;
            background.Dispose();
        }

        public void HandleEvents()
        {
            Events.Poll();
        }

        public void Update()
        {
        }

        public void Draw()
        {
            ScreenManager.MainScreen.Update();
        }

        public void Init()
        {
        }
        
        public void KeyPressed(object sender, KeyboardEventArgs e)
        {
            //Switch to gsInGame at hitting 'c'
            if (e.Key == Key.C)
            {
                // ChangeState first cleans this state up, which detaches the handler and disposes
                // the logo.
                GameStateManager.ChangeState(new gsInGame());
            }
            else if (e.Key == Key.Q)
                GameStateManager.Quit();
        }
    }
}
