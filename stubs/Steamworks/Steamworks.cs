// Stand-in for Steamworks (not Steam): the cloud is a local folder, set by STEAM_CLOUD_DIR and by
// default beside the player; achievements are kept in that folder; the overlay prints its page.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Steamworks
{
    public static class SteamManager
    {
        /// <summary>
        /// Always true in this stub; in Steamworks.NET's SteamManager it is true only after the
        /// Steam API has started.
        /// </summary>
        public static bool Initialized => true;
    }

    public static class SteamRemoteStorage
    {
        public static string Folder => Environment.GetEnvironmentVariable("STEAM_CLOUD_DIR") ?? Path.Combine(AppContext.BaseDirectory, "SteamCloud");
        static string PathOf(string file) => Path.Combine(Folder, file);

        /// <summary>
        /// Writes at once and returns nothing in this stub, whereas Steamworks.NET returns an API
        /// call handle and finishes the write later.
        /// </summary>
        public static void FileWriteAsync(string pchFile, byte[] pvData, uint cubData)
        {
            Directory.CreateDirectory(Folder);
            File.WriteAllBytes(PathOf(pchFile), pvData.Take((int)cubData).ToArray());
        }
        public static bool FileExists(string pchFile) => File.Exists(PathOf(pchFile));
        public static int GetFileSize(string pchFile) => FileExists(pchFile) ? (int)new FileInfo(PathOf(pchFile)).Length : 0;
        public static int FileRead(string pchFile, byte[] pvData, int cubDataToRead)
        {
            if (!FileExists(pchFile)) { return 0; }
            byte[] b = File.ReadAllBytes(PathOf(pchFile));
            int n = Math.Min(Math.Min(b.Length, cubDataToRead), pvData.Length);
            Array.Copy(b, pvData, n);
            return n;
        }
    }

    public static class SteamUserStats
    {
        static readonly HashSet<string> set = new HashSet<string>();
        static string StoreFile => Path.Combine(SteamRemoteStorage.Folder, "achievements.txt");
        static IEnumerable<string> Stored => File.Exists(StoreFile) ? File.ReadAllLines(StoreFile) : Array.Empty<string>();

        public static bool GetAchievement(string pchName, out bool pbAchieved)
        {
            pbAchieved = set.Contains(pchName) || Stored.Contains(pchName);
            return true;
        }
        public static bool SetAchievement(string pchName)
        {
            set.Add(pchName);
            return true;
        }
        /// <summary>Writes the achievements set since the last store to the folder.</summary>
        public static bool StoreStats()
        {
            Directory.CreateDirectory(SteamRemoteStorage.Folder);
            File.WriteAllLines(StoreFile, Stored.Union(set));
            set.Clear();
            return true;
        }
    }

    public static class SteamFriends
    {
        public static void ActivateGameOverlayToWebPage(string pchURL)
        {
            Console.WriteLine("Steam overlay: " + pchURL);
        }
    }
}
