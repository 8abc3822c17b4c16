using BlindShark.GameElements;

namespace BlindShark
{
	/// <summary>
	/// The singleton class which manages the tracklist
	/// </summary>
	public sealed class GameManager
	{
		private Tracklist tracklist;

        //instance
		private static GameManager instance=new GameManager();

		//accessors
		public static AudioFile CurrentTrack
		{
			get { return instance.tracklist.Current; }
		}

		//change the track
		public static bool ChangeTrack()
		{
			// True while a next track exists. Moving past the last track makes CurrentTrack null.
			return (instance.tracklist.Next()!=null);
		}

		//constructors
		private GameManager()
		{
            // Runs on first access to GameManager. Exceptions from LoadTracks surface there as
            // TypeInitializationException.
            tracklist = new Tracklist();
            tracklist.ReadFromXml("tracklists/first.xml");
            tracklist.LoadTracks();
		}
	}
}
