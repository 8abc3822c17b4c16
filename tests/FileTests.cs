/*
 * Checks the game's data files. The shipped tracklist and player profiles must load with every
 * file they name present, and a tracklist or profile saved to XML must read back with the same
 * fields.
 */
using System.IO;
using System.Linq;
using BlindShark.GameElements;
using Xunit;

namespace BlindShark.Tests
{
    /// <summary>
    /// The game's data files: those it ships, and those its callers make
    /// </summary>
    public class FileTests
    {
        [Fact]
        public void ShippedTracklistAndProfilesLoad()
        {
            // Reset reloads the shipped tracklist, so its first track is current.
            TestGame.Reset();
            for (int i = 0; i < 3; i++)
            {
                Assert.True(File.Exists(GameManager.CurrentTrack.Filename));
                Assert.NotEmpty(GameManager.CurrentTrack.Answers);
                // ChangeTrack returns true while a next track exists: true after the first and
                // second tracks and false after the third, so the shipped list holds exactly
                // three.
                Assert.Equal(i < 2, GameManager.ChangeTrack());
            }
            for (int i = 0; i < PlayerManager.Count; i++)
            {
                Assert.False(string.IsNullOrEmpty(PlayerManager.GetName(i)));
                // Avatar names are relative to the avatars folder.
                Assert.True(File.Exists("avatars/" + PlayerManager.GetAvatar(i)));
            }
        }

        [Fact]
        public void SavedTracklistReadsBack()
        {
            Tracklist saved = new Tracklist();
            saved.Title = "Essai";
            saved.Description = "Deux morceaux";
            AudioFile first = new AudioFile();
            first.Filename = "music/un.ogg";
            first.Description = "Premier";
            first.Clue = "Un indice";
            // Two answers check that their order survives the reload; the second track keeps an
            // empty clue and no answers.
            first.AddAnswer("Réponse");
            first.AddAnswer("Autre réponse");
            AudioFile second = new AudioFile();
            second.Filename = "music/deux.ogg";
            second.Description = "Second";
            second.Clue = "";
            saved.AddTrack(first);
            saved.AddTrack(second);
            string file = Path.GetTempFileName();
            saved.SaveToXml(file);

            Tracklist read = new Tracklist();
            Assert.True(read.ReadFromXml(file));
            // LoadTracks is called after ReadFromXml and before Current is read.
            read.LoadTracks();
            Assert.Equal("Essai", read.Title);
            Assert.Equal("Deux morceaux", read.Description);
            Assert.Equal(2, read.CountTracks);
            Assert.Equal("music/un.ogg", read.Current.Filename);
            Assert.Equal("Un indice", read.Current.Clue);
            Assert.Equal(new[] { "Réponse", "Autre réponse" }, read.Current.Answers.Cast<string>());
            Assert.Equal("Second", read.Next().Description);
            // Next returns the second track, then null past the end.
            Assert.Null(read.Next());
            File.Delete(file);
        }

        [Fact]
        public void SavedProfileReadsBack()
        {
            Profile saved = new Profile();
            // The accented name checks that non-ASCII text survives the save and the read.
            saved.Name = "Élodie";
            saved.PictureFile = "elodie.png";
            saved.Description = "Une joueuse";
            string file = Path.GetTempFileName();
            saved.SaveToXml(file);

            Profile read = new Profile(file);
            Assert.Equal("Élodie", read.Name);
            Assert.Equal("elodie.png", read.PictureFile);
            Assert.Equal("Une joueuse", read.Description);
            // A missing file makes ReadFromXml return false rather than throw.
            Assert.False(new Profile().ReadFromXml(file + ".missing"));
            File.Delete(file);
        }
    }
}
