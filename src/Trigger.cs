/// <summary>
/// 当碰撞体碰到角色时就执行方法。会调用组件中挂载的方法
/// </summary>
using UnityEngine;
using UnityEngine.Events;

public class Trigger : MonoBehaviour
{
    [Header("触发后不再执行")]
    public bool TriggerDestroy=true;

    [Header("开始接触时的事件")]
    public UnityEvent TriggerEnterEvent;
    public int count;
    public bool isPoint;
    /// <summary>
    /// Static, so every Trigger shares the last picked index.
    /// </summary>
    public static int LastIndex;
    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.tag.Contains("Car") && count < 1)
        {
            // An ordinary trigger fires once. The point trigger fires every time and resets every
            // Trigger's count, rearming them all.
            if (!isPoint)
            {
                count++;
            }
            else//如果是最后一个Trigger，就初始化大家的状态
            {
                foreach (Trigger item in FindObjectsOfType<Trigger>())
                {
                    item.count = 0;
                }
            }

            int rand=0;
            // With more than 3 children, a non-point trigger redraws to avoid the shared
            // LastIndex. For example, with 5 children and LastIndex 2, a draw of 2 retries until
            // another index comes up.
            if (transform.childCount > 3)
            {
                rand = RandomIndex(0, transform.childCount);
            }
            else
            {
                rand = Random.Range(0,transform.childCount);
            }

            LastIndex = rand;
            print(name+rand);
            for (int i = 0; i < transform.childCount; i++)
            {
                // The chosen child is activated before its RadomEvent is invoked, and all others
                // are hidden.
                transform.GetChild(i).gameObject.SetActive(i == rand);
                if (i == rand)
                {
                    RadomEvents events = transform.GetChild(rand).GetComponent<RadomEvents>();
                    if (events != null)
                    {
                        events.RadomEvent.Invoke();
                    }
                }
            }
            TriggerEnterEvent.Invoke();
        }
    }
    private int RandomIndex(int min,int max)
    {
        var value = Random.Range(min, max);
        if (!isPoint)
        {
            // Only reached with at least 4 children, so a different value is always available.
            if (value == LastIndex)
            {
                return RandomIndex(min, max);
            }
        }
        return value;
    }
}
