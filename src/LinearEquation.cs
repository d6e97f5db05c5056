/*
 * Estimates the ground height below a position by straight-line interpolation between marker
 * points, which are the child transforms collected in Start. FutureYAboutGround takes the nearest
 * marker strictly to the right of pos.x and the nearest one at or left of it, then evaluates the
 * line through the two.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public class LinearEquation : MonoBehaviour
{

    private void Start()
    {
        PointList.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            PointList.Add(transform.GetChild(i));
        }

       
    }

    List<Transform> PointList = new List<Transform>();


    public float FutureYAboutGround(Vector3 pos)//前方地面Y点  n = (y2-y1)(x-x1)/(x2-x1) + y1相当于所画线的方程
    {
        float range1 = float.MaxValue;
        float range2 = float.MaxValue;
        Transform pos1 = null;
        Transform pos2 = null;
        float temp = 0;
        for (int i = 0; i < PointList.Count; i++)
        {
            temp = Mathf.Abs(PointList[i].position.x - pos.x);
            if (PointList[i].position.x > pos.x)
            {
                if (temp < range1)
                {
                    range1 = temp;
                    pos1 = PointList[i];
                }
            }
            else
            {
                if (temp < range2)
                {
                    range2 = temp;
                    pos2 = PointList[i];
                }
            }
        }

        // With no marker on one side, or when pos lies below the line, the result is negative
        // infinity rather than a height.
        if (pos1 == null || pos2 == null)
        {
            return Mathf.NegativeInfinity;
        }

        float y = LinearY(pos1.position, pos2.position, pos.x);

        if(pos.y >= y)
        {
            return y;
        }
        else
        {
            return Mathf.NegativeInfinity;
        }
    }

    /// <summary>
    /// This is the two-point line form: for (4,2) and (0,0) at x=1 it gives 2*(1-4)/(0-4)+2 = 0.5.
    /// The callers pass one point strictly right of x and one at or left of it, so the divisor is
    /// never zero. Only x and y are used.
    /// </summary>
    float LinearY(Vector2 vct1, Vector2 vct2, float tfPosX)
    {
        return (vct2.y - vct1.y) * (tfPosX - vct1.x) / (vct2.x - vct1.x) + vct1.y;
    }
}
