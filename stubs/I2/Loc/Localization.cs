// Stand-in for the localization plug-in (I2.Loc): language sources, the current language, and the
// right-to-left and Devanagari text helpers. Contextual letter shaping is left out.
using System.Collections.Generic;
using System.Text;
using UnityEngine;

namespace I2.Loc
{
    public class LanguageSource : MonoBehaviour
    {
        public List<string> languages = new List<string>();
    }

    public static class LocalizationManager
    {
        static List<LanguageSource> sources = new List<LanguageSource>();

        public static string CurrentLanguage { get; set; }

        public static List<LanguageSource> Sources
        {
            get
            {
                sources.RemoveAll(source => source == null);
                return sources;
            }
        }

        public static void UpdateSources()
        {
            sources.Clear();
            foreach (MonoBehaviour behaviour in Engine.behaviours)
            {
                if (behaviour is LanguageSource)
                {
                    sources.Add((LanguageSource)behaviour);
                }
            }
        }

        /// <summary>
        /// SkipDisabled is ignored here, so every language of every source is listed. I2
        /// Localization leaves out languages marked disabled when it is true.
        /// </summary>
        public static List<string> GetAllLanguages(bool SkipDisabled)
        {
            List<string> languages = new List<string>();
            foreach (LanguageSource source in Sources)
            {
                foreach (string language in source.languages)
                {
                    if (!languages.Contains(language))
                    {
                        languages.Add(language);
                    }
                }
            }
            return languages;
        }

        public static bool HasLanguage(string Language, bool AllowDiscartingRegion, bool Initialize, bool SkipDisabled)
        {
            if (Initialize && Sources.Count == 0)
            {
                UpdateSources();
            }
            foreach (string language in GetAllLanguages(SkipDisabled))
            {
                if (language == Language || (AllowDiscartingRegion && WithoutRegion(language) == WithoutRegion(Language)))
                {
                    return true;
                }
            }
            return false;
        }

        static string WithoutRegion(string language)
        {
            int region = language.IndexOf(" (");
            return region < 0 ? language : language.Substring(0, region);
        }
    }

    public static class HindiFixer
    {
        public static string Fix(string text)
        {
            char[] chars = text.ToCharArray();
            for (int i = 1; i < chars.Length; i++)
            {
                if (chars[i] == '\u093F')
                {
                    chars[i] = chars[i - 1];
                    chars[i - 1] = '\u093F';
                }
            }
            return new string(chars);
        }
    }

    public static class RTLFixerTool
    {
        public static bool showTashkeel = true;
        public static bool useHinduNumbers = true;

        public static string FixLine(string str)
        {
            StringBuilder line = new StringBuilder();
            for (int end = str.Length - 1; end >= 0; end--)
            {
                int start = end;
                while (start > 0 && char.IsDigit(str[end]) && char.IsDigit(str[start - 1]))
                {
                    start--;
                }
                for (int i = start; i <= end; i++)
                {
                    char c = str[i];
                    if (!showTashkeel && c >= '\u064B' && c <= '\u0652')
                    {
                        continue;
                    }
                    if (useHinduNumbers && c >= '0' && c <= '9')
                    {
                        c = (char)(c - '0' + '\u0660');
                    }
                    line.Append(c);
                }
                end = start;
            }
            return line.ToString();
        }
    }
}
