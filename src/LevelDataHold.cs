/*
 * Per-level puzzle data: the image, its icon and texture, a scale, and the grid piece counts.
 */
using UnityEngine;

[System.Serializable]
public class LevelDataHold
{
    //谜题图片
    public Sprite Sprite;
    public Sprite Icon;
    //谜题图片的材质
    public Texture2D Texture;
    //谜题图片相对比例
    public float relativescale;
    //谜题块水平数量（影响碎片数量）
    public int unitxcount = 2;
    //谜题块竖直数量（影响碎片数量）
    public int unitycount = 2;
}
