/*
 * Saved progress for one level: whether it has been cleared.
 */
using UnityEngine;

[System.Serializable]
public class LevelSaveData
{
    //通关了不？
    public bool ClearedSD;

}
