using System.Collections;
using SdlDotNet;
using BlindShark.GameStates;
using BlindShark;

namespace BlindShark
{
    /// <summary>
    /// Game State Manager :
    /// A static class that manages the current game state
    /// </summary>
    public class GameStateManager
    {
        //loop variable
        private bool bRunning;

        //stack implementation
        private ArrayList states;

        public static void Init()
        {
            //Initialize the screen if needed first
            ScreenManager.Initialized();
        }

        /// <summary>
        /// Clean the faulty stuff before exiting
        /// </summary>
        public static void CleanUp()
        {
        }

        /// <summary>
        /// Change the current state, cleaning all stuff
        /// already loaded in
        /// </summary>
        /// <param name="state"></param>
        public static void ChangeState(GameState state)
        {
            //clean the current state
            //if no state is in the game, no current state to delete
            if (instance.count != 0)
            {
                // Only the top state is replaced. States below it stay on the stack.
                instance.currentState.CleanUp();
                instance.states.Remove(instance.currentState);
            }
            // Init runs before the state is added, so during Init the previous top is still
            // current.
            state.Init();
            instance.states.Add(state);
        }

        /// <summary>
        /// Draw a state on the current state,
        /// initializing a new state above the current
        /// </summary>
        /// <param name="state"></param>
        public static void PushState(GameState state)
        {
            // Pushed states are drawn over the ones below, but only the top one handles events and
            // updates.
            state.Init();
            instance.states.Add(state);
        }

        /// <summary>
        /// Clean and remove the current state,
        /// but keeps the next one to be drawn
        /// </summary>
        public static void PopState()
        {
            // Popping an empty stack does nothing.
            if (instance.count == 0)
                return;
            instance.currentState.CleanUp();
            instance.states.Remove(instance.currentState);
        }

        /// <summary>
        /// Handle the standard SDL events
        /// </summary>
        public static void HandleEvents()
        {
            // Needs at least one state on the stack, like Update, because currentState reads the
            // last element.
            instance.currentState.HandleEvents();
        }

        /// <summary>
        /// Update the current state's logical elements
        /// </summary>
        public static void Update()
        {
            instance.currentState.Update();
        }

        /// <summary>
        /// Draw all states on screen
        /// </summary>
        public static void Draw()
        {
            // Drawn bottom to top so overlays appear above the game screen, then shown with a
            // single Flip.
            for (int i = 0; i < instance.count; i++)
                ((GameState)instance.states[i]).Draw();
            ScreenManager.MainScreen.Flip();
        }

        //accessors
        public static bool Running
        {
            get { return instance.bRunning; }
        }

        public static void Quit()
        {
            instance.bRunning = false;
        }

        //the singleton instance
        private static GameStateManager instance = new GameStateManager();

        //game loop
        private GameStateManager()
        {
            bRunning = true;
            states = new ArrayList();
        }

        //accessors
        private int count
        {
            // The last element of states is the current, topmost state.
            get { return states.Count; }
        }

        private GameState currentState
        {
            get { return ((GameState)states[states.Count - 1]); }
        }
    }
}
