/*
 * This tracks which touch owns a clickable object. SetTouchID stores an ID unless the static
 * CantClick flag blocks it. Each Update, if this object holds a non-negative ID and no touches
 * remain, every TouchFrame in the scene is reset to int.MinValue. A subclass that overrides Update
 * must call this base version to keep that reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TouchFrame : MonoBehaviour
{
    /// <summary>
    /// int.MinValue means no touch is assigned.
    /// </summary>
    public int TouchID = int.MinValue;
    /// <summary>
    /// 还能不能点击
    /// </summary>
    public static bool CantClick = false;
    /// <summary>
    /// 设置触摸Id
    /// </summary>
    /// <param name="ID"></param>
    /// <returns></returns>
    public bool SetTouchID(int ID)
    {
        if (CantClick)
            return false;
        TouchID = ID;
        return true;
    }

    /// <summary>
    /// 初始化
    /// </summary>
    protected void Init()
    {
        List<TouchFrame> touchFrames = new List<TouchFrame>(FindObjectsOfType<TouchFrame>());
        foreach (TouchFrame frame in touchFrames)
        {
            frame.TouchID = Int32.MinValue;
        }
    }

    /// <summary>
    /// 注意有点击效果的物品 都继承本类
    /// </summary>
    protected virtual void Update()
    {
        // The check depends on touch IDs being non-negative, so int.MinValue never triggers a
        // reset.
        if (TouchID >= 0 && Input.touchCount == 0)
        {
            Init();
        }
    }
}
