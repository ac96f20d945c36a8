/*
 * Scene-wide data holder that sets shared settings and static references when the scene starts. It
 * also starts the save system. Awake fills the statics and loads the save, and Start installs it,
 * so other scripts can use odata and staticsd from their own Start.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;
using Steamworks;

//数据占位
public class DataPlaceHolder_Script : MonoBehaviour
{
    //谜题碎片样本
    public GameObject PuzzleShardSample;
    //关卡数据，内含多个，营造游戏内容
    [NonReorderable]
    public LevelDataHold[] LevelList;
    //工具类对象
    public static DataPlaceHolder_Script odata;
    //关卡选择页的关卡图列表的父对象
    public Transform LevelChooseList;
    //live2d替换用的AnimeController
    public AnimatorOverrideController Live2dOverrideController;
    //声音数据
    public AudioClip[] SoundList;
    public string WebUrp;//网络链接
    public bool AssetImportLock;//AB包锁


    //打乱谜题块总开关
    public bool PuzzleRemix = true;

    private void Awake()
    {
        SettingControl_Script.FPSLimit = 60;
        SettingControl_Script.VSyncCount = 1;
        //对象赋值
        odata = this;
        //主音效混音器赋值
        SettingControl_Script.MainMixer = Resources.Load<AudioMixer>("Main");
        //谜题块父对象赋值
        PuzzleController_Script.PuzzleShard = PuzzleShardSample;
        // Needs a scene object named "SaveLoadData" that carries CustomSaveData_Script. Loading
        // happens here in Awake so that the later SDInstall in Start works on the loaded data.
        CustomSaveData_Script.staticsd = GameObject.Find("SaveLoadData").GetComponent<CustomSaveData_Script>();
        CustomSaveData_Script.staticsd.SDLoad();

    }
    private void Start()
    {
        CustomSaveData_Script.staticsd.SDInstall(); //初始化
    }
    private void OnApplicationPause(bool pause)
    {
        // Passes Unity's pause flag straight on, true while the app is in the background.
        SettingControl_Script.BackgroundPaused = pause;
    }

}
