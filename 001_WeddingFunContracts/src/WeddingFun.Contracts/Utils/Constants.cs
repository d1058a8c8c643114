/*
 * Holds shared values: round and question durations, first-round limits, fixed Ids for competitors
 * and rounds, settings keys, and the folder layout for stored data. The path properties build
 * paths from the common application data folder down to Database and Images. Each DirectoryInfo
 * property creates its folder on every access when the folder is missing.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;

namespace WeddingFun.Contracts.Utils
{
    public sealed class Constants
    {
        public static readonly TimeSpan ROUND_DURATION = TimeSpan.FromMinutes(20);
        public static readonly TimeSpan QUESTION_DURATION = TimeSpan.FromSeconds(30);

        public static readonly int FIRST_ROUND_MAX_DOMAINS = 7;
        public static readonly int FIRST_ROUND_MAX_VALUATIONS = 5;

        public static readonly string APPLICATION_NAME = "Wedding Battle";

        /// <summary>
        /// CompetitorModel derives IsBride and IsGroom from these two Ids.
        /// </summary>
        public static readonly int ID_BRIDE = 1;
        public static readonly int ID_GROOM = 2;

        public static readonly int ID_FIRST_ROUND = 1;
        public static readonly int ID_SECOND_ROUND = 2;
        public static readonly int ID_THIRD_ROUND = 3;

        /// <summary>
        /// Every model here except CompetitorModel starts its Id at this value.
        /// </summary>
        public static readonly int ID_DEFAULT = -1;

        public static readonly int THIRD_ROUND_DEFAULT_SCORE = 100;
        public static int THIRD_ROUND_MAX_TASKS = 5;

        public static readonly string SETTINGS_THIRD_ROUND_BY_MICROPHONE = "SETTINGS_THIRD_ROUND_BY_MICROPHONE";
        public static readonly string SETTINGS_THIRD_ROUND_DEVICE = "SETTINGS_THIRD_ROUND_DEVICE";
        public static readonly string DEFAULT_AUDIO_ID = "DEFAULT_AUDIO_ID";

        /// <summary>
        /// A new Regex is built on each read; it matches runs of characters other than digits, '.'
        /// and '-', e.g. the "pts" in "10pts".
        /// </summary>
        public static Regex VALUATION_REGEX { get { return new Regex("[^0-9.-]+"); } }
        public static string DatabaseFileExtension { get { return ".wfd"; } }
        public static string WorkspacePath { get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), "NorriVik", "Wedding Battle") + Path.DirectorySeparatorChar; } }
        public static DirectoryInfo WorkspaceDirectory { get { return GetOrCreateDirectory(WorkspacePath); } }
        public static string DatabasePath { get { return Path.Combine(WorkspacePath, "Database") + Path.DirectorySeparatorChar; } }
        public static DirectoryInfo DatabaseDirectory { get { return GetOrCreateDirectory(DatabasePath); } }
        public static string ImagesPath { get { return Path.Combine(DatabasePath, "Images") + Path.DirectorySeparatorChar; } }
        public static DirectoryInfo ImagesDirectory { get { return GetOrCreateDirectory(ImagesPath); } }

        private static DirectoryInfo GetOrCreateDirectory(string path)
        {
            // A fresh DirectoryInfo is returned below because this instance caches Exists from
            // before the Create call.
            DirectoryInfo directory = new DirectoryInfo(path);

            if (!directory.Exists)
            {
                directory.Create();
            }

            return new DirectoryInfo(path);
        }
    }
}
