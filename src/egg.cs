/*
 * An egg in the henhouse. Its first drag clears the henhouse's haveEgg flag. Break_eggshell turns
 * it into a chick by swapping its child visuals, changing its type to animals, renaming it
 * "xiaoji" and adding one to Incubator.Count. SmashGoldEgg gives it a random sprite and removes
 * this component.
 */
using UnityEngine;

using UnityEngine.Events;

using DG.Tweening;



public class egg : MonoBehaviour
{
    OrderContrl Egg_order;
    public Sprite[] sprites;
    public Sprite BreakSpr;
    public Henhouse henhouse;
    bool isBreak;
    public DragonBones.UnityArmatureComponent muji;
    bool Dragged;

    void Start()
    {

        Egg_order = GetComponent<OrderContrl>();
        // Only the first drag clears the henhouse's haveEgg; Dragged blocks repeats.
        Egg_order.drag.BeginEvent.AddListener(delegate ()
        {
            // The henhouse may be null; Dragged makes sure the flag is cleared only on the first
            // drag.
            if (henhouse != null && !Dragged)
            {
                henhouse.haveEgg = false;
                Dragged = true;
            }

        });


    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Break_eggshell()
    {
        if (!isBreak)
        {

            transform.GetChild(0).gameObject.SetActive(false);

            transform.GetChild(1).gameObject.SetActive(true);
            Egg_order.type = Egg_order._type = ObjType.animals;

            // The incubator only looks for objects named "Egg", so after the rename the same egg
            // is not hatched again the next time the door closes.
            name = "xiaoji";
            Incubator.Count++;
            MyFlurry.LogEvent("羊圈孵小鸡");
        }
    }

    public void SmashGoldEgg()
    {
        // The integer Random.Range excludes sprites.Length, so every index is valid; the array
        // must not be empty.
        Egg_order.Sr.sprite = sprites[Random.Range(0, sprites.Length)];
        Egg_order.FitBox();
        Destroy(this);
    }






}
