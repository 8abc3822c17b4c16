using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Threading;
using BlindShark.GameElements;
using BlindShark.GameStates;
using SdlDotNet;
using Xunit;

// The game's managers are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BlindShark.Tests
{
    /// <summary>
    /// The game as MainProgram sets it up, with its window open, for the tests that drive its screens
    /// </summary>
    static class TestGame
    {
        const BindingFlags Hidden = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;
        static object manager;

        static TestGame()
        {
            Directory.SetCurrentDirectory(AppDomain.CurrentDomain.BaseDirectory);
            for (int i = 1; i <= 4; i++)
                PlayerManager.AddPlayer(new Player("player" + i + ".xml"));
            GameStateManager.Init();
            manager = typeof(GameStateManager).GetField("instance", Hidden).GetValue(null);
        }

        public static ArrayList States
        {
            get { return (ArrayList)typeof(GameStateManager).GetField("states", Hidden).GetValue(manager); }
        }

        public static GameState Top
        {
            get { return (GameState)States[States.Count - 1]; }
        }

        /// <summary>
        /// Empties the stack of screens (each cleans up) and the clock's events, reloads the
        /// tracklist and sets the players back, with the keys N, B, V and C
        /// </summary>
        public static void Reset()
        {
            ((ArrayList)typeof(ClockManager).GetField("events", Hidden).GetValue(null)).Clear();
            while (States.Count > 0)
                GameStateManager.PopState();
            typeof(GameStateManager).GetField("bRunning", Hidden).SetValue(manager, true);
            typeof(GameManager).GetField("instance", Hidden).SetValue(null, Activator.CreateInstance(typeof(GameManager), true));
            for (int i = 0; i < PlayerManager.Count; i++)
            {
                PlayerManager.SetState(i, PlayerState.inGame);
                PlayerManager.SetScore(i, 0);
            }
            PlayerManager.SetKey(0, Key.N);
            PlayerManager.SetKey(1, Key.B);
            PlayerManager.SetKey(2, Key.V);
            PlayerManager.SetKey(3, Key.C);
        }

        /// <summary>
        /// The game screen as the title's C opens it, with its first time event run
        /// </summary>
        public static gsInGame StartGame()
        {
            Reset();
            GameStateManager.ChangeState(new gsTitleScreen());
            ((gsTitleScreen)Top).KeyPressed(null, Press(Key.C));
            gsInGame game = (gsInGame)Top;
            Thread.Sleep(5);
            ClockManager.Tick();
            return game;
        }

        /// <summary>
        /// The game screen on top again, its first track playing
        /// </summary>
        public static gsInGame PlayGame()
        {
            gsInGame game = StartGame();
            GameStateManager.PopState();
            game.Update();
            return game;
        }

        public static KeyboardEventArgs Press(Key key)
        {
            return new KeyboardEventArgs(key, (char)key);
        }

        public static void Type(KeyboardEventHandler screen, string text)
        {
            foreach (char c in text)
                screen(null, new KeyboardEventArgs((Key)c, c));
        }

        /// <summary>
        /// Runs step every 10 ms until done, for at most that many milliseconds
        /// </summary>
        public static bool Until(Func<bool> done, Action step, int milliseconds)
        {
            for (int waited = 0; waited < milliseconds; waited += 10)
            {
                step();
                if (done())
                    return true;
                Thread.Sleep(10);
            }
            return false;
        }
    }
}
