/*
 * Lays out copies of Prefab as child objects in a grid of ObjectIntanceSort columns by rows,
 * spaced by ObjectDistanceSort, optionally centred on the parent and with rows running downward.
 * SortUpdate adds children until there are enough, positions and activates the first columns×rows
 * in row order, and deactivates the rest; DestoryPrefab removes every child with DestroyImmediate.
 */
using UnityEngine;

/// <summary>
/// 这个脚本用于生成网格状的物体，它实现了：复制某个物体、对他们进行网格状排布、对他们中的数量进行更改。<br />
/// 使用方式：给定物体复制，设定某东西复制的列宽和行宽；使用时可以控制排列的间隙、放大系数；也可以反向的放置这些东西。<br />
/// 注意：在实际应用中可以在编辑器调用相关方法、通过不同种类的方式来实现。
/// </summary>
public class ObjectSortInstall_Script : MonoBehaviour
{
    public GameObject Prefab;
    /// <summary>
    /// 生成物体的数量
    /// </summary>
    public Vector2 ObjectIntanceSort = Vector2.one;
    /// <summary>
    /// 生成物体的间隔
    /// </summary>
    public Vector2 ObjectDistanceSort = Vector2.one;
    /// <summary>
    /// 生成物体的放大/缩小系数
    /// </summary>
    public Vector2 ObjectLocalScale = Vector2.one;
    /// <summary>
    /// 生成物体的排布是否居中
    /// </summary>
    public bool Center;
    /// <summary>
    /// 生成物体的排布是否反方向
    /// </summary>
    public bool YReverse;

    /// <summary>
    /// 删除预设物体
    /// </summary>
    public void DestoryPrefab()
    {
        // Walks from the last index down so removing a child does not shift the indices still to
        // visit.
        for (int i = transform.childCount - 1; i >= 0; i--)
        {
            DestroyImmediate(transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// 物体排布的具体流程
    /// </summary>
    public void SortUpdate()
    {
        int a = 1;
        if (YReverse)
        {
            a = -1;
        }
        Vector2 center = Vector2.zero;
        if (ObjectIntanceSort.x > 1)
        {
            // The centre offset is half the grid's span: 3 columns 2 apart sit at 0, 2 and 4,
            // centre.x is 2, and centring moves them to -2, 0 and 2.
            center.x = ((ObjectIntanceSort.x - 1) * ObjectDistanceSort.x / 2);
        }
        if (ObjectIntanceSort.y > 1)
        {
            center.y = a * ((ObjectIntanceSort.y - 1) * ObjectDistanceSort.y / 2);
        }
        if (Prefab == null)
        {
            return;
        }
        // Children are only ever added here, never destroyed, so shrinking the grid leaves the
        // extras to be deactivated by the loop below.
        while (transform.childCount < ObjectIntanceSort.x * ObjectIntanceSort.y)
        {
            Instantiate(Prefab, transform);
        }
        int c = 0;
        for (int Y = 0; Y < ObjectIntanceSort.y; Y++)
        {
            for (int X = 0; X < ObjectIntanceSort.x; X++)
            {
                Vector2 pos = ObjectDistanceSort * new Vector2(X, a * Y);
                if (Center)
                {
                    pos -= center;
                }
                Transform child = transform.GetChild(c);
                if (!child.gameObject.activeSelf)
                {
                    child.gameObject.SetActive(true);
                }
                child.localScale = ObjectLocalScale * Prefab.transform.localScale;
                child.localPosition = pos;
                c++;
            }
        }
        for (int u = c; u < transform.childCount; u++)
        {
            Transform child = transform.GetChild(u);
            if (child.gameObject.activeSelf)
            {
                child.gameObject.SetActive(false);
            }
        }

    }

}
