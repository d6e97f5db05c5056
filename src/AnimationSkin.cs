/*
 * When this clothing item is dropped, it looks for the first AnimalCloth close enough and asks it
 * to wear the item. It uses this GameObject's name as the skin name and SlotName as the slot.
 */
using DragonBones;
using UnityEngine;
/// <summary>
/// 挂载在每个衣服上的，拖拽后会调用动物动画换衣
/// </summary>
public class AnimationSkin : MonoBehaviour
{
    
    public string SlotName;
    private OrderContrl Myself;
    private ModelDrag MyDrag;
    public bool UseMouthPos = false;
    // Start is called before the first frame update
    void Start()
    {
        Myself = GetComponent<OrderContrl>();
        MyDrag = GetComponent<ModelDrag>();
        MyDrag.OverEvent.AddListener(ChangeSkinOfDragOver);
    }

    private void ChangeSkinOfDragOver()
    {
        AnimalCloth[] animals = FindObjectsOfType<AnimalCloth>();
        for (int i = 0; i < animals.Length; i++)
        {
            // Distance is measured in x and y only: within 1.5 of the "mouth" child, or otherwise
            // within 1 of the MyOrder box center.
            if (UseMouthPos)
            {
                print(animals[i].name+animals[i].transform.Find("mouth"));
                if (Vector2.Distance(animals[i].transform.Find("mouth").position, transform.position) < 1.5f)
                {
                    var Succeed = animals[i].ChangeSkin(name, SlotName, Myself);
                    Debug.Log("Succeed" + Succeed);
                    // Stops at the first animal in range, whether or not the skin name matched.
                    return;
                }
            }
            else
            {
                if (Vector2.Distance(animals[i].MyOrder.box.bounds.center, transform.position) < 1)
                {
                    var Succeed = animals[i].ChangeSkin(name, SlotName, Myself);
                    Debug.Log("Succeed" + Succeed);
                    return;
                }
            }
            
            
            
        }
    }
}
