/*
 * Turns Unity's mouse callbacks into inspector events: MouseDown fires on press over the collider,
 * and MouseUp only on release over that same collider.
 */
using UnityEngine;
using UnityEngine.Events;
namespace Util
{
	public class MyButton :  MonoBehaviour{
		[Header("手指按下")]
		public UnityEvent MouseDown;
		[Header("手指抬起")]
		public UnityEvent MouseUp;
		void Awake(){

			if (MouseDown == null) {
				MouseDown = new UnityEvent ();
			}
			if (MouseUp == null) {
				MouseUp = new UnityEvent ();
			}

		}
		void OnMouseDown(){
			MouseDown.Invoke ();
		}
		void OnMouseUpAsButton(){
			MouseUp.Invoke ();
		}


	}
}
