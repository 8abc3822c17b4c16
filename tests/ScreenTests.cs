/*
 * Drives the game's screens directly, calling their KeyPressed, Update and Draw and the clock's
 * Tick, and checks the state stack through TestGame. Reset gives players 0 to 3 the keys N, B, V
 * and C, and the shipped tracklist starts with diapason, then sirene.
 */
using System.Diagnostics;
using System.Linq;
using BlindShark.GameElements;
using BlindShark.GameStates;
using Gulix.Audio;
using SdlDotNet;
using Tao.Sdl;
using Xunit;

namespace BlindShark.Tests
{
    /// <summary>
    /// What the game does, through its screens' KeyPressed and Update and the clock's Tick
    /// </summary>
    public class ScreenTests
    {
        [Fact]
        public void TitleKeysStartTheGameOrQuit()
        {
            TestGame.Reset();
            GameStateManager.ChangeState(new gsTitleScreen());
            gsTitleScreen title = (gsTitleScreen)TestGame.Top;
            // B is not a title key, so the title stays on top.
            title.KeyPressed(null, TestGame.Press(Key.B));
            Assert.Same(title, TestGame.Top);
            title.KeyPressed(null, TestGame.Press(Key.C));
            // C replaces the title, leaving the game screen alone on the stack.
            Assert.IsType<gsInGame>(TestGame.Top);
            Assert.Single(TestGame.States);
            Assert.True(GameStateManager.Running);

            TestGame.Reset();
            GameStateManager.ChangeState(new gsTitleScreen());
            ((gsTitleScreen)TestGame.Top).KeyPressed(null, TestGame.Press(Key.Q));
            Assert.False(GameStateManager.Running);
        }

        [Fact]
        public void GameScreenPlaysTheFirstTrackAndDrawsThePlayers()
        {
            TestGame.PlayGame();
            // After PlayGame the first track is loaded and playing, not paused.
            Assert.Equal("music/diapason.ogg", GameManager.CurrentTrack.Filename);
            Assert.Equal(1, SdlMixer.Mix_PlayingMusic());
            Assert.False(AudioEngine.MusicPaused);
            GameStateManager.Draw();
        }

        [Fact]
        public void EachPlayerInTurnPressesTheirBuzzerKey()
        {
            TestGame.StartGame();
            // The first Tick run by StartGame opens key selection with the music paused.
            Assert.True(AudioEngine.MusicPaused);
            gsSelectKey select = (gsSelectKey)TestGame.Top;
            // SDL's key codes for letters are their lowercase character codes, so 'a' casts
            // straight to a Key.
            Key[] keys = { (Key)'a', (Key)'z', (Key)'e', (Key)'r' };
            for (int i = 0; i < 3; i++)
                select.KeyPressed(null, TestGame.Press(keys[i]));
            select.Update();
            Assert.Same(select, TestGame.Top);
            // the last key and one more in the same frame, before Update
            select.KeyPressed(null, TestGame.Press(keys[3]));
            // The extra 't' arrives after all four players have a key, and the loop below shows it
            // went to none of them.
            select.KeyPressed(null, TestGame.Press((Key)'t'));
            select.Update();
            Assert.IsType<gsCheckPlayers>(TestGame.Top);
            for (int i = 0; i < 4; i++)
                Assert.Equal(keys[i], PlayerManager.GetKey(i));
        }

        [Fact]
        public void PresenceCheckWaitsForEachPlayerStillInGame()
        {
            TestGame.PlayGame();
            // Player 2, whose key is V, is out, so V is never pressed.
            PlayerManager.SetState(2, PlayerState.outGame);
            GameStateManager.PushState(new gsCheckPlayers());
            gsCheckPlayers check = (gsCheckPlayers)TestGame.Top;
            check.KeyPressed(null, TestGame.Press(Key.N));
            // N and B confirm players 0 and 1. Player 3 has not yet pressed C, so Update keeps the
            // check on top.
            check.KeyPressed(null, TestGame.Press(Key.B));
            check.Update();
            Assert.Same(check, TestGame.Top);
            check.KeyPressed(null, TestGame.Press(Key.C));
            check.Update();
            Assert.IsType<gsCountDown>(TestGame.Top);
        }

        [Fact]
        public void CountDownTakesFourSecondsThenTheMusicResumes()
        {
            gsInGame game = TestGame.StartGame();
            // Replaces the key-selection screen pushed over the game, so the game lies beneath the
            // countdown.
            GameStateManager.ChangeState(new gsCountDown());
            Stopwatch watch = Stopwatch.StartNew();
            Assert.True(TestGame.Until(() => !(TestGame.Top is gsCountDown), ClockManager.Tick, 6000));
            Assert.InRange(watch.ElapsedMilliseconds, 3900, 4800);
            Assert.Same(game, TestGame.Top);
            Assert.True(AudioEngine.MusicPaused);
            // The countdown leaves the music paused; only the game screen's Update resumes it.
            game.Update();
            Assert.False(AudioEngine.MusicPaused);
        }

