using UnityEngine;
namespace Util
{
	public class SpriteDrag : MonoBehaviour {
		private SpriteRenderer SR;
		public bool isDrag = false;
		public Vector2 offset;
		// Use this for initialization
		void Start () {
			SR = GetComponent<SpriteRenderer> ();
		}

		// Update is called once per frame
		void Update () {
			//获取鼠标的位置
			Vector2 mousePos = Camera.main.ScreenToWorldPoint (Input.mousePosition);
			//获取鼠标左键按下
			if (Input.GetMouseButtonDown (0)) {
				
				//判断鼠标是否点中精灵
				if (SR.bounds.Contains (mousePos)) {
					isDrag = true;
				}
			}
			//当确认点中精灵,并按住鼠标不松手，就可以移动精灵
			if (isDrag) {
				// Offset is added to the cursor position as is; no grab offset is captured when
				// the press lands.
				transform.position = mousePos + offset;
			}
			//如果鼠标左键抬起
			if (Input.GetMouseButtonUp (0)) {
				isDrag = false;
			}

		}
	}
}
