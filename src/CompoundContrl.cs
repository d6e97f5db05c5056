/*
 * When a dragged flower is released, this finds another flower within 0.4 units whose type the
 * merge table pairs with its own. It hides that flower, parents it under this object, and turns
 * this object into the matching bouquet using a sprite from the root's FloristOtherEvents. Start
 * must run first, because it caches the components and hooks the drag-end listener. After a merge,
 * the particle system on the object named "eat" plays at this position and OrderContrl.FitBox is
 * called.
 */
using System.Collections.Generic;
using UnityEngine;
public class CompoundContrl : MonoBehaviour
{
    [Header("类型")]
    public CompoundType _CompoundType;
    /// <summary>
    /// 元素数组
    /// </summary>
    CompoundContrl[] compounds;
    /// <summary>
    /// 合成类型
    /// </summary>
    public Dictionary<CompoundType, List<CompoundType>> CompoundDic = new Dictionary<CompoundType, List<CompoundType>>() { { CompoundType.flower_1,new List<CompoundType>(){ CompoundType.flower_2, CompoundType.flower_3 } },
        {CompoundType.flower_2,new List<CompoundType>(){ CompoundType.flower_1, CompoundType.flower_3 } },{CompoundType.flower_3,new List<CompoundType>(){ CompoundType.flower_2, CompoundType.flower_1 } } };
    public ModelDrag Drag;
    FloristOtherEvents floristOtherEvents;
    SpriteRenderer Sr;
    OrderContrl order;
    void Start()
    {
        Drag = GetComponent<ModelDrag>();
        floristOtherEvents = transform.root.GetComponent<FloristOtherEvents>();
        Sr = GetComponent<SpriteRenderer>();
        order = GetComponent<OrderContrl>();
        // Compound runs each time a drag ends.
        Drag.OverEvent.AddListener(Compound);
      
    }

    void Compound()
    {
        // Sound 1 plays on every release, whether or not a merge follows.
        AudionManager.GetInstance().GetSoundPoolList()[1].Play();
        CompoundContrl compound = CanCompound();
        if (compound != null)
        {
            // The partner becomes inactive, so later FindObjectsOfType calls skip it, and as a
            // child it follows the bouquet.
            compound.gameObject.SetActive(false);
            compound.transform.SetParent(transform);
            //花
            switch (_CompoundType)
            {
                // The outcome is the same whichever flower is dragged: 1+2 gives bouquet_1 with
                // sprites[0], 1+3 gives bouquet_2 with sprites[1], and 2+3 gives bouquet_3 with
                // sprites[2].
                case CompoundType.flower_1:
                    if (compound._CompoundType == CompoundType.flower_2)
                    {
                        _CompoundType = CompoundType.bouquet_1;
                        Sr.sprite = floristOtherEvents.sprites[0];
                    }
                    else if (compound._CompoundType == CompoundType.flower_3)
                    {
                        _CompoundType = CompoundType.bouquet_2;
                        Sr.sprite = floristOtherEvents.sprites[1];
                    }
                    break;
                case CompoundType.flower_2:
                    if (compound._CompoundType == CompoundType.flower_1)
                    {
                        _CompoundType = CompoundType.bouquet_1;
                        Sr.sprite = floristOtherEvents.sprites[0];
                    }
                    else if (compound._CompoundType == CompoundType.flower_3)
                    {
                        _CompoundType = CompoundType.bouquet_3;
                        Sr.sprite = floristOtherEvents.sprites[2];
                    }
                    break;
                case CompoundType.flower_3:
                    if (compound._CompoundType == CompoundType.flower_2)
                    {
                        _CompoundType = CompoundType.bouquet_3;
                        Sr.sprite = floristOtherEvents.sprites[2];
                    }
                    else if (compound._CompoundType == CompoundType.flower_1)
                    {
                        _CompoundType = CompoundType.bouquet_2;
                        Sr.sprite = floristOtherEvents.sprites[1];
                    }
                    break;
            }
            //粒子动画
            var eat = GameObject.Find("eat").transform;
            // "eat" is looked up by name on each merge and moved here before it plays.
            eat.position = transform.position;
            eat.GetComponent<ParticleSystem>().Play();
            order.FitBox();
        }
    }

    CompoundContrl CanCompound()
    {
        // This object is in the list at distance 0. It is passed over because no flower's list
        // contains its own type.
        compounds = FindObjectsOfType<CompoundContrl>();
        for (int i = 0; i < compounds.Length; i++)
        {
            // The distance ignores z, so objects at different depths still match when their x and
            // y are close.
            if (Vector2.Distance(transform.position, compounds[i].transform.position) < 0.4f)
            {
                // A type without an entry returns null at the first nearby object. For a bouquet,
                // that object is itself at distance 0.
                if (CompoundDic.ContainsKey(_CompoundType))
                {
                    //获得当前物体的对应的物体集合
                    List<CompoundType> compoundTypes = CompoundDic[_CompoundType];
                    //查看集合里有没有对应物体
                    for (int j = 0; j < compoundTypes.Count; j++)
                    {
                        if (compoundTypes[j] == compounds[i]._CompoundType)
                        {
                            // When several flowers qualify, the first one in FindObjectsOfType
                            // order wins.
                            return compounds[i];
                        }
                    }
                }
                else
                {
                    return null;
                }


            }
        }
        return null;
    }


}
