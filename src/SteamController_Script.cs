/*
 * Wraps Steamworks calls for achievements, the overlay browser and Remote Storage. Each call is
 * skipped when SteamManager reports Steam is not initialized, in which case CloudFileRead returns
 * null and CloudFileExists returns false.
 */
using UnityEngine;
using Steamworks;


public static class SteamController_Script
{
    /// <summary>
    /// 解锁 Steam 成就
    /// </summary>
    /// <param name="ID"></param>
    public static void AchUnlock(string ID)
    {
        if (SteamManager.Initialized)
        {
            SteamUserStats.GetAchievement(ID, out bool a);
            // Only an achievement not already held is set, and StoreStats then sends it to Steam.
            if (!a)
            {
                SteamUserStats.SetAchievement(ID);
                SteamUserStats.StoreStats();
            }
        }
    }
    /// <summary>
    /// 在游戏内部打开Steam网页
    /// </summary>
    /// <param name="url"></param>
    public static void OpenWebPage(string url)
    {
        if (SteamManager.Initialized)
        {
            SteamFriends.ActivateGameOverlayToWebPage(url);
        }
    }

    /// <summary>
    /// 上传文件到云端
    /// </summary>
    public static void CloudFileWriteAsync(string FileName,string content)
    {
        if (SteamManager.Initialized)
        {
            // The string is converted to bytes twice, once for the data and once for its length;
            // the returned call handle is not kept, so completion is never observed here.
            SteamRemoteStorage.FileWriteAsync(FileName, content.ToBytes(), (uint)content.ToBytes().Length);
        }
    }
    /// <summary>
    /// 读取云端文件
    /// </summary>
    public static string CloudFileRead(string FileName)
    {
        if (SteamManager.Initialized)
        {
            int n = SteamRemoteStorage.GetFileSize(FileName);
            byte[] b = new byte[n];
            SteamRemoteStorage.FileRead(FileName, b, n);
            return Extension_Script.BytesToString(b);
        }
        return null;
    }

    /// <summary>
    /// 判断云端是否有某文件
    /// </summary>
    /// <returns></returns>
    public static bool CloudFileExists(string FileName)
    {
        if (SteamManager.Initialized)
        {
            return SteamRemoteStorage.FileExists(FileName);
        }
        return false;
    }
}
