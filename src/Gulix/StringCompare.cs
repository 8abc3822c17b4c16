using System;

namespace Gulix
{
    /// <summary>
    /// Measures how far apart two strings are
    /// </summary>
    public sealed class StringCompare
    {
        /// <summary>
        /// The edit distance: the fewest insertions, deletions and substitutions of one
        /// character that turn a into b
        /// </summary>
        public static int Levenshtein(string a, string b)
        {
            // previous[j] is the distance from the first i-1 characters of a to the first j of b.
            int[] previous = new int[b.Length + 1];
            int[] current = new int[b.Length + 1];
            for (int j = 0; j <= b.Length; j++)
                previous[j] = j;
            for (int i = 1; i <= a.Length; i++)
            {
                current[0] = i;
                for (int j = 1; j <= b.Length; j++)
                {
                    int substitution = previous[j - 1] + (a[i - 1] == b[j - 1] ? 0 : 1);
                    current[j] = Math.Min(substitution, Math.Min(previous[j], current[j - 1]) + 1);
                }
                int[] swap = previous;
                previous = current;
                current = swap;
            }
            return previous[b.Length];
        }
    }
}
