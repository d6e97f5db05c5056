/*
 * A sheep that holds three lots of wool. OnClick plays a one-shot "dj" animation, or "timao_dj"
 * once the sheep is bald, unless one is already running; Update goes back to the idle animation
 * when it finishes. FallWool spawns one wool prefab per call until Count reaches zero, then makes
 * the sheep bald. _Reset restores the wool and the idle animation.
 */
using UnityEngine;

using DragonBones;

using AnimationState = DragonBones.AnimationState;



public class Sheep : MonoBehaviour
{

    public bool IsBald;

    public OrderContrl Myself;
    UnityArmatureComponent UAC;
    AnimationState state_dj;
    public GameObject Prefab;

    /// <summary>
    /// Wool still left to shear; it only decreases in FallWool and goes back to 3 in _Reset.
    /// </summary>
    public int Count = 3;



    // Start is called before the first frame update
    void Start()
    {

        Myself = GetComponent<OrderContrl>();
        UAC = GetComponent<UnityArmatureComponent>();

    }

    // Update is called once per frame
    void Update()
    {

        // Polled each frame; clearing state_dj lets OnClick start a new one-shot animation.
        if (state_dj != null && state_dj.isCompleted)
        {
            DefaultAni();
            state_dj = null;
        }




    }

    public void OnClick()
    {




        if (state_dj == null)
        {
            if (IsBald)
            {
                state_dj = UAC.animation.Play("timao_dj");
            }
            else
            {
                state_dj = UAC.animation.Play("dj");
            }
        }
    }

    public void _Reset()
    {
        IsBald = false;

        Count = 3;

        DefaultAni();
    }


    public void DefaultAni()
    {
        if (IsBald)
        {
            UAC.animation.Play("timao_hd");
        }
        else
        {
            UAC.animation.Play("hd");
        }
    }

    public void FallWool(Vector2 pos)
    {
        if (Count > 0)
        {
            Count--;

            // The wool is placed under the scene root with the root's rotation, so it doesn't
            // follow the sheep.
            var go = Instantiate(Prefab, pos, transform.root.rotation, transform.root);


            // Each spawned wool is sent into the scene's containers through its own OrderContrl.
            go.GetComponent<OrderContrl>().SetVessels();


            if (Count == 0)
            {
                IsBald = true;
                DefaultAni();
            }

        }
    }
}
