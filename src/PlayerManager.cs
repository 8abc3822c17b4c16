/*
 * Singleton that holds the list of players. Every static accessor takes a position in that list,
 * and those positions are the player indices that all game states use for keys, states, scores and
 * avatars.
 */
using System.Collections;
using SdlDotNet;
using BlindShark.GameElements;

namespace BlindShark
{
    /// <summary>
    /// A singleton class used to manage the game's players
    /// </summary>
    public sealed class PlayerManager
    {
        private ArrayList players;
        /// <summary>
        /// Created when the class is first used, so the list exists before any AddPlayer call
        /// reaches it.
        /// </summary>
        private static PlayerManager instance = new PlayerManager();

        public static PlayerManager Instance
        {
            get { return instance; }
        }

        public static void AddPlayer(Player p)
        {
            Instance.players.Add(p);
        }

        public static void RemovePlayer(int index)
        {
            // RemoveAt shifts every later player down by one, which changes their indices.
            Instance.players.RemoveAt(index);
        }

        public static void SetScore(int index, int score)
        {
            ((Player)Instance.players[index]).Score = score;
        }

        public static int GetScore(int index)
        {
            return ((Player)Instance.players[index]).Score;
        }

        public static string GetName(int index)
        {
            return ((Player)Instance.players[index]).Name;
        }

        public static string GetDescription(int index)
        {
            return ((Player)Instance.players[index]).Description;
        }
        
        public static string GetAvatar(int index)
        {
            return ((Player)Instance.players[index]).Avatar;
        }

        public static void SetState(int index, PlayerState p)
        {
            ((Player)Instance.players[index]).State = p;
        }

        public static PlayerState GetState(int index)
        {
            return ((Player)Instance.players[index]).State;
        }

        public static void SetKey(int index, Key k)
        {
            ((Player)Instance.players[index]).BuzzerKey = k;
        }

        public static Key GetKey(int index)
        {
            return ((Player)Instance.players[index]).BuzzerKey;
        }

        public static int Count
        {
            get { return Instance.players.Count; }
        }

        public static int Answering
        {
            get
            {
                // Returns the first player, by index, whose state is answering, or -1 when there
                // is none. gsInGame allows buzzing only when this is -1.
                int found = -1;
                for (int i = 0; i < Instance.players.Count; i++)
                    if (((Player)Instance.players[i]).State == PlayerState.answering)
                    {
                        found = i;
                        break;
                    }
                return found;
            }
        }
        
        public static ArrayList Winners
        {
            get
            {
                ArrayList arr = new ArrayList();
                // max starts at 0, so a player with a negative score is never listed. Scores of 2,
                // 5, 5, 1 give the two players with 5; all zero scores give every player; all
                // negative scores give an empty list.
                int max = 0;
                foreach (Player p in Instance.players)
                {
                    if (p.Score > max)
                    {
                        max = p.Score;
                        // A new highest score discards the players gathered for the old one.
                        arr.Clear();
                        arr.Add(p);
                    }
                    else if (p.Score == max)
                        arr.Add(p);
                }
                return arr;
            }
        }

        private PlayerManager()
        {
            players = new ArrayList();
        }
    }
}
