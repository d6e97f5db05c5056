/*
 * Loads the Clothjson text asset from Resources on Start and deserializes it with Json.NET into a
 * two-level dictionary. Each outer key maps to a ClothDataDic, whose inner dictionary maps keys to
 * ClothData entries. Each entry holds a name, a position and a parent name.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.UI;
public class Cloth : MonoBehaviour
{
    public Dictionary<string, ClothDataDic> Cloths_Dic = new Dictionary<string, ClothDataDic>();
    Dictionary<string, ClothData> clothDataDic;
    private void Start()
    {
        ClothDic clothDic=JsonConvert.DeserializeObject<ClothDic>(Resources.Load<TextAsset>("Clothjson").text);
      
       Cloths_Dic = clothDic.Dic;
    }
}
/// <summary>
/// 序列化用的
/// </summary>
[Serializable]
public class ClothDic
{
    public  Dictionary<string, ClothDataDic> Dic = new Dictionary<string, ClothDataDic>();

}
[Serializable]
public class ClothDataDic
{
    public Dictionary<string, ClothData> clothDataDic = new Dictionary<string, ClothData>();

}

[Serializable]
public class ClothData
{
    public string name;
    public Vector3 Pos;
    public string ParentName;
}
