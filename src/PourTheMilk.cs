/*
 * Pours milk when a bottle is brought near. PourMilk, called with the bottle, checks its position
 * and spawns a milk prefab that slides out, fades the bottle's milk sprite and plays this object's
 * DOTween animation. FinishPour then re-enables the milk's collider, calls SetVessels(true) and
 * clears the current milk.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PourTheMilk : MonoBehaviour
{
    private OrderContrl milk;//牛奶实体
    [SerializeField][Header("牛奶的预设物")]
    private GameObject Prefab;
    [SerializeField]
    [Header("给牛奶预设物的精灵")]
    private Sprite PrefabSpr;

    private Transform pos;//放置牛奶的位置
    private DOTweenAnimation TweenAnimation;
    private AudioSource source;
    // Start is called before the first frame update
    void Start()
    {
        pos = transform.Find("pos");
        TweenAnimation = GetComponent<DOTweenAnimation>();
        source = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    //牛奶动作
    public void PourMilk(OrderContrl order)
    {
        SpriteRenderer cupMilk = order.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>();
        //当牛奶瓶进入一定区域
        if (Vector2.Distance(pos.position, order.position) < 2 && 
            order.position.y>=pos.position.y)
        {
            //没有牛奶时候生成新的牛奶
            if (milk == null && cupMilk.color.a == 1)
            {
                // Spawning needs no milk already in flight and the bottle's sprite at full alpha;
                // once that sprite fades to 0, this bottle no longer triggers a pour until its
                // alpha is back at 1.
                MyFlurry.LogEvent("马厩生成牛奶");
                source.Play();
                //提起牛奶动作
                order.GetChild(0).DORotate(new Vector3(0, 0, 125), 0.3f);
                //生成牛奶实体
                milk = Instantiate(Prefab, transform).GetComponent<OrderContrl>();
                milk.Sr.sprite = PrefabSpr;//给牛奶设置精灵
                milk.FitBox();//拟合骨骼插值器
                milk.localPosition = new Vector3(0, -0.2642815f,0); 
                //倒一段牛奶后停止。
                milk.transform.DOLocalMoveX(3.5f, 1.5f).OnComplete(() => { TweenAnimation.DOPause(); });
                //关闭牛奶区块检测
                milk.box.enabled = false;
                //让牛奶瓶渐变
                cupMilk.DOFade(0, 0.6f);
                TweenAnimation.DOPlay();//唤起动作

                StartCoroutine(FinishPour());
            }
        }
        else
        {
            // When the bottle is out of range or below pos, it rotates back upright over 0.3
            // seconds.
            order.GetChild(0).DORotate(Vector3.zero, 0.3f);
        }
    }

    IEnumerator FinishPour()
    {
        // Waits slightly longer than the 1.5-second slide, so the move finishes before the
        // collider is switched back on.
        yield return new WaitForSeconds(1.6f);
        //开启区块检测牛奶
        milk.box.enabled=true;
        //牛奶渐变且倒入杯子
        milk.SetVessels(true);
        //清空牛奶实体
        milk = null;
    }
}
