/*
 * Merges two pieces of wool into a clothing item when one is dragged onto the other. When the drag
 * ends, Compound looks for another Wool whose bounds overlap this one. On the first match it turns
 * this object into one of two clothing items, sets its type to clothes, plays the "eat" effect,
 * hides the other wool and removes this Wool component.
 */
using UnityEngine;

using DG.Tweening;



public class Wool : MonoBehaviour
{
    public string[] strs = { "peishi_3", "yi2" };
    public OrderContrl Myself;

    public Sprite[] sprites;

    ParticleSystem eatEffect;
    void Start()
    {
        Myself = GetComponent<OrderContrl>();
        Myself.drag.OverEvent.AddListener(Compound);



        eatEffect = GameObject.Find("eat").GetComponent<ParticleSystem>();

    }


    // Update is called once per frame
    void Update()
    {

    }

    void Compound()
    {
        Wool[] wools = FindObjectsOfType<Wool>();

        for (int i = 0; i < wools.Length; i++)
        {
            if (wools[i] != this)
            {
                if (Myself.Intersects(Myself.bounds(), wools[i].Myself.bounds(), transform, wools[i].transform))
                {
                    MyFlurry.LogEvent("羊圈羊毛合成");

                    AudionManager.GetInstance().PlaySound(13);
                    // Random.Range with integers excludes the upper bound, so this returns 0 or 1
                    // and each branch has an even chance.
                    if (Random.Range(0, 2) == 1)
                    {
                        name = strs[0];
                        Myself.Sr.sprite = sprites[0];
                        Myself.FitBox();
                        // Only the first item sets cap_ID to 2.
                        Myself.cap_ID = 2;
                    }
                    else
                    {
                        name = strs[1];
                        Myself.Sr.sprite = sprites[1];
                        Myself.FitBox();
                    }
                    Myself.type = Myself._type = ObjType.clothes;
                    eatEffect.Play();
                    eatEffect.transform.position = transform.position;
                    wools[i].gameObject.SetActive(false);
                    // Removes only the Wool component; the object stays as clothing and can't
                    // merge again. The break stops the search after the first match.
                    Destroy(this);
                    break;
                }
            }
        }
    }
}
