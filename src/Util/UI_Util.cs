/*
 * Movement helpers plus a fade-in for a UI Image. ImageChange stores the image and speed in static
 * fields, sets the alpha to zero and makes sure a GameObject named UIUtil with this component
 * exists. That object's Update raises the alpha each frame until it reaches 1. Because the state
 * is static, a new fade replaces any fade in progress.
 */
using UnityEngine;
using Obj;
using UnityEngine.UI;
using DG.Tweening;

namespace Util
{
    public class UI_Util : MonoBehaviour
    {
        // Use this for initialization
        static float Speed;
        static bool Begin;
        static Image image;
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            if (Begin)
            {
                // Alpha rises by Speed per second, so with speed 2 it goes from 0 to 1 in about
                // half a second; RGB is forced to white.
                image.color = new Color(1, 1, 1, image.color.a + Time.deltaTime * Speed);
                if (image.color.a >= 1)
                    Begin = false;
            }
        }

        public static void Move(Transform Tf, float Speed, Direction direction)
        {
            switch (direction)
            {
                case Direction.up:
                    Tf.Translate(Vector3.up * Time.deltaTime);
                    break;
                case Direction.down:
                    Tf.Translate(Vector3.down * Time.deltaTime);
                    break;
                case Direction.left:
                    Tf.Translate(Vector3.left * Time.deltaTime);
                    break;
                case Direction.right:
                    Tf.Translate(Vector3.right * Time.deltaTime);
                    break;
            }
        }
        public static void MoveOfDistance()
        {

        }
        public static void MoveToPiont(Transform Tf, Vector3 Pos, float Speed)
        {
            // Speed is the maximum distance moved per call, not per second, and MoveTowards never
            // overshoots Pos.
            Tf.position = Vector3.MoveTowards(Tf.position, Pos, Speed);
        }

        public static void ImageChange(Image image, float speed = 1)
        {
            //如果全局对象存在，就不重复实例化
            if (!GameObject.Find("UIUtil"))
                new GameObject("UIUtil", typeof(UI_Util));


            UI_Util.image = image;
            image.color = new Color(1, 1, 1, 0);
            Speed = speed;
            Begin = true;
        }


    }
}
