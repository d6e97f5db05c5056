/*
 * Container that fills a milk item at the cow. ComeIn accepts only an OrderContrl whose name
 * contains "leglen", whose grandchild sprite is fully transparent and that passes IsAllowType, and
 * only while NowCount is under MaxCount. It takes the item in hidden, fades that sprite in and
 * plays hd_jinai. When that finishes, Update shows the item, whites its child 0 sprite and plays
 * "hd".
 */
using UnityEngine;
using DragonBones;
using DG.Tweening;
using Transform = UnityEngine.Transform;
using AnimationState = DragonBones.AnimationState;
public class MilkWithCow : Container
{
    public UnityArmatureComponent UAC;

    private AnimationState state;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        Util.DragonBonesUtil.DragonPlayFinish(ref state, () =>
        {
            ChildOrder.SetActive(true);
            
            ChildOrder.transform.GetChild(0).GetComponent<SpriteRenderer>().color = Color.white;
            UAC.animation.Play("hd");
        });
    }

    public override void ComeIn(Transform LastParent, OrderContrl orderContrl)
    {
        StepWithCount();

        // Alpha 0 marks an empty item, and after the fade to 1 the same item is refused.
        if (orderContrl.name.Contains("leglen")&& orderContrl.transform.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().color.a==0
            && IsAllowType(orderContrl.GetObjType()) && NowCount < MaxCount)
        {
            MyFlurry.LogEvent("马厩挤牛奶");
            ComeInEvents.Invoke();
            ChildOrder = orderContrl;//获取进入的item
            orderContrl.SetParent(transform);//让item成为该系统的子系统
            StepWithCount();
            orderContrl.SetLastParent(transform);
            orderContrl.localPosition = new Vector3(-0.05f, -0.02f, 0.207f);
            orderContrl.SetActive(false);
            orderContrl.GetChild(0).GetChild(0).GetComponent<SpriteRenderer>().DOFade(1,0.3f);
            state=UAC.animation.Play("hd_jinai");
        }
        else
        {
            orderContrl.SetLastParent(transform);
            orderContrl.SetVessels(true);
        }
    }
}
