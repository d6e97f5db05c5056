/*
 * Soil plot that grows a plant from a seed through an ordered list of DragonBones armatures. A
 * seed object's name is the key into DragonDic, which holds its stage models, and into flowerDic,
 * which holds its finished flower. GrowUp shows the model at Index and plays its z animation. When
 * that animation finishes, Update plays hd and advances Index. After the last stage it plays dj,
 * hands the model to the Flower, and resets the stage counters and ChildOrder. Have is set on
 * planting and blocks further seeds. With StartHave the plot plants a random seed itself and may
 * start its next stage automatically.
 */
using System.Collections.Generic;
using DragonBones;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using System;

public class Container_Soil : Container
{
    List<UnityArmatureComponent> DragonModels;
    public List<Seed> seeds;
    #region 生长值
    int Index;
    public int Count;
    #endregion
    DragonBones.AnimationState state;
    UnityArmatureComponent CurrentModel;

    Dictionary<String, List<UnityArmatureComponent>> DragonDic = new Dictionary<String, List<UnityArmatureComponent>>();
    Dictionary<String, GameObject> flowerDic = new Dictionary<String, GameObject>();

   public string PlantName = "";
    float MaxY;
    public bool StartHave;
    ParticleSystem ps;
    public bool Have;
    int autoGrowRoll;
    public Sprite js;
    public Sprite sf;
    public SpriteRenderer TipsSr;

    void Start()
    {
        // Seed keys must be unique, because Dictionary.Add throws on a duplicate Key.
        for (int i = 0; i < seeds.Count; i++)
        {
            DragonDic.Add(seeds[i].Key, seeds[i].Value);
            flowerDic.Add(seeds[i].Key, seeds[i].Flower);
        }
        // Top of the soil collider, cached once; ComeIn measures how far a seed is above it.
        MaxY = collider2d.bounds.max.y;
        ps = GameObject.Find("eat").GetComponent<ParticleSystem>();
        if (StartHave)
        {
            Sow();
            // Range(0, 3) yields 0, 1 or 2, so a value of 1 makes Update start the next stage
            // automatically once the current one is done.
            autoGrowRoll = UnityEngine.Random.Range(0, 3);
        }


    }
    void Update()
    {
        Util.DragonBonesUtil.DragonPlayFinish(ref state, () =>
        {
            if (CurrentModel!=null)
            { 
            CurrentModel.animation.Play("hd", -1);
            // Index counts finished stages, and reaching DragonModels.Count means the last stage
            // just ended. Example: with 3 models, stages finish at Index 1 and 2, and 3 triggers
            // completion.
            Index++;
                print(Index == DragonModels.Count);
            if (Index == DragonModels.Count)
            {
                    AudionManager.GetInstance().GetSoundPoolList()[2].Play();
                    TipsSr.sprite = null;
                    CurrentModel.animation.Play("dj", -1);
                    flowerDic[PlantName].GetComponent<Flower>().SetModel(CurrentModel.gameObject);
                    //留下垃圾  
                    if (ChildOrder!=null)
                    {
                        // Seed objects with these four names are kept; any other held child is
                        // destroyed.
                        if (ChildOrder.name != "Seed_ym" && ChildOrder.name != "Seed_mz" && ChildOrder.name != "Seed_td" && ChildOrder.name != "Seed_xhs")
                        {
                            ChildOrder.destroy();
                        }
                        ps.transform.position = transform.position + Vector3.up * 2;

                    }

                    Count = 0;
                    StepWithCount();
                    ps.Play();
                    // Clearing DragonModels and state stops GrowUp and the auto-grow check until
                    // another seed is sown.
                    DragonModels = null;
                    state = null;
                    ChildOrder = null;
                    Index = 0;

            }

            }
        });
        if (autoGrowRoll==1&&DragonModels!=null && state==null)
        {
             GrowUp();
            TipsSr.sprite = js;
            autoGrowRoll = 0;

        }
    }

   //播种
   public void Sow(OrderContrl order)
    {
        // Ignored while a plant is growing or while a child is held.
        if (!Have&& ChildOrder == null)
        {
            TipsSr.sprite = js; 
            ChildOrder = order;
            // Throws KeyNotFoundException when the order's name is not a Key in seeds.
            DragonModels = DragonDic[order.name];
            GrowUp();
            PlantName = order.name;
            Have = true;
        }
    }

  // 播种
    void Sow()
    {
        if (!Have)
        {
            TipsSr.sprite = js;
            // Range(0, 7) picks 0 through 6, so keys Seed_0 to Seed_6 must all exist in seeds.
            int seedIndex = UnityEngine.Random.Range(0, 7);
            DragonModels = DragonDic["Seed_"+seedIndex];
            GrowUp();
            PlantName = "Seed_" + seedIndex;
            Have = true;
        }
    }

    public override void ComeIn(UnityEngine.Transform LastParent, OrderContrl orderContrl)
    {
        if (!Have)
        {

            float seedBottom = orderContrl.box.bounds.min.y;
            // Besides the type check, the object's tag must contain seed and the plot must be
            // empty.
            if (IsAllowType(orderContrl._type) && LastParent != transform && ChildOrder == null
             && orderContrl.tag.Contains("seed"))
            {
                // Example: with the soil top at 1.0, a seed whose box bottom is at 3.0 or lower is
                // accepted.
                if (seedBottom <= MaxY + 2)
                {
                    DragonModels = DragonDic[orderContrl.name];
                    ChildOrder = orderContrl;
                    orderContrl.SetParent(transform);
                    StepWithCount();
                    // The seed is hidden rather than destroyed, and the stage models show the
                    // plant in its place.
                    orderContrl.SetActive(false);
                    GrowUp();
                    TipsSr.sprite = js;
                    ps.transform.position = transform.position + Vector3.up;
                    ps.Play();
                    PlantName = orderContrl.name;
                    Have = true;
                    return;
                }
            }
            // Rejected objects here get SetVessels(false), while the base class passes true.
            orderContrl.LastParent = transform;
            orderContrl.SetVessels(false);
            return;
        }
        orderContrl.LastParent = transform;
        orderContrl.SetVessels(false);
    }

    public override void ComeOut()
    {
        base.ComeOut();
    }


  //获取土地的顶部位置
    public Vector2 Pos()
    {
       return MyselfOrder.GetBoundsTopPoint(collider2d.bounds);
    }



    public void GrowUp()
    {
        print("state" + state + "dragon" + DragonModels);
        // Only one stage plays at a time, because a running state blocks a new one.
        if (state == null 
            && DragonModels!=null)
        {
            CurrentModel= PlayAnimation();
            Count++;
        }
    }

    private UnityArmatureComponent PlayAnimation()
    {
        for (int i = 0; i < DragonModels.Count; i++)
        {
            // Shows only the model at Index and hides the rest; returns null when Index is past
            // the end of the list.
            DragonModels[i].gameObject.SetActive(i == Index);
            if (DragonModels[i].gameObject.activeSelf)
            {
                state = DragonModels[i].animation.Play("z", -1);
                return DragonModels[i];
            }
        }
        return null;
    }
}
/// <summary>
/// Inspector entry that pairs a seed name with its ordered stage models and its flower object.
/// </summary>
[Serializable]
public class Seed
{
   public string Key;
   public List<UnityArmatureComponent> Value;
   public GameObject Flower;
}
