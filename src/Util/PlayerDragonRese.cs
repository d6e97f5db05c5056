/*
 * Plays a named DragonBones animation once on the attached UnityArmatureComponent and raises
 * PlayEvent when it starts. Update polls DragonBonesUtil each frame, and when the animation
 * finishes it switches back to the default animation and raises OverEvent.
 */
using DragonBones;
using UnityEngine;
using UnityEngine.Events;
namespace Util
{
	/// <summary>
	/// 播放特定逆骨的方法类
	/// </summary>
	public class PlayerDragonRese : MonoBehaviour{

		[SerializeField]
		[Header("默认状态动画的名字")]
		string DefaulStateName;
		UnityArmatureComponent UAC;
		DragonBones.AnimationState PlayState;
		public UnityEvent PlayEvent; 
		public UnityEvent OverEvent; 
		void Awake()
		{
			if (PlayEvent==null) {
				PlayEvent=new UnityEvent();
			}
			if (OverEvent==null) {
				OverEvent=new UnityEvent();
			}
			UAC = GetComponent<UnityArmatureComponent>();
		}

		void Update(){
			DragonBonesUtil.DragonPlayFinish(ref PlayState,delegate{
				if (!string.IsNullOrWhiteSpace(DefaulStateName)&&!string.IsNullOrEmpty(DefaulStateName))
				UAC.animation.Play(DefaulStateName);

				OverEvent.Invoke();
			});

		}

		public void Play(string PlayStateName){

			if (!string.IsNullOrEmpty(PlayStateName)&&!string.IsNullOrWhiteSpace(PlayStateName)) {
				print (PlayStateName + name);
				// Storing the returned state is what arms the completion check; while PlayState is
				// null, the poll in Update does nothing.
				PlayState = UAC.animation.Play (PlayStateName);
				PlayState.playTimes = 1;
				PlayEvent.Invoke ();
			}

		}







	}
}
