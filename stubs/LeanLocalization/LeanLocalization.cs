// Stand-in for Lean Localization: phrases read from the game's phrase table Phrases.tsv (a column per language).
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

namespace Lean.Localization
{
    /// <summary>
    /// Loads Phrases.tsv on first use: row one names the languages, and each later row is keyed by
    /// its first column. Unknown names come back unchanged.
    /// </summary>
    public class LeanLocalization
    {
        public static readonly List<string> CurrentLanguages = new List<string>();
        static readonly Dictionary<string, string[]> phrases = new Dictionary<string, string[]>();

        public static string CurrentLanguage { get; set; } = "English";

        static LeanLocalization()
        {
            string[] lines = File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Phrases.tsv"));
            CurrentLanguages.AddRange(lines[0].Split('\t')[1..]);
            foreach (string line in lines[1..])
            {
                if (line.Length > 0)
                {
                    string[] columns = line.Split('\t');
                    phrases[columns[0]] = columns;
                }
            }
            Engine.resetHooks.Add(() => CurrentLanguage = "English");
        }

        public static string GetTranslationText(string name)
        {
            string[] columns;
            return name != null && phrases.TryGetValue(name, out columns) ? columns[CurrentLanguages.IndexOf(CurrentLanguage) + 1] : name;
        }
    }
}
