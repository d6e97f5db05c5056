/*
 * Click handlers for farm buildings: HenHouse slides the first two children apart over 0.6
 * seconds, and Windmill shows child 1 and hides child 2.
 */
using UnityEngine;
using DG.Tweening;
public class HouseClickEvents : MonoBehaviour
{
    private bool IsClickHenHouse=false;

    public void HenHouse()
    {
        if (!IsClickHenHouse)
        {
            transform.GetChild(0).DOLocalMoveX(-3, 0.6f);
            transform.GetChild(1).DOLocalMoveX(2.95f, 0.6f);
        }
    }

    public void Windmill()//风车
    {
        transform.GetChild(1).gameObject.SetActive(true);
        transform.GetChild(2).gameObject.SetActive(false);

    }
}
