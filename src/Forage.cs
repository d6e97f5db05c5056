/*
 * Feed item made by MakeForage. When it is dropped within 2 units of an active "mouth" on one of
 * the machine's animals, it plays a sound and the eat particle at that mouth, then destroys
 * itself.
 */
using UnityEngine;
/// <summary>
/// 挂在饲料上的，放到马身上
/// </summary>
public class Forage : MonoBehaviour
{
    
    OrderContrl Myself;

    MakeForage makeForage;
 
    ParticleSystem particle;
    private void EatIt()
    {
        // Stays null until SetOrder runs, so a drop before that does nothing.
        if (Myself!=null)
        {
            for (int i = 0; i < makeForage.AnimalsOrders.Length; i++)
            {
                var mouth = makeForage.AnimalsOrders[i].transform.Find("mouth");
                if (Vector2.Distance(transform.position, mouth.position) < 2 && mouth.gameObject.activeInHierarchy)
                {
                    AudionManager.GetInstance().GetSoundPoolList()[4].Play();
                    particle.transform.position = mouth.position;
                    print(particle.transform.position+"!!!!!!!"+mouth.position);
                    particle.Play();
                    Myself.destroy();
                    // Only the first animal in range eats.
                    break;
                }
            }
        }
    }

    public void SetOrder(OrderContrl order,MakeForage makeForage,ParticleSystem particle)
    {
        Myself = order;
        this.makeForage= makeForage;
        order.drag.OverEvent.AddListener(EatIt);
        this.particle = particle;
    }
}
