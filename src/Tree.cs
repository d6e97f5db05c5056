/*
 * Grows fruit on the slots under this object and grows a new crop once all of it is gone. Every
 * child except the last is a fruit slot, and each fruit is a child of a slot. Start grows the
 * first crop. Update then polls the fruit count each frame, plays the Leaf animation once whenever
 * the count drops, and calls OnClick one second after it reaches zero. OnClick starts GrowUp only
 * when no slot holds exactly one child, using either the fixed sprite or a random one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using DragonBones;

public class Tree : MonoBehaviour
{
    public GameObject Prefab;
    [SerializeField, Header("树上果实的精灵")]
    List<Sprite> FruitSprites;
    [SerializeField, Header("果实图片，不使用随机时使用")]
    Sprite FruitSprite;
    ModelButton button;
    public UnityArmatureComponent Leaf;

    [SerializeField,Header("是否使用随机"),Tooltip("使用随机种子需要给随机的精灵列表赋值")]
    bool random;
    /// <summary>
    /// Last index returned by RandomSpriteIndex; -1 lets the first pick be any entry.
    /// </summary>
    private int index=-1;
    private int count;
    private void Start()
    {
        if (FruitSprites.Count<2)
        {
            Debug.LogError("Error:FruitSprites.Count<2");
        }

        button = GetComponent<ModelButton>();
        OnClick();
        count = FruitCount();
        
    }
    private void Update()
    {
        int fruitCount = FruitCount();
        if (count!=fruitCount)
        {
            print(FruitCount()+"count"+count);
          // Only a drop plays the leaves; the rise while GrowUp adds fruit just updates count.
          if(count>fruitCount)
            {
                Leaf.animation.Play(null, -1).playTimes = 1;
            }

            count=fruitCount;
            if (count==0)
            {
                Invoke("OnClick", 1);
            }
        }
    }

    public void OnClick()
    {
        if (NoFruitLeft())
        {
            Sprite _sprite = null;
            if (random)
            {
                _sprite = FruitSprites[RandomSpriteIndex()];
            }
            else
            {
                _sprite = FruitSprite;
            }
            StartCoroutine(GrowUp(_sprite));
        }
    }
    bool NoFruitLeft()
    {
        for (int i = 0; i < transform.childCount-1; i++)
        {
            if (transform.GetChild(i).childCount==1)
            {
                return false;
            }
        }
        return true;
    }
    int FruitCount()
    {
        int total = 0;
        for (int i = 0; i < transform.childCount-1; i++)
        {
            total+=transform.GetChild(i).childCount;
        }
        return total;
    }

    IEnumerator GrowUp(Sprite sprite)
    {

        // Slots are filled 0.5 s apart, so with 4 slots the last fruit is spawned 1.5 s after the
        // first.
        for (int i = 0; i < transform.childCount-1; i++)
        {
            var fruit = Instantiate(Prefab, transform.GetChild(i));
            fruit.transform.localPosition = Vector3.zero;
            OrderContrl order = fruit.GetComponent<OrderContrl>();
            if (order.Sr!=null)
            {
                order.Sr.sprite = sprite;
            }
            order.FitBox();
            order.transform.localScale = Vector3.zero;
            fruit.transform.DOScale(Vector3.one, 0.4f);
            yield return new WaitForSeconds(0.5F);
        }

    }
    int RandomSpriteIndex()
    {
        if (FruitSprites.Count <2)
        {
            Debug.LogError("Error:FruitSprites.Count<2");
        }
        int i = Random.Range(0, FruitSprites.Count);
        // Draws again until the pick differs from the previous one; with one sprite the count
        // check stops the retry.
        if (i==index && FruitSprites.Count > 1)
        {
            return RandomSpriteIndex();
        }
        index = i;
        return index;
    }
}
