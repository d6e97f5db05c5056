/*
 * On enable, this spawns one Prefab copy into each pos slot with the matching sprite and the
 * parent's scale. Start collects the children after the slots as leaf renderers. Each LateUpdate
 * checks whether all slots are empty. Once they are and SetModel has supplied a model, it hides
 * that model and itself and clears Have on the grandparent's Container_Soil. The withered flag
 * blocks repeats until the next enable.
 */
using System.Collections.Generic;
using UnityEngine;



public class Flower : MonoBehaviour
{
    public Sprite[] sprites;
    List<SpriteRenderer> leafs = new List<SpriteRenderer>();
    public Transform[] pos;
    public GameObject Prefab;
    bool withered;

    private void Start()
    {
        // The first pos.Length children are taken to be the slots, and leaves start after them.
        for (int i = pos.Length; i < transform.childCount; i++)
        {
            SpriteRenderer sr = transform.GetChild(i).GetComponent<SpriteRenderer>();
            if (sr != null)
                leafs.Add(sr);
            else
                Debug.LogError("请注意，找不到叶子！可能是出现了问题！" + transform.GetChild(i).name + transform.name);
        }

    }

    private void OnEnable()
    {
        if (Prefab == null)
        {
            Debug.LogError(Prefab + name);
        }
        for (int i = 0; i < pos.Length; i++)
        {
            GameObject item = Instantiate(Prefab, pos[i]);
            item.transform.localPosition = Vector3.zero;
            item.transform.localEulerAngles = Vector3.zero;
            item.transform.localScale = transform.parent.localScale;
            // sprites[i] pairs with pos[i], so sprites needs at least pos.Length entries.
            item.GetComponent<SpriteRenderer>().sprite = sprites[i];
            item.GetComponent<OrderContrl>().FitBox();
            item.name = name;
        }
        withered = false;
    }


    void LateUpdate()
    {
        if (NoHave() && !withered && DragonModel != null)
        {
            withered = true;
            DragonModel.SetActive(false);
            gameObject.SetActive(false);
            transform.parent.parent.GetComponentInChildren<Container_Soil>().Have = false;
        }
    }

    bool NoHave()
    {
        for (int i = 0; i < pos.Length; i++)
        {
            // A slot counts as filled only when it holds exactly one child.
            if (pos[i].childCount == 1)
            {
                return false;
            }
        }
        return true;
    }

    GameObject DragonModel;
    public void SetModel(GameObject DragonModel)
    {
        this.DragonModel = DragonModel;
        // If the object was inactive, this runs OnEnable, which respawns the items and resets
        // withered.
        gameObject.SetActive(true);

    }
}
