/*
 * Each call to translate reads Configuration.language afresh, so a language change takes effect on
 * the next call without a restart. When that language differs from the one last loaded,
 * loadDictionary reads the whole file once and translate keeps the map until the language changes
 * again. An empty or null language, a null text and a text with no entry all come back unchanged.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Windows.Forms;
using velveTo.Public;

namespace velveTo.Helper
{
    /// <summary>
    /// Translates the program's Chinese texts into Configuration.language with the dictionary
    /// Languages/&lt;language&gt;.txt beside the program (lines "中文=translation", "\n" for a line
    /// break, '#' starts a comment). Without such a file (Chinese itself) texts stay as they are.
    /// </summary>
    public class LanguageUtil
    {
        /// <summary>
        /// Guards dict and loadedLanguage together, so no caller can see the name of one language
        /// paired with the map of another.
        /// </summary>
        private static readonly object dictLock = new object();
        /// <summary>
        /// Starts as null, so the first call with a language set always loads.
        /// </summary>
        private static string loadedLanguage;
        private static Dictionary<string, string> dict;

        public static string translate(string text)
        {
            string language = Configuration.language;
            if (text == null || String.IsNullOrEmpty(language))
            {
                return text;
            }
            lock (dictLock)
            {
                if (language != loadedLanguage)
                {
                    // The result is null when the file is missing, but loadedLanguage is still
                    // set, so the disk is not checked again for that language until the setting
                    // changes.
                    dict = loadDictionary(language);
                    loadedLanguage = language;
                }
                string translated;
                if (dict != null && dict.TryGetValue(text, out translated))
                {
                    return translated;
                }
            }
            return text;
        }

        private static Dictionary<string, string> loadDictionary(string language)
        {
            // Path.GetFileName drops any folder part of the setting, so a value such as "..\x"
            // still looks up Languages\x.txt; Trim removes surrounding spaces.
            string file = Path.Combine(Path.Combine(Application.StartupPath, "Languages"), Path.GetFileName(language.Trim()) + ".txt");
            if (!File.Exists(file))
            {
                return null;
            }
            Dictionary<string, string> d = new Dictionary<string, string>();
            foreach (string line in File.ReadAllLines(file, Encoding.UTF8))
            {
                int eq = line.IndexOf('=');
                // eq of -1 (no '=') or 0 (empty key) skips the line, as does a line starting with
                // '#'.
                if (line.StartsWith("#") || eq <= 0)
                {
                    continue;
                }
                // The split is at the first '=', so "a=b=c" maps "a" to "b=c". A later line with
                // the same key replaces the earlier one.
                d[line.Substring(0, eq).Replace("\\n", "\n")] = line.Substring(eq + 1).Replace("\\n", "\n");
            }
            return d;
        }
    }
}
