/*
 * Static helpers for touch and mouse input, scene loading, language detection and hierarchy
 * search, all callable without an instance. The class derives from MonoBehaviour, which is what
 * lets them call print. The touch helpers read Input's touches for the current frame, so they only
 * give useful results when called from per-frame code such as Update. SpriteBtn and
 * PointBoxSameColumn test points against SpriteRenderer bounds in world space, while TouchRay
 * needs colliders because it uses a 3D physics raycast. The search methods walk the children
 * depth-first and append to a list the caller owns.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
namespace Util
{
    public class CommonUtil:MonoBehaviour
    {
        /// <summary>
        /// Overwritten with the finger id of every Began touch that SpriteBtn examines, whether or
        /// not that touch hit the sprite.
        /// </summary>
        static int FingerID;//当前点击的手指的id
        /// <summary>
        /// 检测精灵按钮是否被点击
        /// </summary>
        /// <param name="sr"></param>
        /// <returns></returns>
        public static bool SpriteBtn(SpriteRenderer sr)
        {
            // A null renderer is reported and treated as not pressed instead of being
            // dereferenced.
            if (sr != null)
            {
                for (int i = 0; i < Input.touchCount; i++)
                {
                    // Only a touch that started this frame counts, so a finger held on the sprite
                    // yields true for just one frame.
                    if (Input.GetTouch(i).phase == TouchPhase.Began)
                    {
                        FingerID = Input.GetTouch(i).fingerId;
                        //屏幕坐标转换为世界坐标
                        Vector3 vec = Camera.main.ScreenToWorldPoint(Input.GetTouch(i).position);
                        //将点的坐标转换为指定精灵Z轴的vec，确保以2D的方式检查点击
                        Vector3 point = new Vector3(vec.x, vec.y, sr.transform.position.z);
                        //判断点击的点是否在精灵的范围
                        if (sr.bounds.Contains(point))
                        {
                            print("手指点击了！！！！" + sr.name);
                            // Returns on the first touch inside the bounds, so later touches are
                            // not examined or recorded in FingerID.
                            return true;
                        }
                    }
                }

                // Reached when there are no touches, none began this frame, or none landed inside
                // the bounds.
                return false;
            }
            else
            {
                new LogError("精灵参数为空!!!", 60, null);
                Debug.LogError("你调用了精灵按钮，但是精灵参数为空，请检查，你是否传进了一个空的SpriteRender组件");
                return false;
            }
        }

        /// <summary>
        /// 射线检测按钮/3D模型是否被按下
        /// </summary>
        /// <param name="gb"></param>
        /// <returns></returns>
        public static bool TouchRay(Vector3 pos, GameObject gb)
        {
            // pos is a screen position, such as Input.mousePosition or a touch position, and the
            // ray starts from Camera.main.
            Ray ray = Camera.main.ScreenPointToRay(pos);
            RaycastHit raycastHit;
            if (Physics.Raycast(ray, out raycastHit))
            {
                // Only the nearest collider hit is compared, so another collider in front of gb
                // makes this false even if the ray would also pass through gb.
                if (gb == raycastHit.collider.gameObject)
                {
                    print("diandaode anniu" + gb);
                    return true;
                }
            }
            return false;
        }

		/// <summary>
		/// 场景切换
		/// </summary>
		/// <param name="SceneName">目标场景名</param>
		public static void ToScene(string SceneName){
			SceneManager.LoadScene (SceneName);
		}
		/// <summary>
		/// 场景切换
		/// </summary>
		/// <param name="SceneIndex">目标场景ID</param>
		public static void ToScene(int SceneIndex){
			// The index is the scene's build index.
			SceneManager.LoadScene (SceneIndex);
		}
		/// <summary>
		/// 是否是中文，用于多语言
		/// </summary>
		public static bool IsChinese()
        {
            // The SystemLanguage value is compared by its enum name, so Chinese, ChineseSimplified
            // and ChineseTraditional count as Chinese and every other value returns false.
            string language=Application.systemLanguage.ToString();
			if (language.CompareTo ("ChineseSimplified")==0 || language.CompareTo ("ChineseTraditional")==0 || language.CompareTo ("Chinese")==0)
				return true;

			return false;
        }
        /// <summary>
        /// 返回特定的触摸点坐标
        /// 获得具体某ID号的手指
        /// </summary>
        /// <param name="fingerID">获得具体某ID号的手指</param>
        /// <param name="camera">相机</param>
        ///  <param name="WorldSpace">是否使用世界坐标，false为屏幕坐标</param>
        /// <returns></returns>
        public static Vector2 TouchPosition(int fingerID, bool WorldSpace=false, Camera camera = null)
        {
            //如果没有相机就使用默认的相机
            if (camera == null) camera = Camera.main;
            // Touches are matched by fingerId, not by array index, because a touch's index can
            // change between frames while its fingerId stays the same.
            for (int i = 0; i < Input.touchCount; i++)
            {
                //获得某个触摸手指
                Touch touch = Input.GetTouch(i);
                //检测某ID号的手指
                if (touch.fingerId == fingerID)
                {
                    //得到手指的屏幕位置
                    Vector2 pos = touch.position;
                    //查询是否转化为世界坐标
                    if(WorldSpace) pos =  camera.ScreenToWorldPoint(pos);//世界空间位置
                    return pos;
                }
            }

            // A finger not found among this frame's touches gives (0,0), since Vector3.zero
            // converts implicitly to Vector2.
            return Vector3.zero;
        }

        /// <summary>
        /// 根据触发状态返回对应闷数
        /// </summary>
        /// <param name="fingerID"></param>
        /// <returns></returns>
        public static int TouchState(int fingerID)
        {
            // Stays 0 when the finger is not touching; otherwise Began=1, Moved=2, Stationary=3,
            // Ended=4, Canceled=5, so a tap usually reads 1, then 2 or 3 on later frames, then 4.
            int state = 0;
            for (int i = 0; i < Input.touchCount; i++)
            {
                Touch touch = Input.GetTouch(i);
                if (touch.fingerId == fingerID)
                {
                    switch (touch.phase)
                    {
                        //手指触屏触发
                        case TouchPhase.Began:
                            state=1;
                            break;
                        //手指在屏幕上，但没有移动
                        case TouchPhase.Stationary:
                            state=3;
                            break;
                        //手指在屏幕上移动
                        case TouchPhase.Moved:
                            state = 2;
                            break;
                        //手指从屏幕抬起，这是一个触摸的最后一个阶段. 
                        case TouchPhase.Ended:
                            state = 4;
                            break;
                        // 系统取消跟踪触摸
                        case TouchPhase.Canceled:
                            state = 5;//取消
                            break;
                    }
                }
            }

            return state;
        }

		/// <summary>
		/// 点与精灵的范围判断（同一列）,移动卡定位起效
		/// </summary>
		/// <param name="SR">精灵对象的SR</param>
		/// <param name="Point">需要检测的点</param>
		public static bool PointBoxSameColumn(SpriteRenderer SR,Vector3 Point){
			//将点的坐标 转换为指定精灵Z轴的point
			Vector3 point = new Vector3 (Point.x, SR.transform.position.y, SR.transform.position.z);
			// The point takes y and z from the sprite's own position, so only x is tested,
			// provided that position lies inside the bounds. With bounds spanning x 2 to 4, (3,
			// 100, 0) is true and (5, 0, 0) is false.
			if (SR.bounds.Contains (point))
				return true;
			return false;
		}
        /// <summary>
        /// 获取所有子节点的所有TType组件,不用使用循环遍历赋值了，用这一个配合循环就可以直接赋值啦让TList里面存在值啦！
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="parent">父对象</param>
        /// <param name="List">TList这个对象从外不穿传过来</param>
        /// <returns></returns>
        public static List<T> FindChildAll<T>(Transform parent, ref List<T> list) where T : Object
        {
			
            // Children are visited in sibling order and each subtree is finished before the next
            // sibling. For A with children B (which has child C) and D, matches are added for B,
            // C, then D.
            if (parent.childCount > 0)
            {
                for (int i = 0; i < parent.childCount; i++)
                {
                    //是否有相应组件?
                    T com = parent.GetChild(i).GetComponent<T>();
					// Only this top level prints each child; the recursive overload does not.
					print(parent.GetChild (i).name + com);
                    // GetComponent returns only the first T on a child, so each child adds at most
                    // one entry.
                    if (com != null)
                    {
                        //有，添加
                        list.Add(com);

                    }
                    //深度优先,递归
                    FindChildAll<T>(parent.GetChild(i), ref list,i);

                }
            }
            // The caller's list is returned after appending. Existing entries are kept and nothing
            // is deduplicated, so two calls with one list add every match twice.
            return list;
        }
		/// <summary>
		/// 获取所有子节点的所有TType组件,不用使用循环遍历赋值了，用这一个配合循环就可以直接赋值啦让TList里面存在值啦！
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="parent">父对象</param>
		/// <param name="List">TList这个对象从外不穿传过来</param>
		/// <returns></returns>
		/// <param name="List">depth 深度优先参数 如果复写这个方法请不要动这个参数的本身定义</param>
		public static void FindChildAll<T>(Transform parent, ref List<T> list, int depth) where T : Object
		{

			// Same walk as the public overload, but with no printing and no return value; the int
			// receives the child's sibling index and only selects this overload.
			if (parent.childCount > 0)
			{
				for (int i = 0; i < parent.childCount; i++)
				{
					//是否有相应组件?
					T com = parent.GetChild(i).GetComponent<T>();
					if (com != null)
					{
						//有，添加
						list.Add(com);

					}
					//深度优先,递归
					FindChildAll<T>(parent.GetChild(i), ref list,i);

				}
			}

		}
		/// <summary>
		/// 获取所有子节点GameObject
		/// </summary>
		/// <returns>The child.</returns>
		/// <param name="parent">Parent.</param>
		/// <param name="list">List.</param>
		public static List<GameObject> FindChild(Transform parent, List<GameObject> list)
		{
			// Adds every descendant GameObject but not the parent itself, in pre-order: A with
			// children B (child C) and D gives B, C, D.
			if(parent.childCount>0)
			{
				for(int i=0;i<parent.childCount;i++)
				{
					list.Add (parent.GetChild (i).gameObject);
					//深度优先,递归
					FindChild(parent.GetChild(i), list,i);
				}
			}
			// The same list is returned, so any entries it already held stay in front.
			return list;
		}
		/// <summary>
		/// 获取所有子节点GameObject,需要传入一个数字计数器
		/// </summary>
		/// <param name="parent">Parent.</param>
		/// <param name="list">List.</param>
		private static void FindChild(Transform parent, List<GameObject> list,int depth)
		{
			// Recursive helper; the int receives the sibling index and only distinguishes it from
			// the public overload.
			if(parent.childCount>0)
			{
				for(int i=0;i<parent.childCount;i++)
				{
					list.Add (parent.GetChild (i).gameObject);
					//深度优先,递归
					FindChild(parent.GetChild(i), list,i);
				}
			}

		}


    }
}