        [Fact]
        public void WrongAnswerPutsThePlayerOutAndTheMusicResumes()
        {
            gsInGame game = TestGame.PlayGame();
            game.KeyPressed(null, TestGame.Press(Key.B));
            // B is player 1's key, so player 1 answers and the music pauses.
            Assert.Equal(PlayerState.answering, PlayerManager.GetState(1));
            Assert.True(AudioEngine.MusicPaused);
            gsAnswering answering = (gsAnswering)TestGame.Top;
            answering.Draw();
            // The carriage return acts as Return, which judges "sirène" against the first track
            // and rejects it.
            TestGame.Type(answering.KeyPressed, "sirène\r");
            Assert.Equal(PlayerState.outGame, PlayerManager.GetState(1));
            Assert.Equal(0, PlayerManager.GetScore(1));
            Assert.Same(game, TestGame.Top);
            game.Update();
            Assert.False(AudioEngine.MusicPaused);
            // Player 1 is out, so B no longer opens the answer screen.
            game.KeyPressed(null, TestGame.Press(Key.B));
            Assert.Same(game, TestGame.Top);
        }

        [Fact]
        public void RightAnswerScoresAndMovesToTheNextTrack()
        {
            gsInGame game = TestGame.PlayGame();
            // a key that two players chose buzzes the first of them alone
            PlayerManager.SetKey(1, Key.N);
            game.KeyPressed(null, TestGame.Press(Key.N));
            gsAnswering answering = (gsAnswering)TestGame.Top;
            // Only one answer screen is pushed over the game, and player 1 keeps the inGame state.
            Assert.Equal(2, TestGame.States.Count);
            Assert.Equal(PlayerState.inGame, PlayerManager.GetState(1));
            // one typing error in seven characters, and two more erased
            TestGame.Type(answering.KeyPressed, "diapasnxx\b\b\r");
            Assert.Equal(1, PlayerManager.GetScore(0));
            Assert.IsType<gsChangeTrack>(TestGame.Top);
            Assert.Equal("music/sirene.ogg", GameManager.CurrentTrack.Filename);
            Assert.Equal(PlayerState.inGame, PlayerManager.GetState(0));
        }

        [Fact]
        public void TrackEndLoadsTheNextTrackAndTheLastLeadsToTheEnd()
        {
            gsInGame game = TestGame.PlayGame();
            // A short file replaces the track's music, so its end comes within the 3 s wait.
            AudioEngine.PlayMusic("data/short.ogg");
            // The game screen's Update answers the end of the music with the track-change screen,
            // by which time the second track is current.
            Assert.True(TestGame.Until(() => TestGame.Top is gsChangeTrack, game.Update, 3000));
            Assert.Equal("music/sirene.ogg", GameManager.CurrentTrack.Filename);
            gsChangeTrack change = (gsChangeTrack)TestGame.Top;
            change.Draw();
            change.KeyPressed(null, TestGame.Press((Key)'x'));
            // Any key leaves the track-change screen for the presence check, with the new track
            // loaded and paused.
            Assert.IsType<gsCheckPlayers>(TestGame.Top);
            Assert.True(AudioEngine.MusicPaused);

            GameStateManager.ChangeState(new gsChangeTrack());
            GameStateManager.ChangeState(new gsChangeTrack());
            // Two more track changes move past the third track, so no track is current; Draw must
            // still work without one.
            Assert.Null(GameManager.CurrentTrack);
            TestGame.Top.Draw();
            ((gsChangeTrack)TestGame.Top).KeyPressed(null, TestGame.Press((Key)'x'));
            Assert.IsType<gsEndGame>(TestGame.Top);
        }

        [Fact]
        public void EndScreenNamesTheHighestScoresAndAnyKeyQuits()
        {
            TestGame.Reset();
            // With every score at 0, all four players tie as winners.
            Assert.Equal(4, PlayerManager.Winners.Count);
            PlayerManager.SetScore(0, 3);
            PlayerManager.SetScore(1, 5);
            PlayerManager.SetScore(2, 5);
            // Players 1 and 2 tie at 5 and are listed in player order; player 0's 3 and player 3's
            // 0 are left out.
            Assert.Equal(new[] { PlayerManager.GetName(1), PlayerManager.GetName(2) },
                PlayerManager.Winners.Cast<Player>().Select(p => p.Name));
            GameStateManager.ChangeState(new gsEndGame());
            TestGame.Top.Draw();
            ((gsEndGame)TestGame.Top).KeyPressed(null, TestGame.Press((Key)'x'));
            Assert.False(GameStateManager.Running);
        }

        [Fact]
        public void QLeavesTheGameForTheTitleAndStopsTheMusic()
        {
            gsInGame game = TestGame.PlayGame();
            // Q leaves the game: the title is alone on the stack and the mixer plays nothing.
            game.KeyPressed(null, TestGame.Press(Key.Q));
            gsTitleScreen title = Assert.IsType<gsTitleScreen>(TestGame.Top);
            Assert.Single(TestGame.States);
            Assert.Equal(0, SdlMixer.Mix_PlayingMusic());
            title.KeyPressed(null, TestGame.Press(Key.C));
            gsInGame again = (gsInGame)TestGame.Top;
            // only the new game screen hears the end of the music
            AudioEngine.PlayMusic("data/short.ogg");
            Assert.True(TestGame.Until(() => TestGame.Top is gsChangeTrack, again.Update, 3000));
            // Two states, the new game and one track-change screen: the game screen that was quit
            // pushed nothing more.
            Assert.Equal(2, TestGame.States.Count);
        }
    }
}
