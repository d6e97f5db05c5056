/*
 * When loaded, sets the sorting order of the first child to 1 and of that child's first child to
 * 2, then removes this component on Start.
 */
using UnityEngine;

// 让脚本在编辑器和游戏运行状态都可以执行
[ExecuteInEditMode]
public class Tools : MonoBehaviour {

	// Use this for initialization
	void Awake ()
    {
        transform.GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 1;
        transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().sortingOrder = 2;
    }
    public GameObject Prefab;
	void Start () {
        print("成功！");
        DestroyImmediate(this);
	}
}
