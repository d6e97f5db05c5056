/*
 * Helper for DragonBones animations that is meant to be called every frame with a reference to an
 * AnimationState. It forces a single play-through. Once the state stops playing, it clears the
 * caller's reference through ref and invokes the callback, so the callback fires once per play.
 */
using UnityEngine;
namespace Util
{
    /// <summary>
    /// 动画播放完回调
    /// </summary>
   public delegate void DragonCallBack();
    public class DragonBonesUtil : MonoBehaviour
    {
        /// <summary>
        /// 当前动画播放结束回调方法
        /// </summary>
        /// <param name="animationState"></param>
        /// <param name="CallBack"></param>
        public static void DragonPlayFinish(ref DragonBones.AnimationState animationState, DragonCallBack CallBack)
        {
            //如果有动画
            if (animationState!=null)
            {
                //进行播放一次
                animationState.playTimes = 1;
                //让当前play成为局部，如果 isPlaying 为假播放完毕
                if (!animationState.isPlaying)
                {
                    //局部回归null
                    animationState = null;
                    //执行回调
					CallBack.Invoke();
                    Debug.Log("回调执行成功！！！");

                }
            }
        }


    }
}
