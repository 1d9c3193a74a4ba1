/*
 * Abbreviates a name to the first character of each space-separated word, skipping empty words
 * from repeated spaces, so "Real  Madrid CF" gives "RMC".
 */
using UnityEngine;

namespace StringExt
{
    public static class StringExt
    {
        public static string GetAbbreviation(this string teamName)
        {
            string result = string.Empty;

            string[] words = teamName.Split(' ');

            foreach (string word in words)
                if (word.Length > 0)
                    result += word[0];

            return result;
        }
    }
}
