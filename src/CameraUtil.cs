/*
 * Shrinks the orthographic size on screens wider than 16:9 so the visible width matches 1920x1080.
 */
using UnityEngine;

public class CameraUtil : MonoBehaviour {

	private float width=1920;
	private float height=1080;
	
	void Awake() {
        //通过修改摄像机的正交大小调整视距
        if ((float)Screen.width/Screen.height > 1.7777778f)
        {
            float size = GetComponent<Camera>().orthographicSize;
            print("aa:" + size);
            // For 2340x1080 the factor is (1080/2340)/(1080/1920) ≈ 0.82, so a size of 5 becomes
            // about 4.1.
            size *= (float)Screen.height / Screen.width / (height / width);
            print("bb:" + size);
            GetComponent<Camera>().orthographicSize = size;
        }
	}
}
