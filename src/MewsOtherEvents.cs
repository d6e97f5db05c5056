/*
 * Drives the stable's hidden event and two click toggles. Each frame ComeIn checks whether wg_box
 * and qw_box both hold exactly one child. On the first such frame it swaps the music, sets slot
 * "mojing" to display 0 on each listed armature, lowers the light and then dims the scene by 0.2,
 * and plays dj_kai once on the hehua armature. When that stops holding, the steps are undone.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DragonBones;
using Util;
using Transform = UnityEngine.Transform;
using AnimationState = DragonBones.AnimationState;
public class MewsOtherEvents : MonoBehaviour
{
    public Transform wg_box;
    public Transform qw_box;
    /// <summary>
    /// Static, so every instance shares it. It marks that the entry steps have run, so they run
    /// once per entry.
    /// </summary>
    public static bool Comein;

    public Transform Light;

    private UnityArmatureComponent UAC_light;
    public UnityArmatureComponent UAC_hehua;
    private AnimationState State_light;
    private AnimationState State_h1;
    private AnimationState State_h2;

    public Transform Door_1;
    public Transform Door_2;
    private int ClickDoorCount=0;

    public GameObject LightGB;

    public List<UnityArmatureComponent> dragonBones=new List<UnityArmatureComponent>();

    public BGContrl BGContrl;
    public AudioSource BGM1;
    public AudioSource BGM2;
    // Start is called before the first frame update
    void Start()
    {
        UAC_light = Light.GetComponent<UnityArmatureComponent>();
    }

    // Update is called once per frame
    void Update()
    {
        ComeIn();
        if (State_h1!=null)
        {
            // Each one-shot state is cleared once it completes, so the follow-up animation starts
            // only once.
            if (State_h1.isCompleted)
            {
                UAC_hehua.animation.Play("dj_hd");
                State_h1 = null;
            }
        }
        if (State_h2 != null)
        {
            if (State_h2.isCompleted)
            {
                UAC_hehua.animation.Play("hd");
                State_h2 = null;
            }
        }
    }

    int count_hh;
    private void ComeIn()
    {
        if (wg_box.childCount == 1 && qw_box.childCount == 1)
        {
            if (!Comein)
            {
                MyFlurry.LogEvent("马厩彩蛋");
                BGM2.Play();
                BGM1.Pause();
                for (int i = 0; i < dragonBones.Count; i++)
                {
                    dragonBones[i].armature.GetSlot("mojing").displayIndex = 0;
                }
                Light.DOLocalMoveY(2.1f, 1f).OnComplete(()=>
                {
                    UAC_light.animation.Play("hd");
                    SceneContrl.NowLuminance -= 0.2f;
                    BGContrl.Gamma();
                });
                State_h1 = UAC_hehua.animation.Play("dj_kai");
                State_h1.playTimes = 1;
                Comein = true;
            }
        }
        else
        {
            // Exit steps run only if entry ran, and Comein is then reset on every frame the
            // condition is false.
            if (Comein)
            {
                for (int i = 0; i < dragonBones.Count; i++)
                {
                    dragonBones[i].armature.GetSlot("mojing").displayIndex = 1;
                }
                BGM2.Pause();
                BGM1.Play();
                State_h2=UAC_hehua.animation.Play("dj_he");
                State_h2.playTimes = 1;
                State_light = UAC_light.animation.Play("jieshu");
            }
            Comein = false;
        }
        // Checked every frame with State_light passed by reference. Its callback raises the light
        // and adds back the 0.2 taken on entry, so luminance returns to its earlier value.
        DragonBonesUtil.DragonPlayFinish(ref State_light, () =>
          {
              Light.DOLocalMoveY(5f, 1f);
              SceneContrl.NowLuminance += 0.2f;
              BGContrl.Gamma();
          });
        
    }

    public void OpenTheDoor()
    {
        ClickDoorCount++;
        // Odd click counts send the doors to one pair of positions, and even counts send them
        // back: click 1 gives -24.1 and -15, click 2 gives -21.21 and -18.13.
        if (ClickDoorCount % 2 == 1)
        {
            Door_1.DOLocalMoveX(-24.1f, 0.7f);
            Door_2.DOLocalMoveX(-15f, 0.7f);
            
        }
        else
        {
            Door_1.DOLocalMoveX(-21.21411f, 0.7f);
            Door_2.DOLocalMoveX(-18.13f, 0.7f);
            
        }
    }

    public void OpenHe()
    {
        count_hh++;
        if (count_hh % 2 == 1)
        {
            UAC_hehua.animation.Stop();
            State_h1 = UAC_hehua.animation.Play("dj_kai");
            State_h1.playTimes = 1;
        }
        else
        {
            UAC_hehua.animation.Stop();
            State_h2= UAC_hehua.animation.Play("dj_he");
            State_h2.playTimes=1;
        }
    }
}
