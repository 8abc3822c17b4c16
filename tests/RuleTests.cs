/*
 * Checks the clock's repeating and killable events, the edit distance behind the answers'
 * tolerance, and that the end of the music is raised once and not while paused.
 */
using System.Collections.Generic;
using BlindShark.GameElements;
using Gulix;
using Gulix.Audio;
using Xunit;

namespace BlindShark.Tests
{
    /// <summary>
    /// The rules the game rests on: the clock's events, the answers' tolerance, the end of the music
    /// </summary>
    public class RuleTests
    {
        [Fact]
        public void TimeEventsAreCalledTheirNumberOfTimesADelayApartOrUntilKilled()
        {
            TestGame.Reset();
            List<float> calls = new List<float>();
            int immortalCalls = 0;
            TimeEvent immortal = null;
            // This event is killed from inside its fifth call. The next Tick sees kill and removes
            // it before checking its time, so there is no sixth call.
            immortal = new TimeEvent(20, delegate { if (++immortalCalls == 5) immortal.kill = true; });
            float start = ClockManager.GetTime();
            ClockManager.AddTimeEvent(new TimeEvent(3, 50, delegate { calls.Add(ClockManager.GetTime()); }));
            ClockManager.AddTimeEvent(immortal);
            // With a done that is never true, Until runs Tick 40 times 10 ms apart, taking at
            // least 400 ms: room for three 50 ms delays and five 20 ms ones.
            TestGame.Until(() => false, ClockManager.Tick, 400);
            Assert.Equal(3, calls.Count);
            Assert.True(calls[0] - start >= 50 && calls[1] - calls[0] >= 50 && calls[2] - calls[1] >= 50);
            Assert.Equal(5, immortalCalls);
        }

        [Fact]
        public void AnswersAreAcceptedWithinTheirTolerance()
        {
            // kitten to sitting: k becomes s, e becomes i, then g is inserted.
            Assert.Equal(3, StringCompare.Levenshtein("kitten", "sitting"));
            Assert.Equal(2, StringCompare.Levenshtein("flaw", "lawn"));
            // With a empty the outer loop never runs, so the result is the first row's
            // previous[4], which is 4.
            Assert.Equal(4, StringCompare.Levenshtein("", "abcd"));
            Assert.Equal(0, StringCompare.Levenshtein("même", "même"));
            AudioFile track = new AudioFile();
            track.AddAnswer("Diapason");
            Assert.True(track.IsCorrect("Diapasom", 0.2f));
            Assert.False(track.IsCorrect("Diapa", 0.2f));
            Assert.False(track.IsCorrect("", 0.2f));
        }

        [Fact]
        public void EndOfMusicIsRaisedOnceAndNotWhilePaused()
        {
            TestGame.Reset();
            AudioEngine.Initialize();
            int ends = 0;
            AudioEngine.EndMusic += delegate { ends++; };
            AudioEngine.PlayMusic("data/short.ogg", true);
            // Update does nothing while the music is paused, so 600 ms of it raise no end.
            TestGame.Until(() => false, AudioEngine.Update, 600);
            Assert.Equal(0, ends);
            AudioEngine.PauseMusic();
            Assert.True(TestGame.Until(() => ends > 0, AudioEngine.Update, 2000));
            // bPlaying is cleared when the end is raised, so later Updates don't raise it again.
            TestGame.Until(() => false, AudioEngine.Update, 200);
            Assert.Equal(1, ends);
            AudioEngine.Deinitialize();
        }
    }
}
