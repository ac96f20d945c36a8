/*
 * Serializable save data holding an array of LevelSaveData; its SDInstall implementation has an
 * empty body.
 */
using System;
using UnityEngine;

/// <summary>
/// 用于控制游戏中的储存数据
/// </summary>
[Serializable]
public class GameSaveData : ISDInstall
{
    [NonReorderable]
    public LevelSaveData[] LevelSD;

    public void SDInstall()
    {
    }
}
