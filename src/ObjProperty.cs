/*
 * Stores snapshots of an object's parent, position, rotation, scale and a sleep flag in
 * ObjDataDic, keyed by string. Init adds one snapshot for each StartData entry, using that entry's
 * start parent and its position with the object's own rotation and scale. _SetData records the
 * current transform under a key and replaces any earlier entry. _GetData returns null and
 * _RemoveData does nothing for an unknown key. destroy takes the object's Collider2D out of
 * ColliderController.AreaList before destroying it.
 */
using System.Collections.Generic;
using UnityEngine;
using System;

public class ObjProperty : MonoBehaviour {

    public Dictionary<string, ObjData> ObjDataDic = new Dictionary<string, ObjData>();
    protected float weight;

    protected internal ObjType type;


    protected Collider2D Collider2d;


    protected bool HasArmature;

    public List<StartParentData> StartData;

    public virtual void destroy() {
        if(Collider2d != null)
        {
            ColliderController.AreaList.Remove(Collider2d);
        }
        Destroy(gameObject);
    }

    public virtual void Init()
    {
        for (int i = 0; i < StartData.Count; i++)
        {
            ObjData temp = new ObjData(StartData[i].StartParent, StartData[i].StartParent.position, transform.eulerAngles, transform.localScale, false);
            // Dictionary.Add throws on a key that is already present, so each Sn in StartData must
            // be unique and Init must not run twice on the same object.
            ObjDataDic.Add(StartData[i].Sn, temp);
        }
    }

    public virtual void _SetData(string SN, bool IsSleep = false)
    {
        // Position is stored in world space while scale is the local scale.
        ObjData temp = new ObjData(transform.parent, transform.position, transform.eulerAngles, transform.localScale, IsSleep);
        if (ObjDataDic.ContainsKey(SN))
        {
            ObjDataDic[SN] = temp;
        }
        else
        {
            ObjDataDic.Add(SN, temp);
        }

    }

    /// <summary>
    /// 获取数据
    /// </summary>
    /// <param name="SN"></param>
    /// <returns></returns>
    public virtual ObjData _GetData(string SN)
    {
        if (ObjDataDic.ContainsKey(SN))
        {
            return ObjDataDic[SN];
        }
        else
        {
            return null;
        }
    }

    public virtual void _RemoveData(string Sn)
    {
        if (ObjDataDic.ContainsKey(Sn))
        {
            ObjDataDic.Remove(Sn);
        }
    }

}

[Serializable]
public class StartParentData
{
    public Transform StartParent;
    public string Sn;
}

/// <summary>
/// As a class, each ObjData returned by _GetData is the stored instance itself, so changing its
/// fields changes the saved snapshot.
/// </summary>
public class ObjData
{
    public Transform Parent;
    public Vector3 Position;
    public Vector3 eulerAngles;
    public Vector3 LocalScale;
    public bool IsSleep;

    public ObjData(Transform Parent, Vector3 Position, Vector3 eulerAngles, Vector3 LocalScale, bool IsSleep)
    {
        this.Parent = Parent;
        this.Position = Position;
        this.eulerAngles = eulerAngles;
        this.LocalScale = LocalScale;
        this.IsSleep = IsSleep;
    }
}
