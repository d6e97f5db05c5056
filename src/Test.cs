/*
 * Collects the local position, parent name and name of every object named yi1_0 through yi20_4,
 * grouped under its yi index, and logs the whole set as JSON.
 */
using UnityEngine;
using Newtonsoft.Json;

// 让脚本在编辑器和游戏运行状态都可以执行
[ExecuteInEditMode]
public class Test : MonoBehaviour {

	// Use this for initialization
	void Start () {
        ClothDic dic = new ClothDic();
        for (int i = 1; i <= 20; i++)
        {
            ClothDataDic cdd = new ClothDataDic();
            for (int j = 0; j < 5; j++)
            {
                // The inner loop stops at the first missing index, so if yi3_2 is absent, yi3_3
                // and yi3_4 are skipped.
                if (GameObject.Find("yi" + i + "_" + j) == null)
                {
                    break;
                }
                Transform tf = GameObject.Find("yi" + i + "_" + j).transform;
                ClothData cd = new ClothData();
                cd.ParentName = tf.parent.name;
                cd.Pos = tf.localPosition;
                cd.name = tf.name;
                cdd.clothDataDic.Add(tf.parent.name, cd);
            }
            dic.Dic.Add("yi" + i, cdd);
        }
        Debug.Log(JsonConvert.SerializeObject(dic));
	}
}
